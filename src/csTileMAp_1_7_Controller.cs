/*
 * Runs map 1_7. On start, it copies the entry floor into the current floor and reads the stored
 * ending state. For four ending types it spawns the girl and the boy and starts that ending, for
 * ENDING_TYPE_10_1 it spawns only the girl, and otherwise it plays the floor music. It then
 * restores the wifi object and the chip objects from saved flags. Listener handles tagged events:
 * room moves pick a NextMap_ method by name from the current floor, and a chain of ending
 * dialogues ends by loading another map. Each NextMap_ method fills the play controller's
 * player-info dictionary with a map name, facing direction and tile position, then loads that map.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMAp_1_7_Controller : csEventTileMapBase
{
	/// <summary>
	/// Index i matches the saved flag "UsedItemChip_" + i, and four used chips switch the keyboard.
	/// </summary>
	public List<GameObject> mChipObject = new List<GameObject>();
	/// <summary>
	/// Needs at least two entries: index 0 is hidden and index 1 is shown whenever the keyboard is
	/// set.
	/// </summary>
	public List<GameObject> mkeybord = new List<GameObject>();
	/// <summary>
	/// Needs at least two entries, because the ending branch picks index 0 or 1 for each character.
	/// </summary>
	public List<GameObject> mEndingStartPos = new List<GameObject>();
	public GameObject mWifiOff;
	public GameObject mWormHole;
	public GameObject mType_10_1_Start;
	public csItemHaveEvent mTile_15_7_Event;
	
	
	public override void CustomStart()
	{
		mPlayController.DisableBlackCoverUnderUI(this, string.Empty);

		// The current floor starts equal to the entry floor; RoomMove compares the two to choose
		// between reloading and moving on.
		string floor = mInfoController.GetStringData("Enter_1_7_Floor");
		mInfoController.SetStringData("Current_1_7_Floor", floor);

		string endingType = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		// All four of these endings show every chip and the finished keyboard before the
		// characters spawn.
		if( endingType == "ENDING_TYPE_5" ||
			endingType == "ENDING_TYPE_6" ||
			endingType == "ENDING_TYPE_8" ||
			endingType == "ENDING_TYPE_10" )
		{
			for( int i = 0 ; i < mChipObject.Count; ++i )
			{
				mChipObject[i].SetActive( true );
			}
			mkeybord[0].SetActive( false );
			mkeybord[1].SetActive( true);

			int girlPos = 0;
			int boyPos = 0;

			// ENDING_TYPE_5 or ENDING_TYPE_10 puts the girl at mEndingStartPos[1] and the boy at
			// [0]; ENDING_TYPE_6 or ENDING_TYPE_8 swaps them.
			if( endingType == "ENDING_TYPE_5" || endingType == "ENDING_TYPE_10" )
			{
				girlPos = 1;
				boyPos = 0;
			}
			else if( endingType == "ENDING_TYPE_6" || endingType == "ENDING_TYPE_8" )
			{
				girlPos = 0;
				boyPos = 1;
			}

			mWormHole.SetActive( true );
			
			LO.InitData(LO.DATA_TYPE.FLOOR_5);
			
			GameObject girl_obj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
			girl_obj.transform.position = mEndingStartPos[girlPos].transform.position;
			girl_obj.transform.parent = this.gameObject.transform;
			
			csMonsterNavAni girlNavAni = girl_obj.GetComponent<csMonsterNavAni>();
			// Both characters navigate on this map's tile controller and treat their spawn point
			// as their start position.
			girlNavAni.mTileController = this.gameObject.GetComponent<csTileController>();
			girlNavAni.mStartPosition = mEndingStartPos[girlPos];
			girlNavAni.SetCharAnimState("LEFT_idle");

			GameObject boy_obj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Subboy_Base");
			boy_obj.transform.position = mEndingStartPos[boyPos].transform.position;
			boy_obj.transform.parent = this.gameObject.transform;
			
			csMonsterNavAni boyNavAni = boy_obj.GetComponent<csMonsterNavAni>();
			boyNavAni.mTileController = this.gameObject.GetComponent<csTileController>();
			boyNavAni.mStartPosition = mEndingStartPos[boyPos];
			boyNavAni.SetCharAnimState("LEFT_idle");

			// ENDING_TYPE_5 runs through this class's own dialogue chain. The other endings hand
			// the spawned characters to a component on this same object, which must be attached,
			// or the field writes throw.
			if( endingType == "ENDING_TYPE_5" )
			{
				Listener( "EndingAni_1" );
			}
			else if( endingType == "ENDING_TYPE_6" )
			{
				csTileMap_1_7_Ending_Type_6 tileEvent = this.gameObject.GetComponent<csTileMap_1_7_Ending_Type_6>();
				tileEvent.mGirlObject = girl_obj;
				tileEvent.mBoyObject = boy_obj;
				tileEvent.mPlayController = mPlayController;
				tileEvent.mCharController = mCharController;
			
				tileEvent.CustomStart_();
			}
			else if( endingType == "ENDING_TYPE_8" )
			{
				csTileMap_1_7_Ending_Type_8 tileEvent = this.gameObject.GetComponent<csTileMap_1_7_Ending_Type_8>();
				tileEvent.mGirlObject = girl_obj;
				tileEvent.mBoyObject = boy_obj;
				tileEvent.mPlayController = mPlayController;
				tileEvent.mCharController = mCharController;
			
				tileEvent.CustomStart_();
			}
			else if( endingType == "ENDING_TYPE_10" )
			{
				// This ending takes navigation components and the info controller instead of the
				// raw objects.
				csTileMap_1_7_Ending_Type_10 tileEvent = this.gameObject.GetComponent<csTileMap_1_7_Ending_Type_10>();
				tileEvent.mGirlNav = girl_obj.GetComponent<csMonsterNavAni>();
				tileEvent.mBoyNav = boy_obj.GetComponent<csMonsterNavAni>();				
				tileEvent.mInfoController = mInfoController;
				tileEvent.mPlayController = mPlayController;
				tileEvent.mCharController = mCharController;
			
				tileEvent.CustomStart_();
			}
		}
		else if( endingType == "ENDING_TYPE_10_1" )
		{
			for( int i = 0 ; i < mChipObject.Count; ++i )
			{
				mChipObject[i].SetActive( true );
			}
			mkeybord[0].SetActive( false );
			mkeybord[1].SetActive( true);
			LO.InitData(LO.DATA_TYPE.FLOOR_5);
			
			GameObject girl_obj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
			girl_obj.transform.position = mType_10_1_Start.transform.position;
			girl_obj.transform.parent = this.gameObject.transform;
			
			csMonsterNavAni girlNavAni = girl_obj.GetComponent<csMonsterNavAni>();
			girlNavAni.mTileController = this.gameObject.GetComponent<csTileController>();
			girlNavAni.mStartPosition = mType_10_1_Start;
			girlNavAni.SetCharAnimState("UP_idle");

			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget(girl_obj, 20f);

			csTileMap_1_7_Ending_Type_10 tileEvent = this.gameObject.GetComponent<csTileMap_1_7_Ending_Type_10>();
			tileEvent.mGirlNav = girl_obj.GetComponent<csMonsterNavAni>();				
			tileEvent.mInfoController = mInfoController;
			tileEvent.mPlayController = mPlayController;
			tileEvent.mCharController = mCharController;
		
			tileEvent.CustomStart_();
		}
		else
		{
			csBGMManager.GetInstance().PlayBGM("BGM_floor1_Digital_Stroll");
		}

		// Only the exact flag "Y" hides the wifi-off object.
		string getWifiOnData = mInfoController.GetStringData( "WifiOn" );
		if( getWifiOnData == "Y" )
		{
			mWifiOff.SetActive( false );
		}

		// Chips are restored from saved flags in every case. gotKeyCount counts only flags set to
		// "Y", so the keyboard is set when exactly four flags (for example chips 0 to 3) are "Y".
		int gotKeyCount = 0;

		for( int i = 0 ; i < mChipObject.Count; ++i )
		{
			string getData = mInfoController.GetStringData( "UsedItemChip_" + i );
			if( getData == "Y" )
			{
				mChipObject[i].SetActive( true );
				gotKeyCount++;
			}
		}

		if( gotKeyCount == 4 )
		{
			Listener("KeybordSet");
		}
	}

	/// <summary>
	/// Dispatches on the tag; a tag that matches no branch does nothing.
	/// </summary>
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if( _tag == "CenterRoomMove" )
		{
			// Passes this listener and the tag "RoomMove", which the branch below handles.
			mPlayController.EnableBlackCoverUnderUI(this, "RoomMove");

		}
		else if( _tag == "KeybordSet" )
		{
			mkeybord[0].SetActive( false );
			mkeybord[1].SetActive( true);
		}
		else if( _tag == "RoomMove" )
		{
			string floor = mInfoController.GetStringData("Current_1_7_Floor");
			string prevFloor = mInfoController.GetStringData("Enter_1_7_Floor");

			// With no saved player info, the map for the current floor loads directly. Invoke
			// finds the method by name, so the floor must be a value that has a NextMap_ method,
			// "1" to "4".
			if( mPlayController.mCurrentPlayerInfoDic.Count == 0)
			{	
				Invoke("NextMap_"+floor,0);
			}
			else
			{
				// Floor "4" moves only after the barcode item has been used; without that flag,
				// nothing loads.
				if( floor == "4" )
				{
					string getUsedItem = mInfoController.GetStringData( "UsedItem_4page_barcode" );
					if( getUsedItem == "Y" )
					{
						// If the floor is unchanged since entry, the current map reloads from the
						// existing player info; otherwise the other floor's map loads.
						if( floor == prevFloor)
						{
							mPlayController.CurrentLoadMap();
						}
						else
						{
							Invoke("NextMap_"+floor,0);
						}
					}
				}
				else
				{
					if( floor == prevFloor)
					{
						mPlayController.CurrentLoadMap();
					}
					else
					{
						Invoke("NextMap_"+floor,0);
					}
				}
			}
		}
		else if( _tag == "Refresh" )
		{
			// Until the barcode item is used, the 15_7 tile goes back to its "EVENT" type.
			string getData = mInfoController.GetStringData( "UsedItem_4page_barcode" );
			if( getData != "Y" )
			{
				mTile_15_7_Event.mEventType = "EVENT";
			}
		}
		else if( _tag == "EndingAni_1" )
		{
			// Each popup names the next tag to run, which chains EndingAni_1, then 2, then 3, then
			// BlackCover.
			List<ConversationData> Script = new List<ConversationData>();
			Script.Add(ConversationData.CreateData(LO.String("text_5_5_1"), "girl_smile"));
			Script.Add(ConversationData.CreateData(LO.String("text_5_5_2"), "hero_smile"));
			Script.Add(ConversationData.CreateData(LO.String("text_5_5_3"), "girl_smile"));
			Script.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "boy_basic"));
			mPlayController.ShowCharacterUserMessagePopup(Script, this, "EndingAni_2" );
		}
		else if( _tag == "EndingAni_2" )
		{
			mPlayController.mPlayerObject.GetComponent<csCharacterNav>().SetCharAnimState("DOWN_idle");
			List<ConversationData> Script = new List<ConversationData>();
			Script.Add(ConversationData.CreateData(LO.String("text_5_5_4"), "hero_basic"));
			Script.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "boy_basic"));
			Script.Add(ConversationData.CreateData(LO.String("text_5_5_5"), "girl_basic"));
			Script.Add(ConversationData.CreateData(LO.String("text_5_5_6"), "boy_basic"));
			Script.Add(ConversationData.CreateData(LO.String("text_5_5_7"), "girl_dizziness"));
			Script.Add(ConversationData.CreateData(LO.String("text_5_5_8"), "hero_basic"));
			Script.Add(ConversationData.CreateData(LO.String("text_5_5_9"), "boy_basic"));
			Script.Add(ConversationData.CreateData(LO.String("text_5_5_10"), "girl_dizziness"));
			Script.Add(ConversationData.CreateData(LO.String("text_5_5_11"), "hero_basic"));
			Script.Add(ConversationData.CreateData(LO.String("text_5_5_12"), "boy_basic"));
			Script.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_basic"));
			
			mPlayController.ShowCharacterUserMessagePopup(Script, this, "EndingAni_3" );
		}
		else if( _tag == "EndingAni_3" )
		{
			AudioController.Play("sound_5_118_timbre_another_magic_wand_spell_tinkle");
			
			// Passes the tag "BlackCover", so the branch below continues the ending.
			mPlayController.EnableBlackCoverUnderUI(this, "BlackCover");
		}
		else if( _tag == "BlackCover" )
		{
			// Hides the player and locks input, then loads TileWork_5_19_generated at tile (6, 7)
			// facing "DOWN_idle".
			mPlayController.mPlayerObject.SetActive(false);
			mPlayController.SettingEnableKeyPad( false );
	
			Dictionary<string, string> replaceData = new Dictionary<string, string>();
			replaceData[ "NAME" ] = "TileWork_5_19_generated";
			replaceData[ "UserCurrentMapDirection" ] = "DOWN_idle";
			replaceData[ "UserCurrentMapPosX" ] = "6";
			replaceData[ "UserCurrentMapPosY" ] = "7";
			mPlayController.mCurrentPlayerInfoDic = replaceData;
			mPlayController.mIsLoadMode = "currentload";

			mPlayController.CurrentLoadMap();
		}
	}

	/// <summary>
	/// Loads TileWork_1_2_generated at tile (4, 4) facing down.
	/// </summary>
	void NextMap_1()
	{
		Dictionary<string, string> replaceData = new Dictionary<string, string>();
		replaceData[ "NAME" ] = "TileWork_1_2_generated";
		replaceData[ "UserCurrentMapDirection" ] = "DOWN";
		replaceData[ "UserCurrentMapPosX" ] = "4";
		replaceData[ "UserCurrentMapPosY" ] = "4";
		mPlayController.mCurrentPlayerInfoDic = replaceData;
		mPlayController.mIsLoadMode = "currentload";
		mPlayController.CurrentLoadMap();
	}

	void NextMap_2()
	{
		// Marks the 2_2 center door as open only when no value is stored yet, so an existing value
		// is kept.
		string getData = mInfoController.GetStringData( "Open_2_2_CenterDoor" );
		if( getData == string.Empty )
		{
			mInfoController.SetStringData( "Open_2_2_CenterDoor", "Y" );
		}

		Dictionary<string, string> replaceData = new Dictionary<string, string>();
		replaceData[ "NAME" ] = "TileWork_2_2_generated";
		replaceData[ "UserCurrentMapDirection" ] = "DOWN";
		replaceData[ "UserCurrentMapPosX" ] = "16";
		replaceData[ "UserCurrentMapPosY" ] = "4";
		mPlayController.mCurrentPlayerInfoDic = replaceData;
		mPlayController.mIsLoadMode = "currentload";
		
		mPlayController.CurrentLoadMap();
	}

	/// <summary>
	/// Loads TileWork_3_1_generated at tile (2, 4) facing down.
	/// </summary>
	void NextMap_3()
	{
		Dictionary<string, string> replaceData = new Dictionary<string, string>();
		replaceData[ "NAME" ] = "TileWork_3_1_generated";
		replaceData[ "UserCurrentMapDirection" ] = "DOWN";
		replaceData[ "UserCurrentMapPosX" ] = "2";
		replaceData[ "UserCurrentMapPosY" ] = "4";
		mPlayController.mCurrentPlayerInfoDic = replaceData;
		mPlayController.mIsLoadMode = "currentload";
		
		mPlayController.CurrentLoadMap();
	}
	/// <summary>
	/// Loads TileWork_4_2_generated at tile (4, 4) facing down.
	/// </summary>
	void NextMap_4()
	{
		Dictionary<string, string> replaceData = new Dictionary<string, string>();
		replaceData[ "NAME" ] = "TileWork_4_2_generated";
		replaceData[ "UserCurrentMapDirection" ] = "DOWN";
		replaceData[ "UserCurrentMapPosX" ] = "4";
		replaceData[ "UserCurrentMapPosY" ] = "4";
		mPlayController.mCurrentPlayerInfoDic = replaceData;
		mPlayController.mIsLoadMode = "currentload";
		
		mPlayController.CurrentLoadMap();
	}
}
