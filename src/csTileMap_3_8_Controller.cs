/*
 * Runs one floor-3 map's events. When ending state 8 or 4 is stored, CustomStart hands this map to
 * the ending controller. Otherwise it starts the floor music and restores the monster, tile and
 * Wi-Fi state from saved flags. Listener drives three dialogue chains, each popup naming the next
 * tag that comes back here: a first-visit talk, an item-use scene that flickers the monster, fades
 * to black, marks it killed and frees its tiles, and a barcode scene that turns the Wi-Fi off.
 * Saved string flags keep these results across loads.
 */
using UnityEngine;
using System.Collections.Generic;



public class csTileMap_3_8_Controller : csEventTileMapBase
{
	// References
	public GameObject mMonsterType1;
	public GameObject mMonsterType2;
	public GameObject mMonsterType3;
	public GameObject mWifiOff;
	public GameObject mMonster;

	public List<GameObject> mBokchiTileContainer = new List<GameObject> ();

	public override void CustomStart ()
	{
		base.CustomStart ();


		// 엔딩진행중이라면 보킥에게 접근하지 못하도록 한다
		string _endingState = mInfoController.GetStringData ("CURRENT_ENDING_STATE_LEVEL");
		// In these ending states the monster stays in its first form, and the ending controller on
		// the same object gets this map's references; its second monster slot receives
		// mMonsterType3.
		if(_endingState == "ENDING_TYPE_8" || _endingState == "ENDING_TYPE_4") 
		{
			mMonsterType1.SetActive (true);
			mMonsterType2.SetActive (false);
			mMonsterType3.SetActive (false);



			csTileMap_3_8_EndingController _endingController = this.gameObject.GetComponent<csTileMap_3_8_EndingController> ();
			_endingController.mPlayController = this.mPlayController;
			_endingController.mCharController = this.mCharController;
			_endingController.mInfoController = this.mInfoController;
			_endingController.mMonsterType_1 = mMonsterType1;
			_endingController.mMonsterType_2 = mMonsterType3;
			_endingController.CustomStart_ ();
		}
		else
		{
			//BGM
			csBGMManager.GetInstance().PlayBGM("BGM_3floor");
			
			RefreshState ();
		}
	}
	
