/*
 * Plays the ending scene on this map. It is started by the map controller, which first copies its
 * references in. CustomStart_ loads floor-5 text, removes the black cover, spawns the girl and the
 * boy at their start points in attack pose, and in ending 4 also places a row of frozen monsters.
 * It then calls Listener, whose tags run in order: EndingAni_1, EndingAni_2, then Black, which
 * sets a saved position and loads the 3_7 map.
 */
using UnityEngine;
using System.Collections.Generic;



public class csTileMap_3_8_EndingController : csEventTileMapBase
{
	public GameObject mMonsterType_1;
	public GameObject mMonsterType_2;
	public GameObject mGirlStart;
	public GameObject mBoyStart;
	
	public List<GameObject> mMonsterStartPos = new List<GameObject>();
	public List<string> mMonsterName = new List<string>();
	
	
	
	public void CustomStart_()
	{	
		LO.InitData (LO.DATA_TYPE.FLOOR_5);

		mPlayController.DisableBlackCoverUnderUI (this, string.Empty);
		
		// 캐릭터 생성.
		GameObject _girlChar = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
		_girlChar.transform.parent = this.transform;
		_girlChar.transform.position = mGirlStart.transform.position;
		csMonsterNavAni _girlCharMonsterNavAni = _girlChar.GetComponent<csMonsterNavAni>();
		// Each spawned character gets this map's csTileController and its start object and is set
		// to the Attack state, as is the player's csCharacterNav below.
		_girlCharMonsterNavAni.mTileController = this.gameObject.GetComponent<csTileController>();
		_girlCharMonsterNavAni.mStartPosition = mGirlStart;
		_girlCharMonsterNavAni.SetCharAnimState("Attack");
		
		GameObject _boyChar = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Subboy_Base");
		_boyChar.transform.parent = this.transform;
		_boyChar.transform.position = mBoyStart.transform.position;
		csMonsterNavAni _boyCharMonsterNavAni = _boyChar.GetComponent<csMonsterNavAni>();
		_boyCharMonsterNavAni.mTileController = this.gameObject.GetComponent<csTileController>();
		_boyCharMonsterNavAni.mStartPosition = mBoyStart;
		_boyCharMonsterNavAni.SetCharAnimState("Attack");
		
		
		mCharController.gameObject.GetComponent<csCharacterNav> ().SetCharAnimState ("Attack");

		// 바로 보여주기.
		string _endingState = mInfoController.GetStringData ("CURRENT_ENDING_STATE_LEVEL");
		if(_endingState == "ENDING_TYPE_4")
		{
			// mMonsterStartPos needs at least as many entries as mMonsterName, since the same
			// index picks both the prefab and its position.
			for(int index = 0; index < mMonsterName.Count; index++)
			{
				
				GameObject _monsterPrefab = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString(mMonsterName[index]);
				_monsterPrefab.transform.parent = this.transform;
				_monsterPrefab.transform.position = mMonsterStartPos[index].transform.position;
				
				
				// Movement, animation-navigation and bomb components are turned off when present,
				// so the monsters stay where they are placed.
				csMonsterNav _monsterNav = _monsterPrefab.GetComponent<csMonsterNav>();
				if(_monsterNav != null) {_monsterNav.enabled = false;}
				
				csMonsterNavAni _monsterNavAni = _monsterPrefab.GetComponent<csMonsterNavAni>();
				if(_monsterNavAni != null) {_monsterNavAni.enabled = false;}
				
				csBombEnemy _monsterBomb = _monsterPrefab.GetComponent<csBombEnemy>();
				if(_monsterBomb != null) {_monsterBomb.enabled = false;}
				
				
				// Every monster but the first gets the DOWN_idle trigger on its first child
				// Animator, so that Animator must exist.
				if(index != 0)
				{
					Animator _monsterAni = _monsterPrefab.GetComponentInChildren<Animator>();
					_monsterAni.SetTrigger("DOWN_idle");
				}
				
				
			}
		}

		Listener ("EndingAni_1");
	}
	
	void Ending4()
	{
		Listener ("EndingAni_2");
	}
	
	public override void Listener (string _tag, Dictionary<string, string> _info = null)
	{
		if(_tag == "EndingAni_1")
		{
			string _endingState = mInfoController.GetStringData ("CURRENT_ENDING_STATE_LEVEL");
			// Ending 4 skips the dialogue and reaches EndingAni_2 after 2.5 seconds through
			// Ending4; other states show three conversation lines, and the end of that popup
			// returns EndingAni_2.
			if(_endingState == "ENDING_TYPE_4")
			{
				Invoke("Ending4", 2.5f);
			}
			else
			{
				List<ConversationData> _container = new List<ConversationData>();
				_container.Add (ConversationData.CreateData(LO.String ("text_5_9_1"), "girl_smile", false));
				_container.Add (ConversationData.CreateData(LO.String ("text_5_9_2"), "boy_lovely", false));
				_container.Add (ConversationData.CreateData(LO.String ("text_5_4_3"), "hero_smile", false));
				mPlayController.ShowCharacterUserMessagePopup(_container, this, "EndingAni_2", 0);
			}
		}		
		else if(_tag == "EndingAni_2")
		{
			// The first monster form is hidden and mMonsterType_2 is shown, which the map
			// controller filled with its third form; the cover then reports back with "Black".
			mMonsterType_1.SetActive (false);
			mMonsterType_2.SetActive (true);
			
			
			mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}
		else if(_tag == "Black")
		{
			// 현재 보킥의 공격에서 탈출했을 때 엔딩 
			string _endingState = mInfoController.GetStringData ("CURRENT_ENDING_STATE_LEVEL");
			if(_endingState == "ENDING_TYPE_4")
			{
				// The two endings differ only here: ending 4 disables the keypad and faces UP,
				// ending 8 faces DOWN, and both use position 1, 10 on TileWork_3_7_generated.
				mPlayController.SettingEnableKeyPad (false);
				
				Dictionary<string, string> _mapInfo = new Dictionary<string, string>();
				_mapInfo["NAME"] = "TileWork_3_7_generated";
				_mapInfo["UserCurrentMapDirection"] = "UP";
				_mapInfo["UserCurrentMapPosX"] = "1";
				_mapInfo["UserCurrentMapPosY"] = "10";
				// The position dictionary and the load mode are set before CurrentLoadMap is
				// called.
				mPlayController.mCurrentPlayerInfoDic = _mapInfo;
				
				mPlayController.mIsLoadMode = "currentload";
				mPlayController.CurrentLoadMap ();
			}
			else if(_endingState == "ENDING_TYPE_8")
			{
				// 엔딩 
				// 엔딩 마지막맵.
				Dictionary<string, string> _mapInfo = new Dictionary<string, string>();
				_mapInfo["NAME"] = "TileWork_3_7_generated";
				_mapInfo["UserCurrentMapDirection"] = "DOWN";
				_mapInfo["UserCurrentMapPosX"] = "1";
				_mapInfo["UserCurrentMapPosY"] = "10";
				mPlayController.mCurrentPlayerInfoDic = _mapInfo;
				
				mPlayController.mIsLoadMode = "currentload";
				mPlayController.CurrentLoadMap ();		
				
			}
		}
	}




}
