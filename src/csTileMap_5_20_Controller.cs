/*
 * Plays a scripted ending cutscene on this tile map, then fades to black and loads "SceneMain".
 * CustomStart places the player, spawns the girl, sets up Ari, and fires the first tag itself.
 * After that, each step starts in one of two ways: a move, popup or camera call hands a tag back
 * to Listener, or a method is scheduled with Invoke by name. Several steps run in parallel
 * branches. The field mindex lets HeroMove play three different beats in turn.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_5_20_Controller : csEventTileMapBase
{

	public GameObject		mGirlStartPos;
	public csMonsterNavAni	mAriNav;

	public GameObject		mCamTarget;
	

	csCameraTracking	mCameraCom = null;

	csCharacterNav 		mCharNav = null;
	
	GameObject			mGirlObject = null;
	csMonsterNavAni		mGirlNAav = null;

	int 				mindex;
	
	public override void CustomStart()
	{
		mPlayController.DisableBlackCoverUnderUI(this, string.Empty);
		// A higher sortingOrder draws on top, so the player is drawn above order 11 and below
		// until EndingAni_1_1 lowers it to 9.
		mCharController.mPlayerAnimator.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 12;
		mCharNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
		mPlayController.mPlayerObject.SetActive(true);
		mCharNav.SetCharAnimState("DOWN_idle");
		mCharNav.mSpeed = 0.8f;

		mCameraCom = mPlayController.mPlayerCamera.GetComponent<csCameraTracking>();
		mCameraCom.ChangeTarget(mPlayController.mPlayerObject, 20.0f);
		
		mGirlObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
		mGirlObject.transform.position = mGirlStartPos.transform.position;
		mGirlObject.transform.parent = this.gameObject.transform;
		
		mGirlNAav = mGirlObject.GetComponent<csMonsterNavAni>();
		mGirlNAav.mSpeed = 0.8f;
		mAriNav.mSpeed = 0.8f;
		mGirlNAav.mTileController = this.gameObject.GetComponent<csTileController>();
		mGirlNAav.mStartPosition = mGirlStartPos;
		mGirlNAav.SetCharAnimState("DOWN_idle");

		// Starts the cutscene at once with a direct call instead of waiting for a callback tag.
		this.Listener("EndingAni_1");
	}
	
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		Debug.Log(_tag);
		if(_tag == "EndingAni_1")
		{
			// Ari's walk runs its own side branch (AriAni_1, then AriAni_2 hides it). The main
			// chain continues only through the girl's delayed walk in GirlMove, which leads to
			// EndingAni_1_1.
			mAriNav.MoveAndShowDirection(new Vector2(13, 13), "UP", this, "AriAni_1");
			mCharNav.MoveAndShowDirection(new Vector2(12, 15), "RIGHT", this, string.Empty);

			// Invoke finds the method by its name string, so renaming GirlMove, AriMove, UpIdle,
			// _Animation, HeroMove or LoadTile also means changing these strings.
			this.Invoke("GirlMove", 0.4f);
		}
		else if(_tag == "AriAni_1")
		{
			this.Invoke("AriMove", 1.8f);
		}
		else if(_tag == "AriAni_2")
		{
			mAriNav.gameObject.SetActive(false);
		}
		else if(_tag == "EndingAni_1_1")
		{
			this.Invoke("UpIdle", 0.4f);
			mCharController.mPlayerAnimator.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 9;
		}
		else if(_tag == "EndingAni_1_2")
		{
			mCharNav.MoveAndShowDirection(new Vector2(13, 6), "UP", this, string.Empty);
			// The girl's arrival, not the hero's, moves the story on to the ellipsis dialogue.
			mGirlNAav.MoveAndShowDirection(new Vector2(12, 6), "UP", this, "EndingAni_1_3");
		}
		else if(_tag == "EndingAni_1_3")
		{
			List<ConversationData> tConversation = new List<ConversationData>();
			tConversation.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_basic"));
			tConversation.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "girl_basic"));

			mPlayController.ShowCharacterUserMessagePopup(tConversation, this, "EndingAni_2");
		}
		else if(_tag == "EndingAni_2")
		{
			mCharNav.SetCharAnimState("UP_nod");
			mGirlNAav.SetCharAnimState("UP_nod");

			// Resets the step counter for HeroMove. _Animation read it earlier while it still held
			// its default of 0.
			mindex = 0;
			this.Invoke("HeroMove", 0.6f);
		}
		else if(_tag == "EndingAni_3")
		{
			this.Invoke("HeroMove", 1f);
		}
		else if(_tag == "EndingAni_4")
		{
			mCameraCom.ChangeTarget(mCamTarget, 0.5f, this, "EndingAni_5");
		}
		else if(_tag == "EndingAni_5")
		{
			mCameraCom.ChangeCameraSize(0.5f, 0.3f, this, "FO");
		}
		else if(_tag == "FO")
		{
			mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}
		else if(_tag == "Black")
		{
			// Keeps the screen black for 1.5 s before the scene load.
			this.Invoke("LoadTile", 1.5f);
		}
	}

	void LoadTile()
	{
		Application.LoadLevel("SceneMain");
		mPlayController.DisableBlackCoverUnderUI();
	}

	/// <summary>
	/// Runs one second after UpIdle turns both characters up. It acts only while mindex is 0, which
	/// holds here because nothing has incremented it yet. Closing its dialogue fires EndingAni_1_2.
	/// </summary>
	void _Animation()
	{
		if(mindex == 0)
		{
			mCharNav.SetCharAnimState("LEFT_idle");
			mGirlNAav.SetCharAnimState("RIGHT_idle");

			List<ConversationData> tConversation = new List<ConversationData>();
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_19_32"), "hero_dismay"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_19_33"), "girl_dizziness"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_19_34"), "hero_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_19_35"), "girl_basic"));

			mPlayController.ShowCharacterUserMessagePopup(tConversation, this, "EndingAni_1_2");
		}
	}

	void GirlMove()
	{
		mGirlNAav.MoveAndShowDirection(new Vector2(11, 15), "RIGHT", this, "EndingAni_1_1");
	}
	void UpIdle()
	{
		mCharNav.SetCharAnimState("UP_idle");
		mGirlNAav.SetCharAnimState("UP_idle");

		this.Invoke("_Animation", 1f);
	}
	/// <summary>
	/// Every call increments mindex at the end. With 0, both walk right and the hero's arrival
	/// fires EndingAni_3, which calls this again after 1 s. With 1, both nod and this re-invokes
	/// itself after 0.5 s. With 2, it shows the closing dialogue that leads to EndingAni_4. Trace:
	/// EndingAni_2 sets 0, and three calls leave it at 3, after which a further call would only
	/// increment it.
	/// </summary>
	void HeroMove()
	{
		if(mindex == 0)
		{
			mCharNav.MoveAndShowDirection(new Vector2(14, 6), "RIGHT", this, "EndingAni_3", false);
			mGirlNAav.MoveAndShowDirection(new Vector2(14, 7), "RIGHT", this, string.Empty);
		}
		else if(mindex == 1)
		{
			mCharNav.SetCharAnimState("RIGHT_nod");
			mGirlNAav.SetCharAnimState("RIGHT_nod");
			this.Invoke("HeroMove", 0.5f);
		}
		else if(mindex == 2)
		{
			List<ConversationData> tConversation = new List<ConversationData>();
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_19_27"), "mama_basic"));
			tConversation.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_19_28"), "mama_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_19_29"), "mama_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_19_30"), "hero_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_19_31"), "mama_basic"));
			tConversation.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_basic"));

			mPlayController.ShowCharacterUserMessagePopup(tConversation, this, "EndingAni_4", 0);
		}

		mindex++;
	}

	void AriMove()
	{
		mAriNav.MoveAndShowDirection(new Vector2(16, 13), "RIGHT", this, "AriAni_2");
	}

}