	public override void Listener (string _tag, Dictionary<string, string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "SettingDoneListener") 
		{
			string _endingState = mInfoController.GetStringData ("CURRENT_ENDING_STATE_LEVEL");
			// Skipped during endings, matching the branch in CustomStart.
			if(_endingState != "ENDING_TYPE_8" && _endingState != "ENDING_TYPE_4") 
			{
				// 최초 시작 대화 처리
				string _conversationString = mInfoController.GetStringData ("Event_3_8_First_Conversation");
				// The flag is set before the popup, so the first talk shows only while the flag is
				// empty; its EVENT_1 to EVENT_3 replies then follow in turn.
				if (_conversationString == string.Empty)
				{
					mInfoController.SetStringData ("Event_3_8_First_Conversation", "Y");
					
					mPlayController.ShowCharacterMessagePopup (LO.String ("text_3_8_6"), "fish_sleep", this, "EVENT_1", 0);
				}
				
				CheckMonsterFollowMode ();
			}

		}
		else if (_tag == "EVENT_1")
		{
			mPlayController.ShowCharacterMessagePopup (LO.String ("text_3_8_7"), "hero_dismay", this, "EVENT_2", 0);
		}
		else if (_tag == "EVENT_2")
		{
			mPlayController.ShowCharacterMessagePopup (LO.String ("text_3_8_8"), "fish_sleep", this, "EVENT_3", 0);
		}
		else if (_tag == "EVENT_3")
		{
			mPlayController.ShowCharacterMessagePopup (LO.String ("text_3_8_9"), "hero_basic", this, "EVENT_NOTHING" , 0);
		}
		else if (_tag == "CUSTOMPASSWIFI")
		{
			// Only a player holding the barcode item starts the EVENT_13 to EVENT_19 chain;
			// without it this tag does nothing.
			bool _barcodeEnabled = mInfoController.ItemEnableGetState ("item_3_6_room_barcode");
			if (_barcodeEnabled) // 아이템을 가졌나?
			{
				mPlayController.ShowCharacterMessagePopup (LO.String ("text_3_8_17"), "hero_kakao", this, "EVENT_13", 2);
			}
		}
		else if(_tag == "ACTION_ITEM_USE")
		{
			mPlayController.ShowCharacterMessagePopup (LO.String ("text_3_8_12"), "hero_basic", this, "EVENT_4", 0);
		}
		else if(_tag == "EVENT_4")
		{
			mPlayController.ShowCharacterMessagePopup (LO.String ("text_3_8_13"), "fish_love", this, "EVENT_5", 0);
			// From here the monster forms flicker every 0.1 seconds until EVENT_11 cancels the
			// repeat.
			InvokeRepeating("BokchiToggleRepeater", 0.1f, 0.1f);
		}
		else if(_tag == "EVENT_5")
		{
			mPlayController.ShowCharacterMessagePopup (LO.SysString ("sys_event_exclamation"), "hero_dismay", this, "EVENT_6", 0);
		}
		else if(_tag == "EVENT_6")
		{
			mPlayController.ShowCharacterMessagePopup (LO.String ("text_3_8_14"), "fish_love", this, "EVENT_7", 0);
		}
		else if(_tag == "EVENT_7")
		{
			mPlayController.ShowCharacterMessagePopup (LO.SysString ("sys_event_ellipsis"), "hero_dismay", this, "EVENT_8", 0);
		}
		else if(_tag == "EVENT_8")
		{
			mPlayController.ShowCharacterMessagePopup (LO.String ("text_3_8_15"), "fish_love", this, "EVENT_9", 0);
		}
		else if(_tag == "EVENT_9")
		{
			mPlayController.ShowCharacterMessagePopup (LO.SysString ("sys_event_exclamation"), "hero_dismay", this, "EVENT_10", 0);
		}
		else if(_tag == "EVENT_10")
		{

			// After one second the black cover is enabled, with EVENT_11 as the tag it reports
			// back.
			Invoke("BlackCoverInvoker", 1.0f);

		}
		else if(_tag == "EVENT_11")
		{
			AudioController.Play ("sound_3_143_authorb_wrong_selection");
			AudioController.Play ("sound_5_13_fade_in_fade_out", 1.0f, 0.2f, 0.0f);

			// The flicker stops before the forms are set, so the repeater cannot switch them back.
			// The killed flag is saved, the third form is shown, the cover is removed with
			// EVENT_12 as its reply, and the tiles are made walkable.
			CancelInvoke("BokchiToggleRepeater");
			mInfoController.SetStringData ("Event_Monster_3_8_MonsterKilled", "Y");
			mMonsterType1.SetActive (false);
			mMonsterType2.SetActive (false);
			mMonsterType3.SetActive (true);
			
			mPlayController.DisableBlackCoverUnderUI(this, "EVENT_12");

			// 상태 변환.
			CheckRefreshTileState(true);

		}
		else if(_tag == "EVENT_12")
		{
			Animator _monsterAni = mMonsterType3.GetComponent<Animator>();
			_monsterAni.SetTrigger("FO");
			
		}
		else if(_tag == "EVENT_13")
		{
			mPlayController.ShowCharacterMessagePopup (LO.String ("text_3_8_18"), "girl_kakao", this, "EVENT_14", 2);
		}
		else if(_tag == "EVENT_14")
		{
			mPlayController.ShowCharacterMessagePopup (LO.String ("text_3_8_19"), "hero_kakao", this, "EVENT_15", 2);
		}
		else if(_tag == "EVENT_15")
		{
			mPlayController.ShowCharacterMessagePopup (LO.String ("text_3_8_20"), "girl_kakao", this, "EVENT_16", 2);
		}
		else if(_tag == "EVENT_16")
		{
			mPlayController.ShowCharacterMessagePopup (LO.SysString ("sys_event_question"), "hero_kakao", this, "EVENT_17", 2);
		}
		else if(_tag == "EVENT_17")
		{
			mPlayController.ShowCharacterMessagePopup (LO.String ("text_3_8_21"), "girl_kakao", this, "EVENT_18", 2);
		}
		else if(_tag == "EVENT_18")
		{
			mPlayController.ShowCharacterMessagePopup (LO.String ("text_3_8_22"), "girl_kakao", this, "EVENT_19", 2);
		}
		else if(_tag == "EVENT_19")
		{
			mWifiOff.SetActive (true);
			// Saves the Wi-Fi-off flag so RefreshState shows that state on later loads; the
			// barcode item gets one more count and is then disabled.
			mInfoController.SetStringData ("TileWifiOff", "Y");
			mPlayController.ShowMessagePopup (LO.String ("text_3_8_25"), this, "EVENT_20");
			mInfoController.AddItemCount("item_3_6_room_barcode", "1");
			mInfoController.SetItemDisable("item_3_6_room_barcode");
		}

	}

	/// <summary>
	/// An empty killed flag shows the first form and blocks the tiles; "Y" hides all three forms
	/// and frees the tiles; any other value changes neither. This method only ever switches the
	/// Wi-Fi object on, never off.
	/// </summary>
	public void RefreshState()
	{
		string _monsterState = mInfoController.GetStringData ("Event_Monster_3_8_MonsterKilled");
		if(_monsterState == string.Empty)
		{
			mMonsterType1.SetActive (true);
			mMonsterType2.SetActive (false);
			mMonsterType3.SetActive (false);
			
			CheckRefreshTileState(false);
		}
		else if(_monsterState == "Y")
		{
			mMonsterType1.SetActive (false);
			mMonsterType2.SetActive (false);
			mMonsterType3.SetActive (false);
			
			CheckRefreshTileState(true);
		}

		// 와이파이 끈 상태라면 그 상태로 출력
		string _wifiState = mInfoController.GetStringData ("TileWifiOff");
		if (_wifiState == "Y") {
			mWifiOff.SetActive (true);
		} 

	}

	public void BokchiToggleRepeater()
	{
		// The second line reads the state just flipped, so the two forms always alternate: when
		// the first form goes from on to off, the second form is set on.
		mMonsterType1.SetActive (!mMonsterType1.activeSelf);
		mMonsterType2.SetActive (!mMonsterType1.activeSelf);
	}

	public void BlackCoverInvoker()
	{
		mPlayController.EnableBlackCoverUnderUI (this, "EVENT_11");

	}

	/// <summary>
	/// Sets mEnableMove on the csTileInfo of every tile in mBokchiTileContainer, so each entry
	/// needs that component.
	/// </summary>
	public void CheckRefreshTileState(bool _enableMove)
	{
		for(int index = 0; index < mBokchiTileContainer.Count; index++)
		{
			GameObject _tileObject = mBokchiTileContainer[index];
			csTileInfo _tileInfo = _tileObject.GetComponent<csTileInfo>();
			_tileInfo.mEnableMove = _enableMove;
		}
	}


	// 몬스터 출현.
	public void CheckMonsterFollowMode()
	{
		// A monster appears, one second later, only when the floor-3 follow flag is "Y".
		string _followMode = mInfoController.GetStringData ("MonsterFollowMode_Floor3");
		if(_followMode == "Y")
		{
			// 출현 액션.
			Invoke ("CreateMonsterShuttle", 1.0f);
		}
	}	

	public void CreateMonsterShuttle()
	{
		if(AudioController.IsPlaying("sound_3_138_authora_ghost_whispers")) AudioController.Stop("sound_3_138_authora_ghost_whispers");
		AudioController.Play ("sound_3_138_authora_ghost_whispers");

		csBGMManager.GetInstance().PlayBGM("BGM_guest_authorc_8bit_drum_loop");

		GameObject _playGameController = GameObject.Find ("PlayGameController");
		csPlayGameController _gameController = _playGameController.GetComponent<csPlayGameController>();
		GameObject _playerObject = _gameController.mPlayerObject;		
		
		// 몬스터 생성.
		mMonster = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("monster_shuttle_ghost_Base");
		// The monster is parented to the map container and placed on the player's start tile, and
		// its csMonsterDirection gets the player as its target.
		mMonster.transform.parent = _gameController.mMapContainer.transform;
		
		csCharacterController _charController = _playerObject.GetComponent<csCharacterController>();
		
		
		
		csMonsterNav _monsterNav = mMonster.GetComponent<csMonsterNav>();
		_monsterNav.mTileController = this.gameObject.GetComponent<csTileController>();
		GameObject _startTile = _charController.mPlayerStartTile;
		_monsterNav.mStartPosition = _startTile;
		
		mMonster.transform.position = _monsterNav.mStartPosition.transform.position;
		
		csMonsterDirection _monsterDirection = mMonster.GetComponent<csMonsterDirection>();
		_monsterDirection.mPlayerObject = _playerObject;
		
		string _goggleUsed = mInfoController.GetStringData ("Event_Item_Goosle_Used_Floor_3");
		// A used goggle flag slows the monster from 1.2 to 0.3, a quarter of its normal speed.
		if(_goggleUsed == "Y")
		{
			_monsterNav.mSpeed = 0.3f;
		}
		else
		{
			_monsterNav.mSpeed = 1.2f;
		}
		
	}

}
