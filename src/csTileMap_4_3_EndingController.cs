/*
 * Plays one ending scene that the map controller starts by calling CustomStart_ after copying its
 * controllers here. CustomStart_ lifts the black cover, hides every light, points the camera at
 * mCamTarget, shows the heart and spawns the sub boy. LightOn then switches the lights on one at a
 * time and, after the last one, starts the EndingAni chain in Listener. Each dialogue or move
 * names the next tag, ending with SpriteBlack showing the ending image and then FO and Black
 * fading out and loading SceneMain.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_4_3_EndingController : csEventTileMapBase
{	
	/// <summary>
	/// Used both as the sub boy's spawn position and as his navigation start.
	/// </summary>
	public GameObject mBoyStartPos;
	
	public GameObject mHeart;
	
	
	public GameObject mCamTarget;
	
	private csMonsterNavAni mBoyNav;
	
	/// <summary>
	/// Index of the next light LightOn switches on; it starts at zero and only counts up.
	/// </summary>
	private int mIndex;
	
	public List<GameObject> mLight = new List<GameObject>();
	
	public void CustomStart_()
	{
		mPlayController.DisableBlackCoverUnderUI(this);
		
		for(int i=0;i<mLight.Count; i++)
		{
			mLight[i].SetActive(false);
		}
		
		// 켐 체인지
		mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget(mCamTarget, 20.0f, null, null);
		
		mHeart.SetActive(true);
		
		// Prefab에서 캐릭터 생성
		GameObject _subBoyInstance = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Subboy_Base");
		
		_subBoyInstance.transform.position = mBoyStartPos.transform.position;
		_subBoyInstance.transform.parent = this.gameObject.transform;
		mBoyNav = _subBoyInstance.GetComponent<csMonsterNavAni>();
		
		mBoyNav.mTileController = this.gameObject.GetComponent<csTileController>();
		mBoyNav.mStartPosition = mBoyStartPos;
		
		mBoyNav.SetCharAnimState("LEFT_idle");
		
		// The first call comes after 0.3 seconds and the rest every 0.5, so three lights turn on
		// at 0.3, 0.8 and 1.3 seconds.
		InvokeRepeating("LightOn", 0.3f, 0.5f);
	}
	
	public override void Listener(string _tag, Dictionary<string,string> _info=null)
	{
		if(_tag == "EndingAni_1")
		{
			mPlayController.ShowCharacterMessagePopup(LO.String("text_5_2_30"), "hero_dismay", this, "EndingAni_2");
		}
		else if(_tag == "EndingAni_2")
		{
			mBoyNav.SetCharAnimState("LEFT_idle");
			
			
			List<ConversationData> _list2 = new List<ConversationData>();
			
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_31"), "boy_basic", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_32"), "hero_dismay", false));
			
			mPlayController.ShowCharacterUserMessagePopup(_list2, this, "EndingAni_3");
		}
		else if(_tag == "EndingAni_3")
		{
			// The boy walks to (12,6); the hero later walks to (11,6), the neighbouring tile,
			// facing right.
			mBoyNav.MoveAndShowDirection( new Vector2(12,6), "LEFT", this, "EndingAni_4");
		}
		
		else if(_tag == "EndingAni_4")
		{
			List<ConversationData> _list3 = new List<ConversationData>();
			
			_list3.Add(ConversationData.CreateData(LO.String("text_5_2_33"), "boy_basic", false));
			_list3.Add(ConversationData.CreateData(LO.SysString("sys_event_question_2"), "hero_dismay", false));
			_list3.Add(ConversationData.CreateData(LO.String("text_5_2_34"), "boy_basic", false));
			
			mPlayController.ShowCharacterUserMessagePopup(_list3, this, "EndingAni_5");
		}
		else if(_tag == "EndingAni_5")
		{
			mPlayController.mPlayerObject.GetComponent<csCharacterNav>().MoveAndShowDirection( new Vector2(11,6), "RIGHT", this, "EndingAni_6", false);
		}
		
		else if(_tag == "EndingAni_6")
		{
			List<ConversationData> _list4 = new List<ConversationData>();
			
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_35"), "hero_shy", false));
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_36"), "boy_basic", false));
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_37"), "hero_shy", false));
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_38"), "boy_basic", false));
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_39"), "hero_shy", false));
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_40"), "boy_lovely", false));
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_41"), "hero_blush", false));
		
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_42"), "boy_cry", false));
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_43"), "hero_blush", false));
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_44"), "boy_basic", false));
		
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_45"), "hero_basic", false));
		
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_46"), "boy_cry", false));
		
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_47"), "hero_blush", false));
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_48"), "boy_basic", false));
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_49"), "hero_angry", false));
			_list4.Add(ConversationData.CreateData(LO.String("text_5_2_50"), "boy_lovely", false));

			mPlayController.ShowCharacterUserMessagePopup(_list4, this, "EndingAni_7");
		}
		
		else if(_tag == "EndingAni_7")
		{
			mPlayController.EnableBlackCoverUnderUI(this, "SpriteBlack");
		}
		
		else if(_tag == "SpriteBlack")
		{
			csPlayEndingController _endingController = GameObject.Find("EndingGameController").GetComponent<csPlayEndingController>();
			
			_endingController.mEndingImage.spriteName = "love_fin";
			
			_endingController.mEndingImage.gameObject.SetActive(true);
			
			// DisableBlack lifts the cover after 0.5 seconds to reveal the ending image; GOMAIN at
			// 2.5 seconds covers the screen again through FO, and Black then waits 1.5 seconds
			// before LoadTile loads SceneMain.
			Invoke("GOMAIN", 2.5f);
			Invoke("DisableBlack", 0.5f);
		}
		else if(_tag == "FO")
		{
			mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}
		else if(_tag == "Black")
		{
			Invoke("LoadTile", 1.5f);
		}
	}
	
	void LoadTile()
	{
		Application.LoadLevel("SceneMain");
		
		mPlayController.DisableBlackCoverUnderUI(null);
	}
	
	void DisableBlack()
	{
		mPlayController.DisableBlackCoverUnderUI(this);
	}
	
	void GOMAIN()
	{
		Listener("FO", null);
	}
	
	void LightOn()
	{
		mLight[mIndex].SetActive(true);
		
		AudioController.Play("sound_5_108_cubix_8bit_snare");
		
		mIndex++;
		
		// Once mIndex reaches the list count every light is on, so the repeat is cancelled and
		// EndingAni_1 starts; with three lights that happens on the third call.
		if(mIndex == mLight.Count)
		{
			CancelInvoke("LightOn");
			Listener("EndingAni_1", null);
		}
	}
}
