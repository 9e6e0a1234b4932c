/*
 * Drives one tile map with two modes, chosen in CustomStart from the saved
 * "CURRENT_ENDING_STATE_LEVEL" value. In normal play it restores door and lock events from saved
 * flags, spawns three chasing monsters once "GetOutGirl" is set, and keeps activating random shock
 * objects. In the "ENDING_TYPE_4" mode it spawns the girl and runs a scripted cutscene that ends
 * by loading another map. Both modes advance through Listener: each popup, cover or move is given
 * this object and a tag, and Listener is called back with that tag to start the next step,
 * sometimes after an Invoke delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_4_2_Controller : csEventTileMapBase
{
	public csItemHaveEvent mTile_6_0_Event; //이벤트가 일어나는 OBJECT다. 편의상 이곳에 배열하지만 실제로는 다른 맵에 Object 형태로 배열되어 있음.
	public csItemHaveEvent mTile_16_12_Event; //이벤트가 일어나는 OBJECT다. 편의상 이곳에 배열하지만 실제로는 다른 맵에 Object 형태로 배열되어 있음.
	/// <summary>
	/// RandShock indexes this list with 0 to 3, so it needs at least four entries.
	/// </summary>
	public List<GameObject> mShockObject = new List<GameObject>();
	/// <summary>
	/// Spawn tiles indexed by monster: 0 is the shuttle ghost, 1 the skull and 2 zzang. The create
	/// methods can overwrite these entries, so a replaced tile stays in use for later spawns.
	/// </summary>
	public List<GameObject> mStartPos = new List<GameObject>();
	/// <summary>
	/// Alternate spawn tiles with the same indexing as mStartPos, copied in when
	/// "TileMap_4_8_Enter" is "Y".
	/// </summary>
	public List<GameObject> mStartPos_2 = new List<GameObject>();
	public GameObject mGirlStartPos;
	/// <summary>
	/// Hidden during play and shown only between EndingAni_3 and FightEnd.
	/// </summary>
	public GameObject mFightObject;
	public GameObject mtestpos;
	/// <summary>
	/// Created only in the ending branch of CustomStart, so the ending tags that use it rely on
	/// that branch having run.
	/// </summary>
	GameObject mGirlObject = null;
	csMonsterNavAni mGirlNAav = null;
	
	/// <summary>
	/// Set by the create methods; each call replaces the reference with a new instance.
	/// </summary>
	GameObject mBreadManMon = null;
	GameObject mSkullMon = null; 
	GameObject mZzangMon = null;

    public override void CustomStart ()
    {
		
		mPlayController.DisableBlackCoverUnderUI (this, string.Empty);

		// Saved flags are compared with "Y"; any other value, including empty, counts as not set.
		string lOpenDoor = mInfoController.GetStringData ("Map_4_2_OpenDoor");
		string lGetOutGirl = mInfoController.GetStringData ("GetOutGirl");
		string lOpenLock = mInfoController.GetStringData ("Map_4_7_UpDoorLock");
		string lEndingType4 = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		if (lEndingType4 == "ENDING_TYPE_4") {
			mPlayController.DisableBlackCoverUnderUI (this, string.Empty);
			LO.InitData (LO.DATA_TYPE.FLOOR_5);

			for (int i = 0; i < mShockObject.Count; i++) {
				mShockObject [i].SetActive (false);
			}

			mGirlObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
			mGirlObject.transform.position = mGirlStartPos.transform.position;
			mGirlObject.transform.parent = this.gameObject.transform;
			mGirlNAav = mGirlObject.GetComponent<csMonsterNavAni>();
			mGirlNAav.mTileController = this.gameObject.GetComponent<csTileController>();
			mGirlNAav.mStartPosition = mGirlStartPos;
			mGirlNAav.SetCharAnimState("LEFT_idle");

			// Starts the ending chain: EndingAni_1, MoveAni, EndingAni_2_1, EndingAni_2, Emotion,
			// Talk, EndingAni_3, then FightEnd, EndingAni_4, Black and NextMapMove.
			Listener ("EndingAni_1");

		} else {
			//Map 4 BGM 출력
			csBGMManager.GetInstance ().PlayBGM ("BGM_floor4");

			//4_7 ▶ 문열때 둘다 Event를 UNLOCK 줬었다.
			//로딩이 마무리 된 후 정보에 따라 각각의 Object들을 처리해 준다.
			if (lOpenLock == "Y")
			{
				mTile_16_12_Event.mEventState = "UNLOCK";
			}
			if (lOpenDoor == "Y")
			{
				mTile_6_0_Event.mEventState = "UNLOCK";
			}
			if(lGetOutGirl == "Y"){
				string lInfo = mInfoController.GetStringData("CreateMap_4_Monster");
				// An empty "CreateMap_4_Monster" means MonsterMove has not run yet. That flag is
				// written only in MonsterMove, so the introduction dialogue plays again on later
				// entries until it does.
				if(lInfo == string.Empty)
				{
					CreateMonsterShuttle(false);
					mPlayController.ShowCharacterMessagePopup(LO.String("text_4_2_1"), "shuttle_ghost", this, "ShowMonster_1");
				}
				else{
					string lEnterInfo = mInfoController.GetStringData("TileMap_4_8_Enter");
					if(lEnterInfo == "Y")
					{
						// Passing true makes each monster spawn at its alternate tile, because
						// "TileMap_4_8_Enter" is "Y" here.
						CreateMonsterShuttle(true);
						CreateMonsterZzang(true);
						CreateSkull(true);
						// Skips the introduction popups and goes straight to the delayed
						// MonsterMove.
						Listener ("ShowMonster_3");
					}else
					{
						// Start false: each monster is placed at its mStartPos tile.
						CreateMonsterShuttle(false);
						CreateMonsterZzang(false);
						CreateSkull(false);
						// MonsterMove sets their speeds 2 seconds later; the monsters exist by then,
						// so it never hits null monster fields.
						this.Invoke("MonsterMove", 2.0f);
					}

				}
			}
			// Runs in every normal-play case, whether or not monsters were spawned.
			RandShock ();
		}
    }
    
	public override void Listener (string _tag = "",Dictionary<string, string> _info = null)
	{
		if (_tag == "END") {
			// Re-arms the shock loop: a new random shock object is activated 0.2 seconds after the
			// "END" callback.
			this.Invoke ("RandShock", 0.2f);
		} else if (_tag == "ShowMonster_1") {
			CreateMonsterZzang (false);
			mPlayController.ShowCharacterMessagePopup (LO.String ("text_4_2_3"), "zzang_basic", this, "ShowMonster_2");
		} else if (_tag == "ShowMonster_2") {
			CreateSkull(false);
			mPlayController.ShowCharacterMessagePopup(LO.String("text_4_2_2"), "skull_love", this, "ShowMonster_3");
		} else if (_tag == "ShowMonster_3") {
			this.Invoke("MonsterMove", 2.0f);
		}else if(_tag == "CenterRoomMove"){	//여자가 1번으로 갇히는 처리. 검정화면
			mPlayController.EnableBlackCoverUnderUI (this, "RoomMove");
		}else if(_tag == "RoomMove"){
			// Two locations are built. The next map is entered at (7, 14) facing UP, and this
			// map's return point (4, 4) facing DOWN is stored as the current player info before
			// TempMoveMap is called.
			Dictionary<string,string> lNextLoadInfo = new Dictionary<string, string>();
			Dictionary<string,string> lCurrentLoadInfo = new Dictionary<string, string>();

			lNextLoadInfo["NAME"] = "TileWork_1_7_generated";
			lNextLoadInfo["UserCurrentMapDirection"] = "UP";
			lNextLoadInfo["UserCurrentMapPosX"] = "7";
			lNextLoadInfo["UserCurrentMapPosY"] = "14";

			lCurrentLoadInfo["NAME"] = "TileWork_4_2_generated";
			lCurrentLoadInfo["UserCurrentMapDirection"] = "DOWN";
			lCurrentLoadInfo["UserCurrentMapPosX"] = "4";
			lCurrentLoadInfo["UserCurrentMapPosY"] = "4";

			mPlayController.mCurrentPlayerInfoDic = lCurrentLoadInfo;
			mPlayController.TempMoveMap (lNextLoadInfo, false);
			mInfoController.SetStringData("Enter_1_7_Floor", "4");
			mInfoController.SetStringData("Current_1_7_Floor", "4"); //1.7층 Enter_Level부터 E/D를 체크 후 분기 해 주므로 미리 값 지정.

		}else if(_tag == "EndingAni_1"){
			csCharacterNav lCharacterNav = mCharController.gameObject.GetComponent<csCharacterNav> ();
			lCharacterNav.mPlayerController = this.mCharController;
			// Walks the player to tile (6, 5) facing UP. The girl's move starts in MoveAni 0.3
			// seconds later, so both walk at nearly the same time.
			lCharacterNav.MoveAndShowDirection(new Vector2 (6, 5), "UP", this,string.Empty,false );
			this.Invoke ("MoveAni", 0.3f);	
		}
		else if(_tag == "EndingAni_2_1"){
			mPlayController.ShowCharacterMessagePopup(LO.String("text_5_3_1"), "girl_angry", this, "EndingAni_2");

		}
		else if(_tag == "EndingAni_2"){
			// Spawns all three monsters with Start false, so they appear at their mStartPos tiles
			// with speed 0 and do not chase.
			CreateMonsterShuttle(false);
			CreateMonsterZzang(false);
			CreateSkull(false);
			this.Invoke ("Emotion", 0.5f);
		}else if(_tag == "EndingAni_3")
		{
			// The characters are hidden while mFightObject plays, and FightEnd reactivates them.
			mGirlObject.SetActive(false);
			mBreadManMon.SetActive(false);
			mZzangMon.SetActive(false);
			mSkullMon.SetActive(false);
			mFightObject.SetActive(true);
			// false gives the short shake as the fight starts; true would shake for longer.
			mPlayController.ShakeScreen (false);

			// Quaternion is a struct, so the copy must be assigned back to the transform. The
			// rotations set here remain in place when FightEnd reactivates the monsters.
			Quaternion lRot = mBreadManMon.transform.rotation;
			lRot.eulerAngles = new Vector3(0.0f,0.0f,180.0f);
			mBreadManMon.transform.rotation = lRot;

			lRot = mZzangMon.transform.rotation;
			lRot.eulerAngles = new Vector3(0.0f,0.0f,180.0f);
			mZzangMon.transform.rotation = lRot;

			lRot = mSkullMon.transform.rotation;
			lRot.eulerAngles = new Vector3(0.0f,0.0f,90.0f);
			mSkullMon.transform.rotation = lRot;
		}
		else if(_tag == "FightEnd")
		{
			mGirlObject.SetActive(true);
			mBreadManMon.SetActive(true);
			mZzangMon.SetActive(true);
			mSkullMon.SetActive(true);
			mFightObject.SetActive(false);

			List<ConversationData> lConvList = new List<ConversationData>();
			lConvList.Add(ConversationData.CreateData(LO.String("text_5_3_3"), "girl_smile"));
			lConvList.Add(ConversationData.CreateData(LO.String("text_5_3_6"), "skull_love"));
			lConvList.Add(ConversationData.CreateData(LO.String("text_5_3_7"), "zzang_basic"));
			lConvList.Add(ConversationData.CreateData(LO.String("text_5_3_8"), "shuttle_ghost"));
			// Plays the four lines in list order, then calls back with "EndingAni_4".
			mPlayController.ShowCharacterUserMessagePopup(lConvList, this, "EndingAni_4");
		}
		else if(_tag == "EndingAni_4")
		{
			mPlayController.EnableBlackCoverUnderUI (this, "Black");
			
		}

		else if(_tag == "Black")
		{
			// A zero delay still defers NextMapMove to a later frame instead of running it inside
			// this callback.
			this.Invoke ("NextMapMove", 0.0f);
		}

	}

	/// <summary>
	/// Releases the monsters, which spawn with speed 0, and records that they have been created.
	/// The saved flag makes later entries skip the introduction dialogue.
	/// </summary>
	void MonsterMove()
	{
		mBreadManMon.GetComponent<csMonsterNav> ().mSpeed = 0.9f;
		mSkullMon.GetComponent<csMonsterNav>().mSpeed = 0.7f;
		mZzangMon.GetComponent<csMonsterNav>().mSpeed = 0.8f;
		mInfoController.SetStringData("CreateMap_4_Monster", "Y");
	}
	
	void NextMapMove()
	{
		// Input is turned off before loading the next map at tile (7, 10) facing RIGHT.
		mPlayController.SettingEnableKeyPad(false);

		Dictionary<string,string> lCurrentLoadInfo = new Dictionary<string, string>();
		lCurrentLoadInfo["NAME"] = "TileWork_1_5_generated";
		lCurrentLoadInfo["UserCurrentMapDirection"] = "RIGHT";
		lCurrentLoadInfo["UserCurrentMapPosX"] = "7";
		lCurrentLoadInfo["UserCurrentMapPosY"] = "10";
		
		mPlayController.mCurrentPlayerInfoDic = lCurrentLoadInfo;
		// mCurrentPlayerInfoDic and mIsLoadMode are set first because CurrentLoadMap is called
		// with no arguments.
		mPlayController.mIsLoadMode = "currentload";
		mPlayController.CurrentLoadMap();
	}

	void Emotion()
	{		
		// The same exclamation popup is shown on five characters. The skull's last argument is 1.0
		// while the others use 0.3.
		mPlayController.ShowEmotionPopup (csCharacterEmotionController.EmotionType.EmotionExclamation, 0.5f, mPlayController.mPlayerObject, 0.3f);
		mPlayController.ShowEmotionPopup (csCharacterEmotionController.EmotionType.EmotionExclamation, 0.5f, mGirlObject, 0.3f);
		mPlayController.ShowEmotionPopup (csCharacterEmotionController.EmotionType.EmotionExclamation, 0.5f, mSkullMon, 1.0f);
		mPlayController.ShowEmotionPopup (csCharacterEmotionController.EmotionType.EmotionExclamation, 0.5f, mBreadManMon, 0.3f);
		mPlayController.ShowEmotionPopup (csCharacterEmotionController.EmotionType.EmotionExclamation, 0.5f, mZzangMon, 0.3f);

		// Starts the dialogue 0.5 seconds later, after the exclamation popups have appeared.
		this.Invoke ("Talk", 0.5f);
	}

	void Talk()
	{
		List<ConversationData> lConvList = new List<ConversationData>();
		lConvList.Add(ConversationData.CreateData(LO.String("text_5_3_4"), "skull_love"));
		lConvList.Add(ConversationData.CreateData(LO.String("text_5_3_5"), "zzang_basic"));
		lConvList.Add(ConversationData.CreateData(LO.String("text_5_3_2"), "girl_angry"));
		mPlayController.ShowCharacterUserMessagePopup(lConvList, this, "EndingAni_3");
	}
	void MoveAni()
	{
		// Walks the girl to tile (5, 5), next to the player's target (6, 5). Arrival calls back
		// with "EndingAni_2_1".
		mGirlNAav.MoveAndShowDirection(new Vector2 (5, 5), "UP",this,"EndingAni_2_1");
	}
	
	void RandShock()
	{
		// The int overload of Random.Range excludes the upper bound, so this picks 0, 1, 2 or 3.
		// Shock objects that are already active are not turned off here.
		int lRandShock = Random.Range (0, 4);
		mShockObject [lRandShock].SetActive (true);
		AudioController.Play ("sound_0_28_janedoe_weld_metal_shock_electric");
	}
	
	void CreateSkull( bool Start = false)
	{
		GameObject lPlayerObject = mPlayController.mPlayerObject;
		mSkullMon = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ("SkullBase");
		// Halves the skull's width and height and keeps z at 1.
		mSkullMon.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);
		mSkullMon.transform.parent = mPlayController.mMapContainer.transform;
		csCharacterController lPlayerController = lPlayerObject.GetComponent ("csCharacterController") as csCharacterController;
		csMonsterNav navNav = mSkullMon.GetComponent<csMonsterNav> ();
		navNav.mTileController = this.gameObject.GetComponent ("csTileController") as csTileController;
		// Speed 0 keeps the skull still until MonsterMove sets its speed.
		navNav.mSpeed = 0.0f;
		
		if (Start) {
			string lInfo = mInfoController.GetStringData ("TileMap_4_8_Enter");


			// With "TileMap_4_8_Enter" set to "Y", the skull uses its alternate tile. Otherwise it
			// uses the player's start tile. Both cases overwrite mStartPos[1] for later calls.
			if (lInfo == "Y") { 
				mStartPos[1] = mStartPos_2[1];
			} else {
				
				mStartPos[1] = mCharController.mPlayerStartTile;
			}

		} 

		navNav.mStartPosition = mStartPos [1];
		mSkullMon.transform.position = mStartPos [1].transform.position;
		mSkullMon.transform.position = navNav.mStartPosition.transform.position;

		string lEndingType4 = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		csSkullKillPlayer lSkullKillPlayer = mSkullMon.GetComponent<csSkullKillPlayer>();
		lSkullKillPlayer.mPlayerObject = lPlayerObject;

		// In the ending cutscene the skull's csSkullKillPlayer is given the player but has
		// mIsPlaying set to false.
		if(lEndingType4 ==  "ENDING_TYPE_4"){
			lSkullKillPlayer.mIsPlaying = false;
		}
	}
	
	void CreateMonsterShuttle( bool Start = false)
	{
		string lEndingType4 = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		string lEndingType = string.Empty;
		if(lEndingType4 != string.Empty){
			// Keeps the first six characters, so for example "ENDING_TYPE_4" becomes "ENDING". Any
			// ending state therefore skips the trap BGM, and an empty state plays it.
			lEndingType = lEndingType4.Substring(0,6);
		}
		if(lEndingType != "ENDING"){
			csBGMManager.GetInstance ().PlayBGM ("BGM_Volcano_Trap");
		}
		// Takes the player and map container from the object named "PlayGameController", while
		// CreateSkull reads them from mPlayController.
		GameObject _playGameObject = GameObject.Find ("PlayGameController");
		csPlayGameController _controller = _playGameObject.GetComponent ("csPlayGameController") as csPlayGameController;
		GameObject lPlayerObject = _controller.mPlayerObject;
		mBreadManMon = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ("monster_shuttle_ghost_Base");
		mBreadManMon.transform.parent = _controller.mMapContainer.transform;
		csCharacterController lPlayerController = lPlayerObject.GetComponent ("csCharacterController") as csCharacterController;
		csMonsterNav navNav = mBreadManMon.GetComponent<csMonsterNav> ();
		navNav.mTileController = this.gameObject.GetComponent ("csTileController") as csTileController;
		
		if (Start) {
			string lInfo = mInfoController.GetStringData ("TileMap_4_8_Enter");
			if (lInfo == "Y") { 
				mStartPos[0] = mStartPos_2[0];
			} else {
				
				// Without the 4_8 entry flag, the ghost starts on the player's start tile, and
				// mStartPos[0] is overwritten.
				mStartPos[0] = mCharController.mPlayerStartTile;
			}

		} 

		navNav.mStartPosition = mStartPos [0];
		mBreadManMon.transform.position = mStartPos [0].transform.position;
		
		// Faces the ghost DOWN, and csMonsterDirection gets the player object as its target.
		navNav.mCurrentDirection = "DOWN";
		mBreadManMon.transform.position = navNav.mStartPosition.transform.position;
		
		csMonsterDirection lMonDirection = mBreadManMon.GetComponent ("csMonsterDirection") as csMonsterDirection;
		
		lMonDirection.mPlayerObject = lPlayerObject;
		// Speed 0 keeps the ghost still until MonsterMove gives it 0.9.
		navNav.mSpeed = 0.0f;
	
	}
	
	void CreateMonsterZzang( bool Start = false)
	{
		GameObject _playGameObject = GameObject.Find ("PlayGameController");
		csPlayGameController _controller = _playGameObject.GetComponent ("csPlayGameController") as csPlayGameController;
		GameObject lPlayerObject = _controller.mPlayerObject;
		mZzangMon = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ("Monster_zzang_Base");
		mZzangMon.transform.parent = _controller.mMapContainer.transform;
		csCharacterController lPlayerController = lPlayerObject.GetComponent ("csCharacterController") as csCharacterController;
		csMonsterNav navNav = mZzangMon.GetComponent<csMonsterNav> ();
		navNav.mTileController = this.gameObject.GetComponent ("csTileController") as csTileController;
		if (Start) {
			string lInfo = mInfoController.GetStringData ("TileMap_4_8_Enter");

			if (lInfo == "Y") { 
				// The same start-tile choice as in the other create methods, applied to index 2.
				mStartPos[2] = mStartPos_2[2];
			} else {
				
				mStartPos[2] = mCharController.mPlayerStartTile;
			}

		}

		navNav.mStartPosition = mStartPos [2];
		mZzangMon.transform.position = mStartPos [2].transform.position;
		
		navNav.mCurrentDirection = "DOWN";
		mZzangMon.transform.position = navNav.mStartPosition.transform.position;
		
		csMonsterDirection lMonDirection = mZzangMon.GetComponent ("csMonsterDirection") as csMonsterDirection;
		
		lMonDirection.mPlayerObject = lPlayerObject;
		// Spawns stationary, and MonsterMove later sets its speed to 0.8.
		navNav.mSpeed = 0.0f;
	}
}
