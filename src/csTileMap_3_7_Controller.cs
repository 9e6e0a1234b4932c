/*
 * Runs floor 3-7 in one of three ways, chosen by the saved "CURRENT_ENDING_STATE_LEVEL" value.
 * "ENDING_TYPE_4" hands the scene to the sibling csTileMap_3_7_EndingController, and
 * "ENDING_TYPE_8" hands it to csTileMap_3_7_Ending_Type_8. Any other value runs the normal floor:
 * a hamster blocks the way and both doors lock whenever cheese is held. Listener drives everything
 * with callback tags. Each popup or cover names the tag that Listener receives next, so dialogue,
 * the minigame setup (STARTMINIGAME), its end (MINIGAME_CLEAR) and the one-time reward
 * (ALL_CLEAR_DONE) happen in a fixed order. The save button is hidden for the life of the
 * component and shown again in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_3_7_Controller : csEventTileMapBase
{
    public csItemHaveEvent mDoorComponent1;
    public csItemHaveEvent mDoorComponent2;
    
	public GameObject mStaticMonster;
	public csTileInfo mMonsterTileInfo;
	
	public GameObject mMonsterFirst;
	
    public GameObject mMonster;
    
    public csItemHaveEvent mTile_10_0_Event;
	public csItemHaveEvent mTile_17_10_Event;
	/// <summary>
	/// Holds the tile coordinates of the follower hamsters. InitPosition fills it, and
	/// CreateHamzziList spawns one hamster per entry. Only the normal, non-ending path of
	/// CustomStart fills it.
	/// </summary>
	List<Vector2> mContainer = new List<Vector2>();
	private csTileMap_3_7_EndingController mListener;
	
	public override void CustomStart()
    {
        // The save button is hidden on every path, including both endings; OnDisable brings it
        // back.
        mPlayController.mInventoryPopupController.HideSaveButton();
        
    	// The two ending paths skip base.CustomStart and the floor setup entirely.
    	string _EndingMode = this.mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
    	if(_EndingMode == "ENDING_TYPE_4")
    	{
            // Switches LO to the FLOOR_5 data type before the ending starts, because the ending's
            // dialogue reads text_5_* keys.
            LO.InitData(LO.DATA_TYPE.FLOOR_5);
            
            // The two controller fields must be copied before CustomStart_ runs, because
            // CustomStart_ uses mPlayController and the "EndingAniStart" step reads
            // mCharController.
            mListener = this.gameObject.GetComponent<csTileMap_3_7_EndingController>();
            mListener.mCharController = this.mCharController;
            mListener.mPlayController = this.mPlayController;
            mListener.CustomStart_();
			mListener.Listener("EndingAniStart");
    	}
    	else if(_EndingMode == "ENDING_TYPE_8")
    	{
		    // Hides the blocking hamster so it is not part of the type 8 ending.
		    mStaticMonster.SetActive(false);
		    csTileMap_3_7_Ending_Type_8 _TileMap_3_7_Ending_Type_8 = this.gameObject.GetComponent<csTileMap_3_7_Ending_Type_8>();
		    _TileMap_3_7_Ending_Type_8.mPlayController = mPlayController;
		    _TileMap_3_7_Ending_Type_8.mCharController = mCharController;
		    _TileMap_3_7_Ending_Type_8.CustomStart_();
		}
    	else
    	{
			csBGMManager.GetInstance().PlayBGM("BGM_floor3_hamzzi");
			
	        base.CustomStart();
			  
			InitPosition();
			CheckHamzziMode();
		}
    }

	public void OnDisable()
	{
        mPlayController.mInventoryPopupController.ShowSaveButton();
    }
	
    public override void Listener(string _tag  , Dictionary<string, string> _info)
    {
        base.Listener(_tag, _info);
		
        if("SettingDoneListener" == _tag)
        {
			string _EndingMode = this.mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
			// In either ending, the settings callback is ignored, so no cheese dialogue or chase
			// runs.
			if(_EndingMode != "ENDING_TYPE_4" &&
			   _EndingMode != "ENDING_TYPE_8")
			{
				// ItemCount returns text: only "0" counts as having no cheese, and any other
				// string starts the cheese dialogue.
				string _Item = this.mInfoController.ItemCount("item_3_10_cheese");
			    if(_Item != "0")
			    {
			        List<ConversationData> mSaveList = new List<ConversationData>();
			        mSaveList.Add(ConversationData.CreateData(LO.String("text_3_7_11"), "hamzzi_basic", false));
			        mSaveList.Add(ConversationData.CreateData(LO.String("text_3_7_12"), "hamzzi_basic", false));
			        // Once this conversation closes, Listener receives "EVENT_1", the first link
			        // of the EVENT_1 to EVENT_8 chain.
			        mPlayController.ShowCharacterUserMessagePopup(mSaveList, this , "EVENT_1");
			    }
			    else if(_Item == "0")
    			{
					CheckMonsterFollowMode();
				}
			}
        }
        else if("EVENT_1" == _tag)
        {
            // Each popup names the following tag, so the dialogue moves forward one line per
            // callback. EVENT_8 hands off "EVENT_NOTHING", which no branch here handles, so the
            // chain stops there.
            mPlayController.ShowCharacterMessagePopup(LO.String("text_3_7_13"), "hero_dismay", this, "EVENT_2");
        }
        else if("EVENT_2" == _tag)
        {
		    mPlayController.ShowCharacterMessagePopup(LO.String("text_3_7_14"), "hamzzi_basic", this, "EVENT_3");
		}
        else if("EVENT_3" == _tag)
        {
			mPlayController.ShowCharacterMessagePopup(LO.String("text_3_7_15"), "hero_dismay", this, "EVENT_4");
        }
        else if("EVENT_4" == _tag)
        {
		    mPlayController.ShowCharacterMessagePopup(LO.String("text_3_7_16"), "hamzzi_basic", this, "EVENT_5");
        }
        else if("EVENT_5" == _tag)
        {
		    mPlayController.ShowCharacterMessagePopup(LO.String("text_3_7_17"), "hero_smile", this, "EVENT_6");
        }
        else if("EVENT_6" == _tag)
        {
		    mPlayController.ShowCharacterMessagePopup(LO.String("text_3_7_18"), "hamzzi_basic", this, "EVENT_7");
        }
        else if("EVENT_7" == _tag)
        {
		    mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_question"), "hero_basic", this, "EVENT_8");
		}
        else if("EVENT_8" == _tag)
        {
			mPlayController.ShowCharacterMessagePopup(LO.String("text_3_7_19"), "hamzzi_basic", this, "EVENT_NOTHING");
        }
        else if("STARTMINIGAME" == _tag)
        {
			// Arrives when the cover raised by StartMiniGame is in place. The hamster mode is
			// applied again, then the lead hamster and its followers are spawned.
			CheckHamzziMode();
			CreateHamzziList();
        }
        else if("EVENT_10" == _tag)
        {
            mPlayController.ShowCharacterMessagePopup(LO.String("text_3_7_21"), "hero_smile", this, "EVENT_11");
        }
        else if("EVENT_11" == _tag)
        {
		    mPlayController.ShowCharacterMessagePopup(LO.String("text_3_7_22"), "hamzzi_basic", this, "EVENT_12");
        }
        else if("EVENT_12" == _tag)
        {
		    mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_ellipsis"), "hero_basic", this, "EVENT_13");
        }
        else if("EVENT_13" == _tag)
        {
		    mPlayController.ShowCharacterMessagePopup(LO.String("text_3_7_23"), "hamzzi_basic", this, "EVENT_14");
		}
        else if("EVENT_14" == _tag)
        {
			mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_ellipsis"), "hero_angry", this, "EVENT_15");
        }
        else if("EVENT_15" == _tag)
        {
		    mPlayController.ShowCharacterMessagePopup(LO.String("text_3_7_24"), "hamzzi_basic", this, "EVENT_16");
        }
        else if("EVENT_16" == _tag)
        {
		    mPlayController.ShowCharacterMessagePopup(LO.String("text_3_7_25"), "hero_smile", this, "EVENT_17");
        }
        else if("EVENT_17" == _tag)
        {
		    mPlayController.ShowCharacterMessagePopup(LO.String("text_3_7_26"), "hamzzi_basic", this, "EVENT_18");
        }
        else if("EVENT_18" == _tag)
        {
		    // The cleanup in MINIGAME_CLEAR runs once this cover reports back.
		    mPlayController.EnableBlackCoverUnderUI(this, "MINIGAME_CLEAR");
        }
        else if("MINIGAME_CLEAR" == _tag)
        {
        	// This needs mMonsterFirst, which FirstMonsterSetting sets. The reference is cleared
        	// afterwards, so this step can run only once per spawned lead.
        	csEvent_3_7_first_rat _Monster = mMonsterFirst.GetComponent<csEvent_3_7_first_rat>();
            _Monster.ClearChildMonster();
            mMonsterFirst = null;
            
        	csCharacterController _PlayerController =mPlayController.mPlayerObject.GetComponent<csCharacterController>();
        	// Hands control back to the player, whose controller FirstMonsterSetting disabled for
        	// the minigame, and ends his following of the lead hamster it set up.
        	_PlayerController.enabled = true;
        	mPlayController.mPlayerObject.GetComponent<csCharacterFollow>().mIsPlay = false;
        	
            mPlayController.DisableBlackCoverUnderUI(this, "ALL_CLEAR_DONE");

			// Reverses the LOCK that CheckHamzziMode put on both door events.
			mTile_10_0_Event.mEventState = "UNLOCK";
			mTile_17_10_Event.mEventState = "UNLOCK";
		    
            AudioController.Play("sound_0_17_door_lock_open");
        }
        else if("ALL_CLEAR_DONE" == _tag)
        {
        	Debug.Log("ALL_CLEAR_DONE");
        	// Gives the keypad back; MiniGameClear turned it off.
        	mPlayController.SettingEnableKeyPad(true);
            mPlayController.ShowMessagePopup(LO.String("text_3_7_27"), this, "EVENT_NOTHING");
            
			string _GetItem = mInfoController.GetStringData("GetItemFigures");
			// The figure is given only while "GetItemFigures" is empty. Setting it to "Y" makes
			// later clears give nothing.
			if(_GetItem == string.Empty)
            {
                mInfoController.AddItemCount("item_3_7_figures", "1");
                mInfoController.SetStringData("GetItemFigures", "Y");
            }
        }
    }
	
    /// <summary>
    /// Nine fixed tile coordinates, one per follower hamster. Clearing the list first stops a
    /// repeated call from doubling it.
    /// </summary>
    public void InitPosition()
    {
		mContainer.Clear();
    	mContainer.Add(new Vector2(2, 7));
    	mContainer.Add(new Vector2(8, 7));
    	mContainer.Add(new Vector2(11, 7));
    	mContainer.Add(new Vector2(14, 8));
    	
    	mContainer.Add(new Vector2(4, 10));
    	mContainer.Add(new Vector2(2, 11));
    	mContainer.Add(new Vector2(7, 11));
    	
    	mContainer.Add(new Vector2(5, 13));
    	mContainer.Add(new Vector2(7, 15));
	}
	
	public void StartMiniGame()
	{
		mPlayController.EnableBlackCoverUnderUI(this, "STARTMINIGAME");
	}
	
	public void CreateHamzziList()
	{
		// The lead must exist before the loop, because every follower is added to the lead's
		// container.
		FirstMonsterSetting();
		csEvent_3_7_first_rat _First_Rat = mMonsterFirst.GetComponent<csEvent_3_7_first_rat>();
		
		csTileController _TileController = this.gameObject.GetComponent<csTileController>();
		
		for(int i = 0; i < mContainer.Count; i++)
		{
			// The hamster type cycles by index: remainder 0 becomes type 4, 1 stays type 1, 2
			// stays type 2. For i = 0 to 8 this gives 4,1,2,4,1,2,4,1,2, so three of each, and
			// type 3 is used only for the lead.
			int _Mod = i % 3;
			if(_Mod == 0)
			{
				_Mod = 4;
			}
			
			Vector2 _Data = mContainer[i];
			GameObject _Hamzzi = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("baseHamzziType" + _Mod.ToString());
        	_Hamzzi.transform.parent = this.gameObject.transform;
			// GetGameObjectIndex maps an (x, y) tile to its object; the hamster is placed on that
			// tile and starts its navigation from there.
			GameObject _StartPos = _TileController.GetGameObjectIndex((int)_Data.x,(int)_Data.y);
			_Hamzzi.GetComponent<csMonsterNavAni>().mTileController = _TileController;
			_Hamzzi.GetComponent<csMonsterNavAni>().mStartPosition = _StartPos;
			_Hamzzi.transform.position = _StartPos.transform.position;
        	_First_Rat.mMonsterContainer.Add(_Hamzzi);
		}
        // Lowers the cover with the tag "RatSettingDone", which this Listener has no branch for.
        mPlayController.DisableBlackCoverUnderUI(this, "RatSettingDone");
    }

	/// <summary>
	/// Spawns the lead hamster (type 3) at mMonsterTileInfo and gives it the play and gamepad
	/// controllers, starting it at tile (5, 8). It also turns off the player's own controller and
	/// makes the player follow the lead. MINIGAME_CLEAR undoes both of these player changes.
	/// </summary>
	public void FirstMonsterSetting()
	{
		csTileController _TileController = this.gameObject.GetComponent<csTileController>();
		mMonsterFirst = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("baseHamzziType3");
        mMonsterFirst.transform.parent = this.gameObject.transform;
		mMonsterFirst.transform.position = mMonsterTileInfo.gameObject.transform.position;
		csCharacterController _CharController = mMonsterFirst.GetComponent<csCharacterController>();
		_CharController.mPlayController = this.mPlayController;
		_CharController.mGamePadController = this.mPlayController.mGamePadController;
		_CharController.InitCharacterData(_TileController, new Vector2(5, 8), true);
		_CharController.mCurrentPlayerTile = _TileController.GetGameObjectIndex(5, 8);
		_CharController.PlayerSpeedRefresh(); //speed 새로고침
		csCharacterFollow _Follow = mMonsterFirst.GetComponent<csCharacterFollow>();
		
		/// Player 세팅
		csCharacterController _PlayerController =mPlayController.mPlayerObject.GetComponent<csCharacterController>();
		_PlayerController.enabled = false;
		csCharacterFollow _PlayerFollow = mPlayController.mPlayerObject.GetComponent<csCharacterFollow>();
		_PlayerFollow.mFirst = true;
		_PlayerFollow.mIsPlay = true;
		_PlayerFollow.mCharacterController = mMonsterFirst.GetComponent<csCharacterController>();
		_PlayerFollow.mTargetFollow = _Follow;
		
		
		csEvent_3_7_first_rat _First_Rat = mMonsterFirst.GetComponent<csEvent_3_7_first_rat>();
		_First_Rat.mTileMapController = this;
	}

	/// <summary>
	/// The result depends on two things. Holding cheese with the chase flag not "Y" shows the
	/// blocking hamster, marks its tile as an event that cannot be walked on, and locks both doors
	/// with a sound. Holding cheese with the chase flag "Y" changes nothing here. Holding no cheese
	/// hides the hamster and frees its tile.
	/// </summary>
	public void CheckHamzziMode()
	{
		string _Item = mInfoController.ItemCount("item_3_10_cheese");
		if(_Item != "0")
		{
			string _MonsterFollow = this.mInfoController.GetStringData("MonsterFollowMode_Floor3");

			if (_MonsterFollow != "Y")
			{
		        mStaticMonster.SetActive(true);
		        mMonsterTileInfo.mHaveEvent = true;
		        mMonsterTileInfo.mEnableMove = false;
		        mTile_10_0_Event.mEventState = "LOCK";
				mTile_17_10_Event.mEventState = "LOCK";
				AudioController.Play("sound_0_18_door_lock");
			}
		}
		else
		{
			mStaticMonster.SetActive(false);
	    	mMonsterTileInfo.mHaveEvent = false;
	    	mMonsterTileInfo.mEnableMove = true;
		}
	}
	
	/// <summary>
	/// Spawns the girl character on tile (5, 7) and makes her follow the player. Her navigation
	/// uses the character controller's tile controller, not this object's.
	/// </summary>
	public void TestPlay()
	{
		csTileController _TileController = this.gameObject.GetComponent<csTileController>();
		GameObject _StartPos = _TileController.GetGameObjectIndex(5, 7);
		
		mPlayController.mGirlObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
		GameObject _Girl = mPlayController.mGirlObject;
        csMonsterNavAni _MonsterNav = _Girl.GetComponent<csMonsterNavAni>();
        _MonsterNav.mTileController = this.mCharController.mTileController;
        _MonsterNav.mStartPosition = _StartPos;
        _MonsterNav.SetCharAnimState("DOWN_idle");
		
		csCharacterFollow _Follow = _Girl.GetComponent<csCharacterFollow>();
		
		/// Player 세팅
		_Follow.mFirst = false;
		_Follow.mIsPlay = true;
		_Follow.mTargetFollow = mPlayController.mPlayerObject.GetComponent<csCharacterFollow>();
		_Girl.transform.position = _StartPos.transform.position;
	}
	
	/// <summary>
	/// The keypad stays off from here until ALL_CLEAR_DONE turns it back on. The line shown here
	/// starts the EVENT_10 to EVENT_18 chain.
	/// </summary>
	public void MiniGameClear()
	{
		mPlayController.SettingEnableKeyPad(false);
        mPlayController.ShowCharacterMessagePopup(LO.String("text_3_7_20"), "hamzzi_basic", this, "EVENT_10");

	}
	/// 몬스터 셔틀 체크 
	public void CheckMonsterFollowMode()
	{
		string iMonsterFollow = this.mInfoController.GetStringData("MonsterFollowMode_Floor3");
    	if(iMonsterFollow == "Y")
		{
  			// Called by name after one second, so the method name must stay
  			// "CreateMonsterShuttle".
  			Invoke("CreateMonsterShuttle" , 1.0f);
    	}
	}
	
	/// 몬스터 셔틀	
	public void CreateMonsterShuttle()
	{
    	if(AudioController.IsPlaying("sound_3_138_artist_one_ghost_whispers"))
        	AudioController.Stop("sound_3_138_artist_one_ghost_whispers");
    	AudioController.Play("sound_3_138_artist_one_ghost_whispers");
		
        csBGMManager.GetInstance().PlayBGM("BGM_guest_artist_two_8bit_drum_loop");
    	
		// GameObject.Find returns null when no active object has this name, so the scene must
		// contain "PlayGameController" by the time this runs.
		GameObject _PlayController = GameObject.Find("PlayGameController");
    	csPlayGameController iPlayGameController = _PlayController.GetComponent<csPlayGameController>();
    	GameObject _Char = iPlayGameController.mPlayerObject;
    
    	mMonster = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("monster_shuttle_ghost_Base");
    	mMonster.transform.parent = iPlayGameController.mMapContainer.transform;
    
		csCharacterController _CharController = _Char.GetComponent<csCharacterController>();
		
    	csMonsterNav _MonsterNav = mMonster.GetComponent<csMonsterNav>();
    	_MonsterNav.mTileController = this.gameObject.GetComponent<csTileController>();
    	// The ghost starts on the player's start tile, not on the player's current tile.
    	GameObject _Pos = _CharController.mPlayerStartTile;
    	_MonsterNav.mStartPosition = _Pos;
    	mMonster.transform.position = _MonsterNav.mStartPosition.transform.position;

		csMonsterDirection _Direction = mMonster.GetComponent<csMonsterDirection>();
		_Direction.mPlayerObject = _Char;
		
		/// 아이템 해프닝 여부
		string iEventItemGoosle = this.mInfoController.GetStringData("Event_Item_Goosle_Used_Floor_3");
    	// A "Y" flag gives the slow speed of 0.3; any other value gives 1.2.
    	if(iEventItemGoosle == "Y")
		{
        	_MonsterNav.mSpeed = 0.3f;
    	}
		else
		{
        	_MonsterNav.mSpeed = 1.2f;
    	}		
	}

}
