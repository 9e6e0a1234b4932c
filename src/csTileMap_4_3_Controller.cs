/*
 * Runs one map's start-up and scripted scenes, choosing a path from the stored
 * CURRENT_ENDING_STATE_LEVEL value. For ENDING_TYPE_6 it hands control to the ending controller on
 * the same object. For ENDING_TYPE_3 it spawns a girl character and plays a chain of dialogue,
 * movement and sound steps. For any other value it may schedule three monster spawns and open a
 * passage. Listener drives every chain: dialogue popups, moves and the black cover each receive
 * this object and a tag, and the branch for that tag starts the next step, until the last step
 * loads another map through the play controller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
 
public class csTileMap_4_3_Controller : csEventTileMapBase
{
	/// <summary>
	/// Hidden once GetOutGirl is stored as Y, at the same time as every tile in mTileinfoList is
	/// allowed movement.
	/// </summary>
	public GameObject mLight;		// 이동 통로 제어 타일
	/// <summary>
	/// Set only on the ENDING_TYPE_3 path and replaced in ChangeGirlObjectEnding; the EVENT_4 to
	/// EVENT_8_1 branches read it, so those tags rely on that path having run first.
	/// </summary>
	public GameObject mEndingGirlObject;
	/// <summary>
	/// Tiles whose mEnableMove is switched on in CustomStart when GetOutGirl is Y; an empty list
	/// leaves nothing to open.
	/// </summary>
	public List<csTileInfo> mTileinfoList = new List<csTileInfo>();
	
	public override void CustomStart()
	{
		// The three branches are exclusive; any value other than the two named ones, including an
		// empty string, takes the ordinary path with monsters and the passage.
		string ending_check = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		
		if(ending_check == "ENDING_TYPE_6")
		{
			LO.InitData(LO.DATA_TYPE.FLOOR_5);
			
			csTileMap_4_3_EndingController _endingController = gameObject.GetComponent<csTileMap_4_3_EndingController>();
			
			// Both references are copied before CustomStart_ runs, because that method calls
			// mPlayController straight away.
			_endingController.mPlayController = this.mPlayController;
			_endingController.mCharController = this.mCharController;
			
			_endingController.CustomStart_();
		}
		else if(ending_check == "ENDING_TYPE_3")
		{
			mPlayController.DisableBlackCoverUnderUI(this);

			LO.InitData(LO.DATA_TYPE.FLOOR_5);
			
			csTileController _tileCtrl = this.gameObject.GetComponent<csTileController>();
			// The girl appears at tile (17,7) and walks left to (9,7), the same tile where
			// ChangeGirlObjectEnding later places her replacement.
			GameObject _startObject = _tileCtrl.GetGameObjectIndex(17,7);
			
			mEndingGirlObject= csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
			
			mEndingGirlObject.transform.parent = this.gameObject.transform;
			
			mEndingGirlObject.GetComponent<csMonsterNavAni>().mStartPosition = _startObject;
			mEndingGirlObject.GetComponent<csMonsterNavAni>().mTileController = this.mCharController.mTileController;
			mEndingGirlObject.transform.position = _startObject.transform.position;
			mEndingGirlObject.GetComponent<csMonsterNavAni>().SetCharAnimState("LEFT_idle");

			// EVENT_NOTHING matches no Listener branch, so her arrival starts nothing; the scene
			// goes on from the hero's EVENT_1 tag once he reaches (8,7), right beside her.
			mEndingGirlObject.GetComponent<csMonsterNavAni>().MoveAndShowDirection(new Vector2(9,7), "LEFT", this, "EVENT_NOTHING");
			
			csCharacterNav _playerNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
			_playerNav.MoveAndShowDirection(new Vector2(8,7), "RIGHT", this, "EVENT_1", false);
		}
		else
		{
			string girlEnd			= mInfoController.GetStringData("GetOutGirl");
			string createMonster	= mInfoController.GetStringData("CreateMap_4_Monster");
			
			if(createMonster == "Y")
			{
				// All three spawns share the same 1.5 second delay and run after this method has
				// returned.
				Invoke("CreateMonsterShuttle", 1.5f);
				Invoke("CreateMonsterZzang", 1.5f);
				Invoke("CreateSkull", 1.5f);
			}
			
			if(girlEnd == "Y")	
			{
				mLight.SetActive(false);
				
				for(int i=0;i<mTileinfoList.Count; i++)
				{
					mTileinfoList[i].mEnableMove = true;
				}
			}
		}
	}
	
	public override void Listener(string _tag, Dictionary<string, string> _info)
	{
		Debug.Log("String " + _tag);
		
		if(_tag == "SubboyEvent")
		{
			// The greeting plays only when the sub boy exists and Map_4_3_StartEvent is still
			// empty; storing Y afterwards keeps it from playing again on later visits.
			if(mPlayController.mSubBoyObejct != null)
			{
				// Message
				string subboyEvent = mInfoController.GetStringData("Map_4_3_StartEvent");
				
				if(subboyEvent == string.Empty)	
				{
					List<ConversationData> _list1 = new List<ConversationData>();
					
					_list1.Add(ConversationData.CreateData(LO.String("text_4_3_2"), "boy_lovely", false));
					_list1.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_blush", false));
					_list1.Add(ConversationData.CreateData(LO.String("text_4_3_3"), "boy_lovely", false));
					
					mPlayController.ShowCharacterUserMessagePopup(_list1, this, string.Empty);
					
					mInfoController.SetStringData("Map_4_3_StartEvent", "Y");
				}
			}		
		}
		else if(_tag == "SettingDoneListener")
		{
		}
		else if(_tag == "EVENT_1")
		{
			//GirlObject
			List<ConversationData> _list2 = new List<ConversationData>();
			
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_1"), "girl_basic", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_2"), "hero_dismay", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_3"), "girl_basic", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_4"), "hero_dismay", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_5"), "girl_basic", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_6"), "hero_dismay", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_7"), "girl_smile", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_8"), "hero_basic", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_9"), "girl_basic", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_10"), "hero_basic", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_11"), "girl_basic", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_12"), "hero_basic", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_13"), "hero_basic", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_14"), "girl_basic", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_15"), "hero_basic", false));
			_list2.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "girl_basic", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_16"), "hero_basic", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_17"), "hero_shy", false));
			_list2.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "girl_smile", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_18"), "hero_shy", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_19"), "hero_blush", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_20"), "girl_blush", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_21"), "hero_blush", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_22"), "girl_blush", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_23"), "hero_smile", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_24"), "girl_blush", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_25"), "girl_blush", false));
			_list2.Add(ConversationData.CreateData(LO.String("text_5_2_26"), "hero_smile", false));
			
			// When this long dialogue closes, the EVENT_4 branch runs next.
			mPlayController.ShowCharacterUserMessagePopup(_list2, this, "EVENT_4");
		}
		else if(_tag == "EVENT_2")
		{
		}
		else if(_tag == "EVENT_3")
		{
		}
		else if(_tag == "EVENT_4")
		{
			csBGMManager.GetInstance().PlayBGM("BGM_end113_copyc4t_dundundunnnextreme");
			
			AudioController.Play("sound_5_105_lukechalaudio_robot_sound");
			
			mEndingGirlObject.GetComponent<csMonsterNavAni>().SetCharAnimState("LEFT_Change");

			// A pending call is cancelled first, so a repeated EVENT_4 leaves only one
			// EndingConversationPart1 scheduled, one second from now.
			if(IsInvoking("EndingConversationPart1"))
			{
				CancelInvoke("EndingConversationPart1");
			}

			Invoke("EndingConversationPart1", 1f);
		}
		
		else if(_tag == "EVENT_5")
		{
			// 다음 부분 실행~
			ChangeGirlObjectEnding();
			
			// The hero and the new girl both speed up to 5 and head for (3,7) at once; each
			// reports back with its own tag, so the EVENT_6/7/8 chain and the EVENT_6_1/7_1/8_1
			// chain advance independently.
			csMonsterNavAni _girlNav = mEndingGirlObject.GetComponent<csMonsterNavAni>();
			_girlNav.mSpeed = 5.0f;
			_girlNav.MoveAndShowDirection(new Vector2(3,7), "LEFT", this, "EVENT_6_1");
			
			csCharacterNav _playerNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
			_playerNav.mSpeed = 5.0f;
			_playerNav.MoveAndShowDirection(new Vector2(3,7), "LEFT", this, "EVENT_6", false);
			
			AudioController.Play("sound_5_106_ca");
			
			csBGMManager.GetInstance().PlayBGM("BGM_end113_net_run");
		}
		
		else if(_tag == "EVENT_6")	// 움직임 마침, hero
		{
			// Each character runs the same legs in turn: (3,7), then (15,7), then (3,7), then
			// (15,7) with EVENT_NOTHING.
			csCharacterNav _playerNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
			_playerNav.MoveAndShowDirection(new Vector2(15,7), "RIGHT", this, "EVENT_7", false);
		}
		else if(_tag == "EVENT_6_1")	// 움직임 마침, girl
		{
			csMonsterNavAni _girlNav = mEndingGirlObject.GetComponent<csMonsterNavAni>();
			_girlNav.MoveAndShowDirection(new Vector2(15,7), "RIGHT", this, "EVENT_7_1");
		}
		else if(_tag == "EVENT_7")	// 우측 이동 움직임 마침, hero
		{
			csCharacterNav _playerNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
			_playerNav.MoveAndShowDirection(new Vector2(3,7), "LEFT", this, "EVENT_8", false);
		}
		else if(_tag == "EVENT_7_1")	// 우측 이동 움직임 마침, girl
		{
			csMonsterNavAni _girlNav = mEndingGirlObject.GetComponent<csMonsterNavAni>();
			_girlNav.MoveAndShowDirection(new Vector2(3,7), "LEFT", this, "EVENT_8_1");
		}
		else if(_tag == "EVENT_8")	// 이동 움직임 마침, hero
		{
			csCharacterNav _playerNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
			_playerNav.MoveAndShowDirection(new Vector2(15,7), "RIGHT", this, "EVENT_NOTHING", false);
			
			// The black cover starts together with the hero's last leg rather than after it, and
			// its EVENT_9 callback, not either character's arrival, is what ends the scene.
			mPlayController.EnableBlackCoverUnderUI(this, "EVENT_9");
		}
		else if(_tag == "EVENT_8_1")	// 이동 움직임 마침, girl
		{
			csMonsterNavAni _girlNav = mEndingGirlObject.GetComponent<csMonsterNavAni>();
			_girlNav.MoveAndShowDirection(new Vector2(15,7), "RIGHT", this, "EVENT_NOTHING");
		}
		else if(_tag == "EVENT_9")	// 검은색 화면이 다 된 것
		{
			// The next map is given by name, facing and tile; CurrentLoadMap is called only after
			// mCurrentPlayerInfoDic and mIsLoadMode have been set.
			Dictionary<string,string> _mapInfo = new Dictionary<string,string>();
			_mapInfo["NAME"] = "TileWork_5_1_generated";
			_mapInfo["UserCurrentMapDirection"] = "DOWN";
			_mapInfo["UserCurrentMapPosX"] = "6";
			_mapInfo["UserCurrentMapPosY"] = "8";
			
			mPlayController.mCurrentPlayerInfoDic = _mapInfo;
			mPlayController.mIsLoadMode = "currentload";
			mPlayController.CurrentLoadMap();
		}
	}
	
	/// <summary>
	/// Stops the sound started in EVENT_5 if it is still playing when this component is disabled.
	/// </summary>
	void OnDisable()
	{
		if(AudioController.IsPlaying("sound_5_106_ca"))
		{
			AudioController.Stop("sound_5_106_ca");
		}
	}
	
	/// <summary>
	/// Spawns a half-size skull inside the map container at the player's start tile with speed 0.7,
	/// and hands it the player object.
	/// </summary>
	void CreateSkull()
	{
		GameObject _player = mPlayController.mPlayerObject;
		
		GameObject _monsterInstance = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("SkullBase");
		_monsterInstance.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		
		_monsterInstance.transform.parent = mPlayController.mMapContainer.transform;
		
		csCharacterController _charController = _player.GetComponent<csCharacterController>();
		csMonsterNav _monsterNav = _monsterInstance.GetComponent<csMonsterNav>();

		_monsterNav.mTileController = this.gameObject.GetComponent<csTileController>();
		_monsterNav.mSpeed = 0.7f;
		_monsterNav.mStartPosition = mCharController.mPlayerStartTile;
		
		_monsterInstance.transform.position = _monsterNav.mStartPosition.transform.position;
		
		csSkullKillPlayer skull = _monsterInstance.GetComponent<csSkullKillPlayer>();
		skull.mPlayerObject = _player;
	}
	
	/// <summary>
	/// Plays the trap music unless the ending state starts with ENDING, then spawns the shuttle
	/// ghost at the player's start tile with speed 0.9.
	/// </summary>
	void CreateMonsterShuttle()
	{
		string stateLevel	= mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		
		string endingCheck = string.Empty;
		
		if(stateLevel != string.Empty)
		{
			// Only the first six characters are compared: ENDING_TYPE_3 gives ENDING and skips the
			// music, while an empty state leaves endingCheck empty and plays it.
			endingCheck = stateLevel.Substring(0, 6);
		}
		
		if(endingCheck != "ENDING")
		{
			csBGMManager.GetInstance().PlayBGM("BGM_Volcano_Trap");
		}
		
		// The play controller is found here by object name rather than through mPlayController.
		GameObject gController = GameObject.Find("PlayGameController");
		csPlayGameController _play = gController.GetComponent<csPlayGameController>();
		GameObject _player = _play.mPlayerObject;
		
		GameObject _monsterInstance = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("monster_shuttle_ghost_Base");
		
		_monsterInstance.transform.parent = _play.mMapContainer.transform;
		csCharacterController _charController = _player.GetComponent<csCharacterController>();
		csMonsterNav _monsterNav = _monsterInstance.GetComponent<csMonsterNav>();
		
		_monsterNav.mTileController = gameObject.GetComponent<csTileController>();
		_monsterNav.mStartPosition = mCharController.mPlayerStartTile;
		
		_monsterInstance.transform.position = _monsterNav.mStartPosition.transform.position;
		
		csMonsterDirection _monsterShuttleGhostDirection = _monsterInstance.GetComponent<csMonsterDirection>();
		_monsterShuttleGhostDirection.mPlayerObject = _player;
		
		_monsterNav.mSpeed = 0.9f;
	}
	
	/// <summary>
	/// Follows the same steps as the shuttle ghost, but uses the zzang prefab and speed 0.8 and
	/// plays no music.
	/// </summary>
	void CreateMonsterZzang()
	{
		GameObject gController = GameObject.Find("PlayGameController");
		csPlayGameController _play = gController.GetComponent<csPlayGameController>();
		GameObject _player = _play.mPlayerObject;
		
		GameObject _monsterInstance = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Monster_zzang_Base");
		_monsterInstance.transform.parent = _play.mMapContainer.transform;
		csCharacterController _charController = _player.GetComponent<csCharacterController>();
		csMonsterNav _monsterNav = _monsterInstance.GetComponent<csMonsterNav>();
		
		_monsterNav.mTileController = gameObject.GetComponent<csTileController>();
		_monsterNav.mStartPosition = mCharController.mPlayerStartTile;
		
		_monsterInstance.transform.position = _monsterNav.mStartPosition.transform.position;
		
		csMonsterDirection _monsterZzangDirection = _monsterInstance.GetComponent<csMonsterDirection>();
		_monsterZzangDirection.mPlayerObject = _player;
		
		_monsterNav.mSpeed = 0.8f;
	}
	
	/// 통신 중 객체 변환
	public void ChangeGirlObjectEnding()
	{
		// The old girl is destroyed and a different prefab is placed at tile (9,7), where the
		// earlier walk left her, so the swap happens in place.
		Destroy(mEndingGirlObject);
		mEndingGirlObject = null;
		
		csTileController _tileCtrl = this.gameObject.GetComponent<csTileController>();
		GameObject _startObject = _tileCtrl.GetGameObjectIndex(9,7);
		
		mEndingGirlObject= csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("CharacterNetkama_Base");
		
		mEndingGirlObject.transform.parent = this.gameObject.transform;
		
		mEndingGirlObject.GetComponent<csMonsterNavAni>().mStartPosition = _startObject;
		mEndingGirlObject.GetComponent<csMonsterNavAni>().mTileController = this.mCharController.mTileController;
		mEndingGirlObject.transform.position = _startObject.transform.position;
	}	
	
	/// <summary>
	/// Shown one second after EVENT_4; closing it triggers EVENT_5, which swaps the girl object and
	/// starts the run.
	/// </summary>
	public void EndingConversationPart1()
	{
		//채팅 참여
		List<ConversationData> _list5 = new List<ConversationData>();
		_list5.Add(ConversationData.CreateData(LO.String("text_5_2_27"), "net_basic", false));
		_list5.Add(ConversationData.CreateData(LO.String("text_5_2_28"), "net_basic", false));
		_list5.Add(ConversationData.CreateData(LO.String("text_5_2_29"), "hero_dismay", false));

		mPlayController.ShowCharacterUserMessagePopup(_list5, this, "EVENT_5");
	}	
}
