/*
 * Plays the ending reached through ENDING_TYPE_7. After timed delays the girl recovers and a
 * dialog runs. Credits then scroll until they pass a height, two producer characters walk in, the
 * hero and the girl walk off, and a fade loads a starting map. The caller must fill mGirlObject
 * and the three controllers before calling CustomStart_. Listener advances through tags passed as
 * callbacks. CustomUpdate drives the credit scroll and waits, through mCheck, for both walk-off
 * callbacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class csTileMap_4_4_EndingController : csEventTileMapBase
{
	public GameObject mStartPos;

	public GameObject mGirlObject;

	private csPlayEndingController mEndingController;

	private bool mCreditMove;
	/// <summary>
	/// Credit scroll speed in units per second. It rises to 200 while the mouse button is held and
	/// is never set back.
	/// </summary>
	private float mSpeed = 20.0f;

	private csMonsterNavAni mProNav;

	/// <summary>
	/// Counts the hero and girl walk-off arrivals; reaching 2 fires EndingAni_6 whichever arrives
	/// first.
	/// </summary>
	int mCheck = 0;

	public void CustomStart_()
	{
		LO.InitData(LO.DATA_TYPE.FLOOR_5);
		mPlayController.SettingEnableKeyPad(false);
		mEndingController = GameObject.Find("EndingGameController").GetComponent<csPlayEndingController>();

		// Listener_ runs after 1 s and Listener_1 one second later, so the dialog starts about 2 s
		// in. Invoke finds both methods by name.
		Invoke("Listener_",1.0f);

		// Requires the sub boy to be present.
		mPlayController.mSubBoyObejct.GetComponentInChildren<SpriteRenderer>().sortingOrder = 9;
		mPlayController.mPlayerObject.GetComponent<csCharacterNav>().SetCharAnimState("UP_idle");
	}

	void Listener_()
	{
		mGirlObject.GetComponent<csMonsterNavAni>().SetCharAnimState("Recovery");
		AudioController.Play("sound_0_37_power_up");
		Invoke("Listener_1",1.0f);
	}

	void Listener_1()
	{
		Listener("EndingAni_1");
	}

	public override void Listener(string _tag = "",Dictionary<string,string> _info = null)
	{
		// 크래딧

		if(_tag == "EndingAni_1")
		{
			List<ConversationData> datas = new List<ConversationData>();
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_1"),"hero_smile"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_2"),"girl_smile"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_3"),"hero_smile"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_4"),"girl_smile"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_5"),"hero_smile"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_6"),"girl_smile"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_7"),"hero_smile"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_8"),"girl_smile"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_9"),"hero_smile"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_10"),"girl_smile"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_11"),"hero_smile"));

			mPlayController.ShowCharacterUserMessagePopup(datas,this,"EndingAni_2");
		}
		else if(_tag == "EndingAni_2")
		{
			// BGM 변경
			csBGMManager.GetInstance().PlayBGM("BGM_end212_KJH_You_Are_My_Girl");
			mEndingController.mCaffeImage.SetActive(true);
			// Starts the scroll; CustomUpdate sends EndingAni_3 once the credits reach 1206.
			mCreditMove = true;
		}
		else if(_tag == "EndingAni_3")
		{
			// 프로듀서 만드는거 세팅

			GameObject newObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("character_producer4_Base");
			newObject.transform.position = mStartPos.transform.position;
			newObject.transform.parent = this.transform;
			mProNav = newObject.GetComponent<csMonsterNavAni>();
			mProNav.mTileController = this.gameObject.GetComponent<csTileController>();
			mProNav.mStartPosition = mStartPos;
			mProNav.SetCharAnimState("RIGHT_idle");

			GameObject newObject2 = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("character_producer3_Base");
			newObject2.transform.position = mStartPos.transform.position;
			newObject2.transform.parent = this.transform;
			csMonsterNavAni proNav2 = newObject2.GetComponent<csMonsterNavAni>();
			proNav2.mTileController = this.gameObject.GetComponent<csTileController>();
			proNav2.mStartPosition = mStartPos;
			proNav2.SetCharAnimState("RIGHT_idle");

			mProNav.MoveAndShowDirection(new Vector2(4f, 11f) , "RIGHT", this, string.Empty);
			// Only the second producer's move carries a callback tag, so EndingAni_4 waits for
			// that one; the first passes an empty tag.
			proNav2.MoveAndShowDirection(new Vector2(5f, 11f) , "RIGHT", this, "EndingAni_4");
		}
		else if(_tag == "EndingAni_4")
		{
			AudioController.Play("sound_5_117_arytopia_cut");

			// BGM 변경
			csBGMManager.GetInstance().PlayBGM("BGM_end212_Soft");
			mEndingController.mCaffeImage.SetActive(false);
			List<ConversationData> datas = new List<ConversationData>();
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_12"),"so_basic"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_13"),"hero_angry"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_13"),"girl_angry"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_14"),"so_basic"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_15"),"girl_angry"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_16"),"hero_basic"));
			datas.Add(ConversationData.CreateData(LO.String("text_5_6_17"),"girl_basic"));

			mPlayController.ShowCharacterUserMessagePopup(datas,this,"EndingAni_5");
		}
		else if(_tag == "EndingAni_5")
		{
			// Both characters walk to tile 1,11, and each arrival sends its own tag.
			mCharController.gameObject.GetComponent<csCharacterNav>().MoveAndShowDirection(new Vector2(1f, 11f) , "LEFT", this, "HeroDestroy");
			mGirlObject.GetComponent<csMonsterNavAni>().MoveAndShowDirection(new Vector2(1f, 11f) , "LEFT", this, "GirlDestroy");
		}
		else if(_tag == "HeroDestroy")
		{	
			mPlayController.mPlayerObject.SetActive(false);
			// The sub boy is destroyed and "FollowSubboy" cleared, so he is not restored on the
			// next load.
			Destroy(mPlayController.mSubBoyObejct);
			mInfoController.SetStringData("FollowSubboy",string.Empty);
			mCheck++;
		}
		else if(_tag == "GirlDestroy")
		{
			Destroy(mGirlObject);
			mCheck++;
		}
		else if(_tag == "EndingAni_6")
		{
			mPlayController.ShowCharacterMessagePopup(LO.String("text_5_6_18"),"so_basic",this,"EndingAni_7",1);
		}
		else if(_tag == "EndingAni_7")
		{
			mProNav.MoveAndShowDirection(new Vector2(1f, 11f) , "LEFT", this, "EndingAni_8");
		}
		else if(_tag == "EndingAni_8")
		{
			mPlayController.EnableBlackCoverUnderUI(this,"Black");
		}
		else if(_tag == "Black")
		{
			// Hides the producer and loads the named map at 6,5 facing right through the
			// "currentload" path.
			mProNav.gameObject.SetActive(false);

			Dictionary<string,string> dic = new Dictionary<string,string>();

			dic["NAME"] = "TileWork_1_1_1_generated";
			dic["UserCurrentMapDirection"] = "RIGHT";
			dic["UserCurrentMapPosX"] = "6";
			dic["UserCurrentMapPosY"] = "5";

			mPlayController.mCurrentPlayerInfoDic = dic;
			mPlayController.mIsLoadMode = "currentload";
			mPlayController.CurrentLoadMap();
		}
	}

	public override void CustomUpdate()
	{
		// 크래딧 움직임

		if(mCreditMove)
		{	
			Vector3 originalPos = mEndingController.mCredit.transform.localPosition;
			originalPos.y += mSpeed*Time.deltaTime;
			mEndingController.mCredit.transform.localPosition = originalPos;

			// At 20 units per second the credits rise 20 units each second, or 200 once the mouse
			// has been held. Clearing mCreditMove makes EndingAni_3 fire only once.
			if(originalPos.y >= 1206.0f)
			{
				mCreditMove = false;

				Listener("EndingAni_3");
			}
		}

		if(mCheck == 2)
		{
			Listener("EndingAni_6");
			// Resetting the counter makes EndingAni_6 fire only once.
			mCheck = 0;
		}

		if(Input.GetMouseButton(0))
		{
			mSpeed = 200.0f;
		}
	}
}
