/*
 * Runs the scripted subway scene for three stored story states: a prologue and two endings.
 * CustomStart reads CURRENT_ENDING_STATE_LEVEL and sets up audio, the hero objects and the camera
 * for that branch. After that, progress is a chain of string tags. Each popup, cover fade or move
 * is given a callback tag, and that tag comes back into Listener, which starts the next step.
 * Timed steps call methods by name through Invoke and InvokeRepeating, so renaming those methods
 * silently breaks the chain.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_5_1_Controller : csEventTileMapBase
{
	/// <summary>
	/// Sleeping and awake hero objects shown in place of the player object, which the ending
	/// branches deactivate.
	/// </summary>
	public GameObject mHeroSleep;
	public GameObject mHeroDefault;
	/// <summary>
	/// Although public, the ending branches overwrite it with the tracker on the player camera.
	/// EVENT_3 clears its target, so it must be assigned before that tag arrives.
	/// </summary>
	public csCameraTracking mTrackingCamera;

	public GameObject mEndingKamaObject;

	public GameObject mFightEffect;

	/// <summary>
	/// Found by object name in CustomStart. The prologue uses its sprite and logo, so the scene
	/// needs an object named EndingGameController.
	/// </summary>
	private csPlayEndingController mEndingController;

	/// <summary>
	/// Assigned only when the OpenEnd tag arrives. PROLOGUE_1 uses it, so OpenEnd must come first.
	/// </summary>
	private csCharacterNav mCharNav;

	public Animator mDoorAnim;

	public override void CustomStart()
	{
		base.CustomStart();

		mEndingController = GameObject.Find("EndingGameController").GetComponent<csPlayEndingController>();

		// Any value other than the three handled below leaves only the base setup.
		string tState = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");

		if(tState == "PROLOGUE")
		{
			csBGMManager.GetInstance().PlayBGM("bgm_prologue_subway");
			AudioController.Play("sound_5_109_soundauthor_a_0009_metro_door_close");
			AudioController.Play("sound_5_111_metro1");

			// The prologue begins with the keypad disabled and hidden and both hero objects off,
			// so the player object itself walks the scripted path.
			mPlayController.SettingEnableKeyPad(false);
			mPlayController.HideKeyPad();
			mDoorAnim.SetTrigger("Open");

			mCharController.SetCharAnimStateCompulsionDirection("idle", "DOWN");
			mHeroSleep.SetActive(false);
			mHeroDefault.SetActive(false);
		}
		else if(tState == "ENDING_TYPE_1")
		{
			AudioController.Play("sound_5_111_metro1");
			mPlayController.DisableBlackCoverUnderUI(this, string.Empty);

			mHeroSleep.SetActive(true);
			mHeroDefault.SetActive(false);

			// The camera follows the sleeping hero object because the player object is deactivated
			// next.
			mTrackingCamera = mPlayController.mPlayerCamera.GetComponent<csCameraTracking>();
			mTrackingCamera.ChangeTarget(mHeroSleep, 20.0f, null, null);
			mPlayController.mPlayerObject.SetActive(false);

			// The toggle fires every 0.2 s from 0.2 s on, and ToggleHeroAwakeDone cancels it at 1
			// s, so the hero flickers between the two objects a few times and ends awake.
			Invoke("ToggleHeroAwakeDone", 1f);
			InvokeRepeating("ToggleHeroAwake", 0.2f, 0.2f);
		}
		else if(tState == "ENDING_TYPE_3")
		{
			mHeroSleep.SetActive(true);
			mHeroDefault.SetActive(false);

			mTrackingCamera = mPlayController.mPlayerCamera.GetComponent<csCameraTracking>();
			mTrackingCamera.ChangeTarget(mHeroSleep, 20.0f, null, null);
			mPlayController.mPlayerObject.SetActive(false);

			// Unlike type 1, the wake-up flicker starts only when this fade reports EVENT_0.
			mPlayController.DisableBlackCoverUnderUI(this, "EVENT_0");
		}
	}

	private void OnDisable()
	{
		//ui가 중지 될 경우 지하철 곡 중지.
		if(AudioController.IsPlaying("sound_5_111_metro1") == true)
		{
			AudioController.Stop("sound_5_111_metro1");
		} 
	}
	
	public override void CustomUpdate()
	{
		base.CustomUpdate();
	}
	
	/// <summary>
	/// Base handling runs first, then the tag selects one step; unknown tags and
	/// SettingDoneListener do nothing here. Type 1 runs EVENT_1 to EVENT_3. Type 3 runs EVENT_0,
	/// then EVENT_4 to Black. The prologue runs OpenEnd, PROLOGUE_1 to PROLOGUE_13 and BlackCover.
	/// </summary>
	public override void Listener(string _tag, Dictionary<string,string> _info = null)
	{
		base.Listener( _tag, _info );

		if(_tag == "SettingDoneListener")
		{
		}
		else if(_tag == "EVENT_0")
		{
			Invoke("ToggleHeroAwakeDone_type_3", 1f);
			InvokeRepeating("ToggleHeroAwake", 0.2f, 0.2f);
		}
		else if(_tag == "EVENT_1")
		{
			mPlayController.EnableBlackCoverUnderUI(this, "EVENT_2");
		}
		else if(_tag == "EVENT_2")
		{
			mPlayController.ShowCenterMessageSingle("-1년후-", this, "EVENT_3");
		}
		else if(_tag == "EVENT_3")
		{
			// Stops the camera following the hero object before the next map loads.
			mTrackingCamera.mTargetObject = null;
			mPlayController.mPlayerObject.SetActive(false);

			// Next map and spawn: tile (6, 8) facing DOWN, stored as strings because the
			// controller's info dictionary is string to string.
			Dictionary<string, string> tInfo = new Dictionary<string, string>();
			tInfo["NAME"] = "TileWork_5_15_generated";
			tInfo["UserCurrentMapDirection"] = "DOWN";
			tInfo["UserCurrentMapPosX"] = "6";
			tInfo["UserCurrentMapPosY"] = "8";

			mPlayController.mCurrentPlayerInfoDic = tInfo;
			mPlayController.mIsLoadMode = "currentload";
			mPlayController.CurrentLoadMap();
		}
		else if(_tag == "EVENT_4")
		{
			// The monster is placed on the tile at index (15, 5), then moves toward (10, 5) with
			// direction LEFT before reporting EVENT_5.
			csTileController tTileController = gameObject.GetComponent<csTileController>();
			GameObject tTileObject = tTileController.GetGameObjectIndex(15, 5);

			mEndingKamaObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("CharacterNetkama_Base");
			// Parenting to the map object means the spawned monster is destroyed along with it.
			mEndingKamaObject.transform.parent = gameObject.transform;

			mEndingKamaObject.GetComponent<csMonsterNavAni>().mStartPosition = tTileObject;
			// Uses the character controller's tile controller, not tTileController found above.
			mEndingKamaObject.GetComponent<csMonsterNavAni>().mTileController = mCharController.mTileController;
			
			mEndingKamaObject.transform.position = tTileObject.transform.position;

			mEndingKamaObject.GetComponent<csMonsterNavAni>().MoveAndShowDirection(new Vector2(10.0f, 5.0f), "LEFT", this, "EVENT_5");
		}
		else if(_tag == "EVENT_5")
		{
			List<ConversationData> tConverList = new List<ConversationData>();
			tConverList.Add(ConversationData.CreateData(LO.String("text_5_1_13"), "net_basic", false));
			tConverList.Add(ConversationData.CreateData(LO.String("text_5_1_14"), "hero_angry", false));
			tConverList.Add(ConversationData.CreateData(LO.String("text_5_1_15"), "net_basic", false));
			tConverList.Add(ConversationData.CreateData(LO.String("text_5_1_16"), "hero_angry", false));
			
			mPlayController.ShowCharacterUserMessagePopup(tConverList, this, "EVENT_6");
		}
		else if(_tag == "EVENT_6")
		{
			mFightEffect.SetActive(true);
			// Two cover fades follow in a row, with EVENT_7 playing a sound between them. Black
			// then waits 1.5 s before LoadTile switches to SceneMain.
			mPlayController.ShakeScreen(false);
			mPlayController.EnableBlackCoverUnderUI(this, "EVENT_7");
		}
		else if(_tag == "EVENT_7")
		{
			AudioController.Play("sound_5_107_wa");
			mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}
		else if(_tag == "Black")
		{
			Invoke("LoadTile", 1.5f);
		}
		else if(_tag == "PROLOGUE_1")
		{
			// Second leg of the walk: OpenEnd sent the player to (5, 5) facing DOWN, and this leg
			// goes to (9, 5) facing UP.
			mCharNav.MoveAndShowDirection(new Vector2(9.0f, 5.0f), "UP", this, "PROLOGUE_2", false);
		}
		else if(_tag == "PROLOGUE_2")
		{
			mPlayController.EnableBlackCoverUnderUI(this, "PROLOGUE_3");
		}
		else if(_tag == "PROLOGUE_3")
		{
			// The player object is swapped for the awake hero object while the screen is covered,
			// so the change is not seen.
			mPlayController.mPlayerObject.SetActive(false);
			mHeroDefault.SetActive(true);
			
			mPlayController.DisableBlackCoverUnderUI(this, "PROLOGUE_4");
		}
		else if(_tag == "OpenEnd")
		{
			mCharNav = mCharController.gameObject.GetComponent<csCharacterNav>();
			mCharNav.MoveAndShowDirection(new Vector2(5.0f, 5.0f), "DOWN", this, "PROLOGUE_1", false);
		}
		else if(_tag == "PROLOGUE_4")
		{
			List<ConversationData> tConverList = new List<ConversationData>();
			tConverList.Add(ConversationData.CreateData(LO.String("text_5_1_1"), "hero_basic", false));
			tConverList.Add(ConversationData.CreateData(LO.String("text_5_1_2"), "hero_basic", false));
			tConverList.Add(ConversationData.CreateData(LO.String("text_5_1_3"), "hero_basic", false));

			mPlayController.ShowCharacterUserMessagePopup(tConverList, this, "PROLOGUE_5");
		}
		else if(_tag == "PROLOGUE_5")
		{
			// Shown for 1.5 s. CloseSprite then hides it and calls Listener with PROLOGUE_6
			// directly, since Invoke cannot pass a tag.
			mEndingController.mGoogleSprite.gameObject.SetActive(true);
			Invoke("CloseSprite", 1.5f);
		}
		else if(_tag == "PROLOGUE_6")
		{
			mPlayController.ShowCharacterMessagePopup(LO.String("text_5_1_5"), "hero_basic", this, "PROLOGUE_7");
		}
		else if(_tag == "PROLOGUE_7")
		{
			AudioController.Play("sound_1_107_soundauthor_b_newmessage");
			mPlayController.ShowMessagePopup(LO.String("text_5_1_4"), this, "PROLOGUE_7_1");
		}
		else if(_tag == "PROLOGUE_7_1")
		{
			List<ConversationData> tConverList = new List<ConversationData>();
			tConverList.Add(ConversationData.CreateData(LO.String("text_5_1_6"), "hero_basic", false));
			tConverList.Add(ConversationData.CreateData(LO.String("text_5_1_7"), "hero_basic", false));
			
			mPlayController.ShowCharacterUserMessagePopup(tConverList, this, "PROLOGUE_8");
		}
		else if(_tag == "PROLOGUE_8")
		{
			AudioController.Play("sound_5_110_soundauthor_c_notification2_freesound");

			mEndingController.mGoogleSprite.gameObject.SetActive(true);
			// Same sprite object with another sprite name, shown for 1 s before CloseSprite_2
			// continues with PROLOGUE_9.
			mEndingController.mGoogleSprite.spriteName = "ui_google_download_1";
			Invoke("CloseSprite_2", 1f);
		}
		else if(_tag == "PROLOGUE_9")
		{
			mEndingController.mSolrofenLogo.SetActive(true);
			mPlayController.ShakeScreen(false);

			Invoke("LogoTime", 1f);
		}
		else if(_tag == "PROLOGUE_10")
		{
			mEndingController.mSolrofenLogo.SetActive(false);
			mPlayController.DisableBlackCoverUnderUI(this, "PROLOGUE_11");
		}
		else if(_tag == "PROLOGUE_11")
		{
			// Calls ShakeScreen at once and then every 2 s while the dialog runs.
			InvokeRepeating("ShakeScreen", 0f, 2f);
			mPlayController.ShowCharacterMessagePopup(LO.String("text_5_1_8"), "hero_basic", this, "BlackCover");
		}
		else if(_tag == "BlackCover")
		{
			mPlayController.EnableBlackCoverUnderUI(this, "PROLOGUE_12");
		}
		else if(_tag == "PROLOGUE_12")
		{
			// Waits 1 s on the black cover. StartMapLoad then lifts the cover and reports
			// PROLOGUE_13, which loads the first map at tile (8, 3) facing DOWN_idle.
			Invoke("StartMapLoad", 1f);
		}
		
		else if(_tag == "PROLOGUE_13")
		{
			Dictionary<string, string> tInfo = new Dictionary<string, string>();
			tInfo["NAME"] = "TileWork_1_1_1_generated";
			tInfo["UserCurrentMapDirection"] = "DOWN_idle";
			tInfo["UserCurrentMapPosX"] = "8";
			tInfo["UserCurrentMapPosY"] = "3";
			
			mPlayController.mCurrentPlayerInfoDic = tInfo;
			mPlayController.mIsLoadMode = "currentload";
			mPlayController.CurrentLoadMap();
		}
	}
	
	/// <summary>
	/// Runs 1.5 s after the Black tag. It loads SceneMain and lifts the cover with no callback.
	/// </summary>
	private void LoadTile()
	{
		Application.LoadLevel("SceneMain");
		mPlayController.DisableBlackCoverUnderUI(null);
	}
	
	private void StartMapLoad()
	{
		mPlayController.DisableBlackCoverUnderUI(this, "PROLOGUE_13");
	}
	
	private void ShakeScreen()
	{
		mPlayController.ShakeScreen(true);
	}
	
	private void LogoTime()
	{
		mPlayController.EnableBlackCoverUnderUI(this, "PROLOGUE_10");
	}
	
	private void CloseSprite()
	{
		mEndingController.mGoogleSprite.gameObject.SetActive(false);
		Listener("PROLOGUE_6");
	}
	
	private void CloseSprite_2()
	{
		mEndingController.mGoogleSprite.gameObject.SetActive(false);
		Listener("PROLOGUE_9");
	}
	
	//==============================================================================
	
	public void ToggleHeroAwake()
	{
		// The awake object always takes the opposite of the new sleep state. Exactly one of the
		// two is active after each call, even if both started off or both on.
		mHeroSleep.SetActive(!mHeroSleep.activeSelf);
		mHeroDefault.SetActive(!mHeroSleep.activeSelf);
	}
	
	/// <summary>
	/// Cancelling first keeps a pending toggle from undoing the final awake state. The wake-up
	/// dialog then reports EVENT_1.
	/// </summary>
	public void ToggleHeroAwakeDone()
	{
		CancelInvoke("ToggleHeroAwake");
		mHeroSleep.SetActive(false);
		mHeroDefault.SetActive(true);

		List<ConversationData> tConverList = new List<ConversationData>();
		tConverList.Add(ConversationData.CreateData(LO.String("text_5_1_9"), "hero_dismay", false));
		tConverList.Add(ConversationData.CreateData(LO.String("text_5_1_10"), "hero_basic", false));

		mPlayController.ShowCharacterUserMessagePopup(tConverList, this, "EVENT_1");
	}
	
	/// <summary>
	/// Same as ToggleHeroAwakeDone, but with angry lines and reporting EVENT_4, so the monster
	/// scene follows.
	/// </summary>
	public void ToggleHeroAwakeDone_type_3()
	{
		CancelInvoke("ToggleHeroAwake");
		mHeroSleep.SetActive(false);
		mHeroDefault.SetActive(true);
		
		List<ConversationData> tConverList = new List<ConversationData>();
		tConverList.Add(ConversationData.CreateData(LO.String("text_5_1_11"), "hero_angry", false));
		tConverList.Add(ConversationData.CreateData(LO.String("text_5_1_12"), "hero_angry", false));
		
		mPlayController.ShowCharacterUserMessagePopup(tConverList, this, "EVENT_4");
	}
}
