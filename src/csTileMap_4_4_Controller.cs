/*
 * Rebuilds this map's saved state when it starts, using string flags read from mInfoController:
 * placed dolls, a revealed key and the fallen girl. It then resumes a saved ending, starts the
 * intro cutscene, or only changes the floor music. Listener is a tag-driven state machine. Each
 * dialog popup or move gets this object and the next tag as its callback, so finishing one step
 * calls Listener again with the following tag. Endings are handed to sibling components on the
 * same GameObject after the controllers are copied into them. CustomUpdate only moves the trap
 * monster, and only after the "CharDie" tag sets mIsMonPlay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class csTileMap_4_4_Controller : csEventTileMapBase
{
	/// <summary>
	/// Two animators that get the "Move" trigger together whenever the toy character speaks, so
	/// indices 0 and 1 must both exist.
	/// </summary>
	public List<Animator> mJointDollAnim;
	/// <summary>
	/// Doll slots restored by CustomStart: any of indices 0 to 6 can be switched on by the saved
	/// progress, and index 7 is switched off once any doll is placed.
	/// </summary>
	public List <GameObject> mSetDollObject = new List<GameObject>();
	/// <summary>
	/// Trap monster that CustomUpdate slides to the right while mIsMonPlay is set.
	/// </summary>
	public GameObject mDeadMon;
	public GameObject mKeyObject;
	/// <summary>
	/// Tile that gets mEnableMove false and mHaveEvent true when the key appears, both in
	/// SetDollAni_5 and when CustomStart restores "ShowKey".
	/// </summary>
	public csTileInfo mTile_8_6_info;
	/// <summary>
	/// Spawn point for the ending girl; its csTileInfo gets mEnableMove false and mHaveEvent true
	/// when she is placed there.
	/// </summary>
	public GameObject mGirlStartPos;
	public GameObject mAri;
	public GameObject mBossMon;

	public GameObject mTargetCam;
	public GameObject mTargetCam_DeadEnding;

	/// <summary>
	/// Set by the "CharDie" tag and cleared when the monster reaches its target point; CustomUpdate
	/// does nothing while it is false.
	/// </summary>
	private bool mIsMonPlay;
	/// <summary>
	/// Girl created by CustomStart for endings. It stays null when the sub boy is absent, and the
	/// ending branches pass it on to their components.
	/// </summary>
	private GameObject mEndingGirlObject;
	private csMonsterNavAni mGirlNav;

	/// <summary>
	/// Reads every flag first, then restores the scene in a fixed order: dolls, key, fallen girl,
	/// ending, then intro and music. The ending block can therefore reuse a girl that the
	/// GetOutGirl block has already spawned.
	/// </summary>
	public override void CustomStart()
	{	
		// Saved ending tag, empty when no ending is in progress; its first six characters decide
		// below whether the intro and the music change are skipped.
		string endingStr = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");

		string outGirl = mInfoController.GetStringData("GetOutGirl");
		string startAni = mInfoController.GetStringData("Map_4_4_StartAni");
		string setDoll = mInfoController.GetStringData("Map_4_4_SetDoll");
		string itemKey  = mInfoController.GetStringData("GetItem_item_4_4_del_key");

		// 인형

		if(setDoll == "Y" )
		{
			// All dolls placed: slots 3 to 6 are shown and slot 7 is hidden.
			mSetDollObject[3].SetActive(true);
			mSetDollObject[4].SetActive(true);
			mSetDollObject[5].SetActive(true);
			mSetDollObject[6].SetActive(true);
			mSetDollObject[7].SetActive(false);
		}
		else
		{
			// Partial progress: the saved count picks the slots. Counts 1 to 4 show only slot
			// count-1, e.g. "3" shows index 2. Counts 5 to 7 show slot 3 plus slot count-1, e.g.
			// "6" shows indices 3 and 5. A count above 7 shows slot 3 alone. Slot 7 is hidden in
			// every case.
			string dollCount = mInfoController.GetStringData("Map_4_4_SetDollCount");
			if(dollCount != string.Empty)
			{
				int intDollCount = int.Parse(dollCount);

				if( intDollCount < 5)
				{
					mSetDollObject[7].SetActive(false);
					mSetDollObject[intDollCount-1].SetActive(true);
				}
				else
				{
					mSetDollObject[3].SetActive(true);
					mSetDollObject[7].SetActive(false);
					if(intDollCount == 5)
					{
						mSetDollObject[4].SetActive(true);
					}
					else if(intDollCount == 6)
					{
						mSetDollObject[5].SetActive(true);
					}
					else if(intDollCount == 7)
					{
						mSetDollObject[6].SetActive(true);
					}
				}
			}
		}

		// 키

		if(itemKey == string.Empty)
		{	
			// The key was revealed by the doll cutscene but not yet picked up, so tile 8_6 and the
			// key are set up again just as SetDollAni_5 left them.
			if(mInfoController.GetStringData("ShowKey")== "Y")
			{
				mTile_8_6_info.mEnableMove = false;
				mTile_8_6_info.mHaveEvent = true;
				mKeyObject.SetActive(true);
			}
		}

		// 여자 나가는 애니메이션

		if(outGirl == "Y")
		{
			// The girl is respawned here only when the sub boy is in the party. She lies at
			// mGirlStartPos in the "Fall_Left" pose, and that tile is marked.
			if(mPlayController.mSubBoyObejct != null)
			{
				if(endingStr != "ENDING_TYPE_11")
				{	
					mEndingGirlObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
					mEndingGirlObject.transform.parent = this.gameObject.transform;
					mGirlNav = mEndingGirlObject.GetComponent<csMonsterNavAni>();
					mGirlNav.mStartPosition = mGirlStartPos;
					mGirlNav.mTileController = mCharController.mTileController;
					mEndingGirlObject.transform.position = mGirlStartPos.transform.position;
					mGirlNav.SetCharAnimState("Fall_Left");

					csTileInfo startpointInfo = mGirlStartPos.GetComponent<csTileInfo>();
					startpointInfo.mEnableMove = false;
					startpointInfo.mHaveEvent = true;
				}
			}

			// Without a saved ending state a held chicken item selects the ending. A saved state is
			// started by the block below alone, so an ending starts only once.
			if(endingStr == string.Empty)
			{
				// Item counts are compared as strings against "0". The dead chicken is checked
				// first, so holding both items picks ending 9.
				if(mInfoController.ItemCount("item_4_8_die_chichen") != "0")
				{
					Listener("ENDING_TYPE_9");
				}
				else if(mInfoController.ItemCount("item_4_8_red_chichen") != "0")
				{
					Listener("ENDING_TYPE_11");
				}
			}
		}

		if(endingStr != string.Empty)
		{
			// The mEndingGirlObject == null check stops a second girl from being spawned when the
			// GetOutGirl block above already made one; ENDING_TYPE_11_1 gets no girl.
			if(mPlayController.mSubBoyObejct != null
				&& endingStr != "ENDING_TYPE_11_1"
				&& mEndingGirlObject == null)
			{
				mEndingGirlObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
				mEndingGirlObject.transform.parent = this.gameObject.transform;
				mGirlNav = mEndingGirlObject.GetComponent<csMonsterNavAni>();
				mGirlNav.mStartPosition = mGirlStartPos;
				mGirlNav.mTileController = mCharController.mTileController;
				mEndingGirlObject.transform.position = mGirlStartPos.transform.position;
				mGirlNav.SetCharAnimState("Fall_Left");

				csTileInfo startpointInfo = mGirlStartPos.GetComponent<csTileInfo>();
				startpointInfo.mEnableMove = false;
				startpointInfo.mHaveEvent = true;
			}

			// Re-saves the chosen ending so a reload returns to the same one, and starts it.
			if(mInfoController.ItemCount("item_4_8_die_chichen") != "0" ||
				endingStr == "ENDING_TYPE_9")
			{
				// The item checks share each condition with the saved tag, and the dead chicken
				// comes first, so a held dead chicken selects ending 9 whatever tag was saved.
				mInfoController.SetStringData("CURRENT_ENDING_STATE_LEVEL","ENDING_TYPE_9");
				Listener("ENDING_TYPE_9");
			}
			else if(mInfoController.ItemCount("item_4_8_red_chichen") != "0" ||
				endingStr == "ENDING_TYPE_11" ||
				endingStr == "ENDING_TYPE_11_1")
			{
				// ENDING_TYPE_11_1 is saved back as ENDING_TYPE_11 here.
				mInfoController.SetStringData("CURRENT_ENDING_STATE_LEVEL","ENDING_TYPE_11");
				Listener("ENDING_TYPE_11");
			}
			else if(endingStr == "ENDING_TYPE_7")
			{
				mInfoController.SetStringData("CURRENT_ENDING_STATE_LEVEL","ENDING_TYPE_7");
				// Ending 7 starts 0.5 s later through Invoke, which finds mListener by its name
				// string, so renaming that method stops this ending.
				Invoke("mListener",0.5f);
			}
			else if(endingStr == "ENDING_TYPE_12")
			{
				mInfoController.SetStringData("CURRENT_ENDING_STATE_LEVEL","ENDING_TYPE_12");
				// Ending 12 keeps its own saved tag but plays through the "DeadEnding" branch.
				Listener("DeadEnding");
			}
		}

		string checkEndingLevel = string.Empty;

		if(endingStr != string.Empty)
		{
			// Takes the first six characters, so any saved tag that begins with "ENDING" counts as
			// an ending in progress.
			checkEndingLevel = endingStr.Substring(0,6);
		}

		// The intro plays only until StartAni_9 saves Map_4_4_StartAni, and never while an ending
		// is in progress.
		if(startAni == string.Empty 
			&& checkEndingLevel != "ENDING")
		{
			// 카메라 타겟 변경
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget(mTargetCam,20.0f);

			// 캐릭터 이동
			csCharacterNav playerNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
			// The player walks to tile 2,11 and faces left. Arrival calls Listener with
			// "StartAni", which begins the intro chain.
			playerNav.MoveAndShowDirection(new Vector2(2f, 11f) , "LEFT", this, "StartAni");
		}

		if(checkEndingLevel != "ENDING")
		{
			// BGM 변경
			csBGMManager.GetInstance().PlayBGM("BGM_floor4_doxent_Psycho_Toy_Piano");
		}
	}

	/// <summary>
	/// Points the camera back at the player when this component is disabled, undoing the intro's
	/// switch to mTargetCam. During an ending the camera is left where it is.
	/// </summary>
	private void OnDisable()
	{
		string endingStr = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");

		string checkEndingLevel = string.Empty;

		if(endingStr != string.Empty)
		{
			checkEndingLevel = endingStr.Substring(0,6);
		}

		if(checkEndingLevel != "ENDING")
		{
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget(mPlayController.mPlayerObject,20.0f);
		}
	}

	/// <summary>
	/// Target of the delayed Invoke in CustomStart for ending 7; the call reaches it by name.
	/// </summary>
	void mListener()
	{
		Listener("ENDING_TYPE_7");
	}

	/// <summary>
	/// Steps through cutscenes by tag. Each branch shows a popup or starts a move with this object
	/// and the next tag as the callback. The chains are StartAni to StartAni_9, SetDollComplete to
	/// SetDollAni_5, GetOutGirl to GetOutGirl_2, and DeadEnding to ShowMon. A tag with no matching
	/// branch does nothing.
	/// </summary>
	public override void Listener(string _tag = "",Dictionary<string,string> _info = null)
	{
		// 시작 애니메이션

		if(_tag == "StartAni")
		{	
			List<ConversationData> datas = new List<ConversationData>();
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_2"),"hero_basic"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_3"),"girl_dizziness"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_4"),"hero_smile"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_5"),"girl_dizziness"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_6"),"hero_dismay"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_7"),"girl_angry"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_8"),"hero_basic"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_9"),"girl_dizziness"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_10"),"hero_dismay"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_11"),"girl_dizziness"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_12"),"hero_dismay"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_13"),"girl_dizziness"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_14"),"hero_dismay"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_15"),"girl_cry"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_16"),"hero_smile"));

			// The whole list plays as one popup sequence before "StartAni_1" is sent back.
			mPlayController.ShowCharacterUserMessagePopup(datas,this,"StartAni_1");
		}
		else if(_tag == "StartAni_1")
		{
			mPlayController.ShowCharacterMessagePopup(LO.String("text_4_4_17"),"toy_basic" ,this,"StartAni_2");

			// Every toy line fires "Move" on both animators together, here and in the branches
			// below.
			mJointDollAnim[0].SetTrigger("Move");
			mJointDollAnim[1].SetTrigger("Move");
		}
		else  if(_tag == "StartAni_2")
		{
			csCharacterEmotionController.ShowEmotionPopUp(csCharacterEmotionController.EmotionType.EmotionQuestion, mPlayController.mPlayerObject);
			csCharacterEmotionController.ShowEmotionPopUp(csCharacterEmotionController.EmotionType.EmotionQuestion, mPlayController.mGirlObject);

			List<ConversationData> datas2 = new List<ConversationData>();
			datas2.Add(ConversationData.CreateData(LO.SysString("sys_event_question_3"),"hero_basic"));
			datas2.Add(ConversationData.CreateData(LO.SysString("sys_event_question_3"),"girl_basic"));

			mPlayController.ShowCharacterUserMessagePopup(datas2,this,"StartAni_3");
		}
		else if(_tag == "StartAni_3")
		{
			mPlayController.ShowCharacterMessagePopup(LO.String("text_4_4_18"),"toy_basic" ,this,"StartAni_4");
			mJointDollAnim[0].SetTrigger("Move");
			mJointDollAnim[1].SetTrigger("Move");
		}
		else  if(_tag == "StartAni_4")
		{
			csCharacterEmotionController.ShowEmotionPopUp(csCharacterEmotionController.EmotionType.EmotionExclamation, mPlayController.mPlayerObject);
			csCharacterEmotionController.ShowEmotionPopUp(csCharacterEmotionController.EmotionType.EmotionExclamation, mPlayController.mGirlObject);

			csCharacterNav playerNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
			playerNav.SetCharAnimState("UP_idle");

			mPlayController.mGirlObject.GetComponent<csMonsterNavAni>().SetCharAnimState("UP_idle");

			List<ConversationData> datas2 = new List<ConversationData>();
			datas2.Add(ConversationData.CreateData(LO.SysString("sys_event_exclamation"),"hero_basic"));
			datas2.Add(ConversationData.CreateData(LO.SysString("sys_event_exclamation"),"girl_basic"));

			mPlayController.ShowCharacterUserMessagePopup(datas2,this,"StartAni_5");
		}
		else  if(_tag == "StartAni_5")
		{
			mPlayController.ShowCharacterMessagePopup(LO.String("text_4_4_19"),"toy_basic" ,this,"StartAni_6");
			mJointDollAnim[0].SetTrigger("Move");
			mJointDollAnim[1].SetTrigger("Move");
		}
		else  if(_tag == "StartAni_6")
		{	
			List<ConversationData> datas = new List<ConversationData>();
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_20"),"hero_angry"));
			datas.Add(ConversationData.CreateData(LO.String("text_4_4_21"),"girl_dizziness"));

			mPlayController.ShowCharacterUserMessagePopup(datas,this,"StartAni_7");
		}
		else if(_tag == "StartAni_7")
		{
			mPlayController.ShowCharacterMessagePopup(LO.String("text_4_4_22"),"toy_basic" ,this,"StartAni_8");

			mJointDollAnim[0].SetTrigger("Move");
			mJointDollAnim[1].SetTrigger("Move");
		}
		else  if(_tag == "StartAni_8")
		{
			mPlayController.ShowCharacterMessagePopup(LO.String("text_4_4_23"),"hero_angry" ,this,"StartAni_9");
		}
		else if(_tag == "StartAni_9")
		{
			mPlayController.ShowCharacterMessagePopup(LO.String("text_4_4_24"),"toy_basic" ,this,"StartAni_10");
			mJointDollAnim[0].SetTrigger("Move");
			mJointDollAnim[1].SetTrigger("Move");
			// Saved at the last intro step handled here, so after a reload CustomStart skips the
			// intro.
			mInfoController.SetStringData("Map_4_4_StartAni","Y");
		}
		else if(_tag == "CharDie")
		{	
			// Takes away the key pad and starts the monster slide in CustomUpdate, which kills the
			// character when the monster arrives.
			mPlayController.HideKeyPad();
			mIsMonPlay = true;
		}
		else if(_tag == "SetDollComplete")
{
			Debug.Log("SetDollComplete_Start");
			// Turns the hero to face up toward the toy before the doll cutscene begins.
			mCharController.SetCharAnimStateCompulsionDirection("idle","UP");
			mPlayController.ShowCharacterMessagePopup(LO.String("text_4_4_25"),"toy_basic" ,this,"SetDollAni_1");
			mJointDollAnim[0].SetTrigger("Move");
			mJointDollAnim[1].SetTrigger("Move");
		}
		else if(_tag == "SetDollAni_1")
		{
			mPlayController.ShowCharacterMessagePopup(LO.String("text_4_4_26"),"hero_angry" ,this,"SetDollAni_2");
		}
		else  if(_tag == "SetDollAni_2")
		{
			mPlayController.ShowCharacterMessagePopup(LO.String("text_4_4_27"),"toy_basic" ,this,"SetDollAni_3");
			mJointDollAnim[0].SetTrigger("Move");
			mJointDollAnim[1].SetTrigger("Move");
		}
		else if(_tag == "SetDollAni_3")
		{
			mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_question_2"),"hero_angry" ,this,"SetDollAni_4");
		}
		else if(_tag == "SetDollAni_4")
		{
			mPlayController.ShowCharacterMessagePopup(LO.String("text_4_4_28"),"toy_basic" ,this,"SetDollAni_5");
			mJointDollAnim[0].SetTrigger("Move");
			mJointDollAnim[1].SetTrigger("Move");
		}
		else  if(_tag == "SetDollAni_5")
		{
			// Last doll step: the key appears on tile 8_6 and "ShowKey" is saved so that
			// CustomStart can restore it.
			mTile_8_6_info.mEnableMove = false;
			mTile_8_6_info.mHaveEvent = true;
			mKeyObject.SetActive(true);
			mInfoController.SetStringData("ShowKey","Y");
		}
		else  if(_tag == "GetOutGirl")
		{	
			List<ConversationData> datas2 = new List<ConversationData>();
			datas2.Add(ConversationData.CreateData(LO.String("text_4_4_30"),"girl_dizziness"));
			datas2.Add(ConversationData.CreateData(LO.String("text_4_4_31"),"hero_dismay"));
			datas2.Add(ConversationData.CreateData(LO.String("text_4_4_32"),"girl_dizziness"));

			mPlayController.ShowCharacterUserMessagePopup(datas2,this,"GetOutGirl_1");
		}
		else if(_tag == "GetOutGirl_1")
		{
			// 소녀 추락하는 모습 연출

			mPlayController.mGirlObject.GetComponent<csCharacterFollow>().mIsPlay = false;
			// Same "Fall_Left" state that CustomStart gives the girl when it respawns her after a
			// reload.
			mPlayController.mGirlObject.GetComponent<csMonsterNavAni>().SetCharAnimState("Fall_Left");

			List<ConversationData> datas2 = new List<ConversationData>();
			datas2.Add(ConversationData.CreateData(LO.String("text_4_4_33"),"hero_dismay"));
			datas2.Add(ConversationData.CreateData(LO.String("text_4_4_34"),"boy_basic"));
			datas2.Add(ConversationData.CreateData(LO.String("text_4_4_35"),"hero_dismay"));
			datas2.Add(ConversationData.CreateData(LO.String("text_4_4_36"),"boy_basic"));
			datas2.Add(ConversationData.CreateData(LO.String("text_4_4_37"),"hero_basic"));
			datas2.Add(ConversationData.CreateData(LO.String("text_4_4_38"),"boy_basic"));
			datas2.Add(ConversationData.CreateData(LO.String("text_4_4_39"),"girl_angry"));
			datas2.Add(ConversationData.CreateData(LO.String("text_4_4_40"),"hero_basic"));
			datas2.Add(ConversationData.CreateData(LO.String("text_4_4_41"),"boy_cry"));

			mPlayController.ShowCharacterUserMessagePopup(datas2,this,"GetOutGirl_2");
		}
		else if(_tag == "GetOutGirl_2")
		{
			// The girl is reparented under this map and dropped from mPlayController. "GetOutGirl"
			// is saved and "FollowGirl" is cleared, so on a reload CustomStart spawns her here as
			// a separate object.
			mPlayController.mGirlObject.transform.parent = this.gameObject.transform;
			mPlayController.mSubBoyObejct.GetComponent<csCharacterFollow>().mFirst = true;
			mInfoController.SetStringData("GetOutGirl","Y");
			mInfoController.SetStringData("FollowGirl",string.Empty);
			mPlayController.mGirlObject = null;

			AudioController.Play("sound_0_32_suntemple_retro_falling_down_sfx");
		}
		else if(_tag == "ENDING_TYPE_7")
		{
			// Ending 7 hides the coin UI, disables input and saves its tag.
			mPlayController.HideCoinUI();

			// BGM 변경
			csBGMManager.GetInstance().PlayBGM("BGM_end212_Soft");

			mPlayController.SettingEnableKeyPad(false);

			mInfoController.SetStringData("CURRENT_ENDING_STATE_LEVEL","ENDING_TYPE_7");

			// The component must sit on this same GameObject. The girl and the three controllers
			// are copied into it before CustomStart_, which uses them at once.
			csTileMap_4_4_EndingController controller = this.gameObject.GetComponent<csTileMap_4_4_EndingController>();
			controller.mGirlObject = mEndingGirlObject;
			controller.mPlayController = mPlayController;
			controller.mCharController = mCharController;
			controller.mInfoController = mInfoController;
			controller.CustomStart_();
		}
		else if(_tag == "ENDING_TYPE_9")
		{
			mPlayController.HideCoinUI();

			// BGM 변경
			csBGMManager.GetInstance().PlayBGM("BGM_end221_Funeral_March_by_Chopin");

			// Records the ending in csPlayerSecure and consumes one dead chicken, so CustomStart's
			// item check selects ending 9 again only if another one is held.
			csPlayerSecure.GetInstance().SetString("PlayerEndingSuccess_9","Y");
			mInfoController.SubItemCount("item_4_8_die_chichen","1");

			mPlayController.SettingEnableKeyPad(false);

			csTileMap_4_4_Ending_Type_9 controller = this.gameObject.GetComponent<csTileMap_4_4_Ending_Type_9>();
			// Uses mEndingGirlObject directly; CustomStart creates it only when the sub boy is in
			// the party.
			mEndingGirlObject.GetComponent<csMonsterNavAni>().SetCharAnimState("UP_idle");
			controller.mGirlNav = mEndingGirlObject.GetComponent<csMonsterNavAni>();
			controller.mPlayController = mPlayController;
			controller.mCharController = mCharController;
			controller.mInfoController = mInfoController;
			controller.CustomStart_();
		}
		else if(_tag == "ENDING_TYPE_11")
		{
			mPlayController.HideCoinUI();

			// BGM 변경
			csBGMManager.GetInstance().PlayBGM("BGM_end223_KATUSHKA_Music_for_relaxation_to_night");

			csPlayerSecure.GetInstance().SetString("PlayerEndingSuccess_11","Y");
			mInfoController.SubItemCount("item_4_8_red_chichen","1");

			mPlayController.SettingEnableKeyPad(false);

			mInfoController.SetStringData("CURRENT_ENDING_STATE_LEVEL","ENDING_TYPE_11");
			csTileMap_4_4_Ending_Type_11 controller = this.gameObject.GetComponent<csTileMap_4_4_Ending_Type_11>();

			// The girl is optional here; ENDING_TYPE_11_1, or a run without the sub boy, leaves
			// mEndingGirlObject null.
			if(mEndingGirlObject != null)
			{
				controller.mGirlNav = mEndingGirlObject.GetComponent<csMonsterNavAni>();
			}

			controller.mInfoController = mInfoController;
			controller.mPlayController = mPlayController;
			controller.mCharController = mCharController;
			controller.CustomStart_();
		}
		else if(_tag == "DeadEnding")
		{
			mPlayController.HideCoinUI();	

			// BGM 변경
			csBGMManager.GetInstance().PlayBGM("BGM_deadtrap_Kevin_MacLeod_Deep_Horrors");

			// Raised sorting order keeps the sub boy, when he is in the party, drawn above the scene
			// during the trap.
			if(mPlayController.mSubBoyObejct != null)
			{
				mPlayController.mSubBoyObejct.GetComponentInChildren<SpriteRenderer>().sortingOrder = 9;
			}

			// The cover call gets this object and "DeadEnding_1" as its callback, so the trap
			// dialog starts when it completes.
			mPlayController.DisableBlackCoverUnderUI(this,"DeadEnding_1");
			// Floor-5 text data is loaded before DeadEnding_1 and ShowAri read their text_5_6
			// keys.
			LO.InitData(LO.DATA_TYPE.FLOOR_5);
			mPlayController.SettingEnableKeyPad(false);

			// 카메라 타겟 변경
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget(mTargetCam_DeadEnding,20.0f);
		}
		else if(_tag == "DeadEnding_1")
		{
			List<ConversationData> datas2 = new List<ConversationData>();
			datas2.Add(ConversationData.CreateData(LO.String("text_5_6_97"),"toy_basic"));
			datas2.Add(ConversationData.CreateData(LO.String("text_5_6_99"),"toy_basic"));
			datas2.Add(ConversationData.CreateData(LO.SysString("sys_event_question"),"hero_basic"));

			mPlayController.ShowCharacterUserMessagePopup(datas2,this,"ShowAri");
			mJointDollAnim[0].SetTrigger("Move");
			mJointDollAnim[1].SetTrigger("Move");
		}
		else if(_tag == "ShowAri")
		{	
			// Everyone turns left toward the revealed mAri; the girl and the sub boy are each
			// optional.
			mAri.SetActive(true);
			mCharController.SetCharAnimStateCompulsionDirection("idle","LEFT");

			if(mPlayController.mGirlObject != null)
			{
				mPlayController.mGirlObject.GetComponent<csMonsterNavAni>().SetCharAnimState("LEFT_idle");
			}
			if(mPlayController.mSubBoyObejct != null)
			{
				mPlayController.mSubBoyObejct.GetComponent<csMonsterNavAni>().SetCharAnimState("LEFT_idle");
			}

			List<ConversationData> datas2 = new List<ConversationData>();
			datas2.Add(ConversationData.CreateData(LO.String("text_5_6_100"),"hero_smile"));
			datas2.Add(ConversationData.CreateData(LO.String("text_5_6_101"),"ari_basic"));
			datas2.Add(ConversationData.CreateData(LO.String("text_5_6_102"),"ari_basic"));
			datas2.Add(ConversationData.CreateData(LO.String("text_5_6_103"),"ari_basic"));

			mPlayController.ShowCharacterUserMessagePopup(datas2,this,"ShowMon");
		}
		else if(_tag == "ShowMon")
		{
			AudioController.Play("sound_1_26_cg");

			mBossMon.SetActive(true);
			// The chain ends with the boss shown and the character's death.
			mCharController.CharacterDie("Default",0.8f,true);
		}
	}

	/// <summary>
	/// Runs once per update call and acts only while mIsMonPlay is set.
	/// </summary>
	public override void CustomUpdate()
	{
		// 몹 움직임

		if(mIsMonPlay)
		{
			Vector2 originalPos = mDeadMon.transform.position;
			// Moves a fixed 0.02 units per frame, not scaled by Time.deltaTime, so the monster's
			// speed follows the frame rate.
			originalPos.x += 0.02f;
			mDeadMon.transform.position = originalPos;

			float checkRange = 0.05f;

			// With 0.02 steps and a 0.05 range, the monster's y and start must line up so some
			// step lands within range of 3.0,-3.2; otherwise it passes and never kills. In range,
			// it stops there and kills once.
			if(Vector2.Distance(new Vector2(3.0f,-3.2f),mDeadMon.transform.position) <= checkRange)
			{
				mIsMonPlay = false;
				mCharController.CharacterDie("Default",0.5f,false);
			}
		}
	}
}
