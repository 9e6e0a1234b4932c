/*
 * Sets up map 2_2 from saved string flags and runs two scripted events. In the first, the breadman
 * asks to be followed. In the second, once UsedItem_Map_2_3_Chicken is Y, the player, breadman and
 * girl walk to the hydrant door and open it. CustomStart reads the flags and either starts an
 * event or puts the map in its finished state. Each event's later steps run through Listener as
 * each popup or move reports its tag. Flags saved in Listener, such as AskFollowBread,
 * FollowBreadOK and OpenHydrant, make later loads skip the parts already done.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_2_2_Controller : csEventTileMapBase {


	public GameObject mBreadmanStart;
	public GameObject mBreadmanStart_2;

	public csItemHaveEvent mTile_3_2_Event;
	public csTileInfo mTile_4_3_info;

	public Animator mDoor_Anim;
	public csItemHaveEvent mTile_3_16_info;//이벤트 록
	public List<csItemHaveEvent> mDoor_13_14 = new List<csItemHaveEvent>();

	public override void CustomStart ()
	{
		mPlayController.DisableBlackCoverUnderUI (this, string.Empty);

		csBGMManager.GetInstance().PlayBGM("BGM_floor2_class");

		string tOpenDoor = mInfoController.GetStringData ("Open_2_2_CenterDoor");
		string tEscape = mInfoController.GetStringData ("EscapeHooligan");
		string tChicken = mInfoController.GetStringData ("UsedItem_Map_2_3_Chicken");

		// Shows the keypad if its left button list is inactive; the event branches below hide it
		// again for their scripted moves.
		if (!mPlayController.mGamePadController.mButtonListLeft.activeSelf)
						mPlayController.ShowKeyPad ();

		if(tOpenDoor == "Y"){
			mTile_3_16_info.mEventState = "UNLOCK";
			mTile_3_16_info.mEventType = "EVENTDOOR";
		}

		//////////1.Breadman
		if (tEscape == "Y") {
			string tAsk = mInfoController.GetStringData ("AskFollowBread");
			string tFollow  = mInfoController.GetStringData ("FollowBread");
			if(tFollow == string.Empty){
				string tFollowOk = mInfoController.GetStringData ("FollowBreadOK");
				if(tFollowOk == string.Empty){
					if(!mPlayController.mPlayerObject.activeSelf)
						mPlayController.mPlayerObject.SetActive(true);

					if(tAsk == string.Empty){
						mPlayController.HideKeyPad();
		
						mCharController.SetCharAnimStateCompulsionDirection("idle", "DOWN");

						mPlayController.mBreadManObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Monster_BreadMan_Base");
						csMonsterNavAni tNav = mPlayController.mBreadManObject.GetComponent<csMonsterNavAni>();
						tNav.mStartPosition = mBreadmanStart;
						tNav.mTileController = mCharController.mTileController;
						mPlayController.mBreadManObject.transform.position = mBreadmanStart.transform.position;
						mPlayController.mBreadManObject.GetComponent<csCharacterFollow>().mFirst = true;
						tNav.MoveAndShowDirection(new Vector2(3, 4), "LEFT", this, "BreadAni_1");
					}else{
						mPlayController.mBreadManObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Monster_BreadMan_Base");
						csMonsterNavAni tNav = mPlayController.mBreadManObject.GetComponent<csMonsterNavAni>();
						tNav.mStartPosition = mBreadmanStart_2;
						tNav.mTileController = mCharController.mTileController;
						tNav.SetCharAnimState("DOWN_idle");
						mPlayController.mBreadManObject.transform.position = mBreadmanStart_2.transform.position;
						mPlayController.mBreadManObject.GetComponent<csCharacterFollow>().mFirst = true;
					}
				}

				// While the chicken flag is not Y, the tile 3_2 event is locked; accepting the
				// breadman in FollowBread unlocks it.
				if(tChicken != "Y"){
					mTile_3_2_Event.mEventState = "LOCK";
				}
			}
		}

		//////////2.Hydrant
		if(tChicken == "Y"){
			string tOpen = mInfoController.GetStringData ("OpenHydrant");
			if(tOpen == string.Empty){
				mPlayController.HideKeyPad();

				csCharacterNav tNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
				// Following is paused so the breadman and girl can be walked to (13,4) and (12,4)
				// beside the player at (14,4); OpenAnim turns following back on.
				mPlayController.mBreadManObject.GetComponent<csCharacterFollow>().mIsPlay = false;
				mPlayController.mGirlObject.GetComponent<csCharacterFollow>().mIsPlay = false;

				tNav.MoveAndShowDirection(new Vector2 (14, 4), "UP", this, "OpenDoor", false);

				mPlayController.mBreadManObject.GetComponent<csMonsterNavAni>().MoveAndShowDirection(new Vector2 (13,4),"RIGHT",this,string.Empty);
				mPlayController.mGirlObject.GetComponent<csMonsterNavAni>().MoveAndShowDirection(new Vector2 (12,4),"RIGHT",this,string.Empty);
			}else{
				// The hydrant was already opened on an earlier visit, so the doors get type DOOR
				// and open without the dialogue; their event state is not set here.
				for(int i =0; i < mDoor_13_14.Count ; i++)
					mDoor_13_14[i].mEventType = "DOOR";

				mDoor_Anim.SetTrigger("open");
			}
		}
	}

	public override void Listener (string _tag = "", Dictionary<string,string> _info = null)
	{
		if (_tag == "BreadAni_1") {
			List<ConversationData> tList = new List<ConversationData>();
			tList.Add (ConversationData.CreateData(LO.String("text_2_2_14"), "pang_basic", false));
			tList.Add (ConversationData.CreateData(LO.SysString("sys_event_question"), "hero_basic", false));
			tList.Add (ConversationData.CreateData(LO.String("text_2_2_15"), "pang_basic", false));
			tList.Add (ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_shy", false));
			tList.Add (ConversationData.CreateData(LO.String("text_2_2_16"), "pang_basic", false));
			mPlayController.ShowCharacterUserMessagePopup (tList, this, "AskFollow", 0);
		} else if (_tag == "AskFollow") {
			List<string> tList = new List<string> ();
			tList.Add (LO.String("text_2_2_25"));
			tList.Add (LO.String("text_2_2_26"));
			mPlayController.ShowActionPopup (tList, this, "SelectFollow");
		} else if (_tag == "SelectFollow") {
			// AskFollowBread is saved before the choice is read, so a later load places the
			// breadman idle at mBreadmanStart_2 instead of replaying his walk. _info must hold
			// RESULT, or the Dictionary indexer throws KeyNotFoundException.
			mInfoController.SetStringData("AskFollowBread", "Y");
			string tResult = _info["RESULT"];
			if(tResult == "0"){
				List<ConversationData> tList = new List<ConversationData>();
				tList.Add (ConversationData.CreateData(LO.String("text_2_2_18"), "hero_shy", false));
				tList.Add (ConversationData.CreateData(LO.String("text_2_2_19"), "pang_basic", false));
				mPlayController.ShowCharacterUserMessagePopup (tList, this, "FollowBread", 0);
			}else if(tResult == "1"){
				mPlayController.ShowMessagePopup(LO.String("text_2_2_17"), this, string.Empty);
				// Refusing blocks tile 4_3 and gives it an event; FollowBread later reverses both.
				mTile_4_3_info.mEnableMove = false;
				mTile_4_3_info.mHaveEvent = true;
			}
		}else if(_tag == "FollowBread"){//따라가기
			// Saving both FollowBreadOK and FollowBread makes CustomStart skip the whole breadman
			// setup on later loads. This step also adds one item_2_2_sudoku.
			mInfoController.SetStringData("FollowBreadOK", "Y");
			//따라가
			mPlayController.mBreadManObject.GetComponent<csCharacterFollow>().mIsPlay = true;
			mInfoController.AddItemCount("item_2_2_sudoku", "1");
			mInfoController.SetStringData("FollowBread", "Y");
			mPlayController.ShowMessagePopup(LO.String("text_2_2_20"), this, string.Empty);
			mTile_3_2_Event.mEventState =  "UNLOCK";

			mTile_4_3_info.mEnableMove = true;
			mTile_4_3_info.mHaveEvent = false;

			AudioController.Play("sound_0_31_suntemple_retro_bonus_pickup_sfx");
		}else if(_tag == "OpenDoor"){
			List<ConversationData> tList = new List<ConversationData>();
			tList.Add (ConversationData.CreateData(LO.String("text_2_2_21"), "pang_basic", false));
			tList.Add (ConversationData.CreateData(LO.String("text_2_2_22"), "pang_basic", false));
			tList.Add (ConversationData.CreateData(LO.String("text_2_2_23"), "girl_basic", false));
			mPlayController.ShowCharacterUserMessagePopup (tList, this, "OpenAnim", 0);
		}else if(_tag == "OpenAnim"){
			// Unlocks every door in mDoor_13_14 and saves OpenHydrant, so later loads take the
			// short branch in CustomStart.
			for(int i =0; i < mDoor_13_14.Count ; i++){
				mDoor_13_14[i].mEventState = "UNLOCK";
				mDoor_13_14[i].mEventType = "DOOR";
			}

			mDoor_Anim.SetTrigger("open");
			mPlayController.ShowMessagePopup(LO.String("text_2_2_24"), this, string.Empty);
			mInfoController.SetStringData ("OpenHydrant", "Y");
			mPlayController.mBreadManObject.GetComponent<csCharacterFollow>().mIsPlay = true;
			mPlayController.mGirlObject.GetComponent<csCharacterFollow>().mIsPlay = true;
		}else if(_tag == "CenterRoomMove"){
			mPlayController.EnableBlackCoverUnderUI(this, "RoomMove");
		}else if(_tag == "RoomMove"){
			// tMapInfoDic is the map moved to: map 1_7 at (7,14), facing up. mCurrentPlayerInfoDic
			// is set to a map 2_2 position at (16,4), facing down, before TempMoveMap is called.
			// Both floor flags then record 2 for map 1_7.
			Dictionary<string,string> tMapInfoDic = new Dictionary<string,string>();
			Dictionary<string,string> tMoveInMapdic = new Dictionary<string,string>();
			tMapInfoDic["NAME"] = "TileWork_1_7_generated";
			tMapInfoDic["UserCurrentMapDirection"] = "UP";
			tMapInfoDic["UserCurrentMapPosX"] = "7";
			tMapInfoDic["UserCurrentMapPosY"] = "14";
			
			tMoveInMapdic["NAME"] = "TileWork_2_2_generated";
			tMoveInMapdic["UserCurrentMapDirection"] = "DOWN";
			tMoveInMapdic["UserCurrentMapPosX"] = "16";
			tMoveInMapdic["UserCurrentMapPosY"] = "4";
			mPlayController.mCurrentPlayerInfoDic = tMoveInMapdic;
			mPlayController.TempMoveMap(tMapInfoDic, false);

			mInfoController.SetStringData("Enter_1_7_Floor", "2");
			mInfoController.SetStringData("Current_1_7_Floor", "2");
		}		
	}
}
