/*
 * Drives map 4_6 from a persisted string store. On start it plays the floor music and may schedule
 * three monster spawns. If the stored "Map_4_6_SetGame" flag is "Y", it rebuilds the solved state
 * of the puzzle. Listener builds the same solved state when the "SetGameClear" tag arrives and
 * then stores the flag, so CustomStart and Listener must stay in step. OnDisable writes "0" over
 * any value other than "Y". Each spawn helper creates a prefab under the map container and points
 * its navigation at this object's csTileController and the player start tile.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 4_6 タイルマップのイベントを制御するクラス
/// 類似マップにイベント制御クラスが必要な場合はこれをベースに作成してください
/// </summary>
public class csTileMap_4_6_Controller : csEventTileMapBase 
{
	[Space(20)]
	//非表示で配置しているオブジェクト
	public GameObject mShowObject;
	//消えるオブジェクト
	public List<GameObject> mHideObject = new List<GameObject>();
	//消えるオブジェクト
	public List<csTileInfo> mHideTileInfo = new List<csTileInfo>();
	//イベント情報
	public csItemHaveEvent mTile_3_10_Event;
		
	//　カスタムスタート用
	public override void CustomStart ()
	{
		csBGMManager.GetInstance().PlayBGM("BGM_floor4");
		
		string tResult = mInfoController.GetStringData("Map_4_6_SetGame");
		string tCreate = mInfoController.GetStringData("CreateMap_4_Monster");
				
		// Only the exact value "Y" schedules the spawns, and all three run 1.5 seconds after start
		// with the same delay.
		if (tCreate == "Y") {
			Invoke("CreateMonsterShuttle", 1.5f);
			Invoke("CreateMonsterZzang", 1.5f);
			Invoke("CreateSkull", 1.5f);
		}
		
		// Rebuilds the solved state on re-entry so that a cleared puzzle stays cleared.
		if (tResult == "Y") {
			mShowObject.SetActive(true);
			mTile_3_10_Event.mEventState = "UNLOCK";
			
			for (int i = 0; i < mHideTileInfo.Count; i++) {
				// Clears the tile's mHaveMoveItem, disables the csMoveableObject component and
				// then hides the object, so both the tile and the object are taken out of play.
				mHideTileInfo[i].mHaveMoveItem = null;
				mHideObject[i].GetComponent<csMoveableObject>().enabled = false;
				mHideObject[i].SetActive(false);
			}
		}
	}
	
	//--------------------------------
	//이벤트 리스너 함수
	//--------------------------------
	public override void Listener(string _tag, Dictionary<string, string> _info)
	{		
		if (_tag == "SetGameClear") {
			for (int i = 0; i < mHideTileInfo.Count; i++) {
				mHideTileInfo[i].mHaveMoveItem = null;
				mHideObject[i].GetComponent<csMoveableObject>().enabled = false;
				mHideObject[i].SetActive(false);
			}
			
			// Storing "Y" is what lets CustomStart rebuild this state later, and it stops
			// OnDisable from overwriting the flag with "0".
			mInfoController.SetStringData("Map_4_6_SetGame", "Y");
			
			mShowObject.SetActive(true);
			mTile_3_10_Event.mEventState = "UNLOCK";	
		}
	}
	
	void OnDisable()
	{
		string tResult = mInfoController.GetStringData("Map_4_6_SetGame");
		
		// Any value other than "Y", including an empty one, is replaced with "0"; a solved flag is
		// left as it is.
		if (tResult != "Y") {
			mInfoController.SetStringData("Map_4_6_SetGame", "0");
		}
	}
	
	private void CreateSkull()
	{
		GameObject tPlayerObject = mPlayController.mPlayerObject;
		
		GameObject tNewSkull = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("SkullBase");
		// Halves the scale on x and y and leaves z at 1.
		tNewSkull.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		tNewSkull.transform.parent = mPlayController.mMapContainer.transform;
		
		csCharacterController tPlayerController = tPlayerObject.GetComponent<csCharacterController>();
		csMonsterNav tMonsterNav = tNewSkull.GetComponent<csMonsterNav>();
		tMonsterNav.mTileController = gameObject.GetComponent<csTileController>();
		// At speed 0.7 the skull is the slowest of the three monsters; zzang uses 0.8 and shuttle
		// uses 0.9.
		tMonsterNav.mSpeed = 0.7f;
		tMonsterNav.mStartPosition =  mCharController.mPlayerStartTile;
		tNewSkull.transform.position = tMonsterNav.mStartPosition.transform.position;
		
		csSkullKillPlayer tSkull = tNewSkull.GetComponent<csSkullKillPlayer>();
        tSkull.mPlayerObject = tPlayerObject;
	}
	
	private void CreateMonsterShuttle()
	{
		string tCurrentEnding = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		string tPrefix = string.Empty;
		// Example: "ENDING_TYPE_11" gives the prefix "ENDING", so the trap music is skipped. An
		// empty state leaves the prefix empty, so the trap music plays and replaces the floor
		// track started in CustomStart.
		if (tCurrentEnding != string.Empty) {
			tPrefix = tCurrentEnding.Substring(0, 6);
		}
		if (tPrefix != "ENDING") {
			csBGMManager.GetInstance().PlayBGM("BGM_Volcano_Trap");
		}
							
		// Unlike CreateSkull, which uses mPlayController, this helper finds the controller by the
		// object name "PlayGameController".
		GameObject tPlayGameObject = GameObject.Find("PlayGameController");
		csPlayGameController tPlayGameController = tPlayGameObject.GetComponent<csPlayGameController>();
		GameObject tPlayerObject = tPlayGameController.mPlayerObject;
		
		GameObject tNewShuttle = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("monster_shuttle_ghost_Base");
		tNewShuttle.transform.parent = tPlayGameController.mMapContainer.transform;
		
		csCharacterController tPlayerController = tPlayerObject.GetComponent<csCharacterController>();
		csMonsterNav tMonsterNav = tNewShuttle.GetComponent<csMonsterNav>();
		tMonsterNav.mTileController = gameObject.GetComponent<csTileController>();
		tMonsterNav.mStartPosition =  mCharController.mPlayerStartTile;
		tNewShuttle.transform.position = tMonsterNav.mStartPosition.transform.position;
		
		csMonsterDirection tMonsterDirection = tNewShuttle.GetComponent<csMonsterDirection>();
		tMonsterDirection.mPlayerObject = tPlayerObject;
		tMonsterNav.mSpeed = 0.9f;
	}
	
	private void CreateMonsterZzang()
	{
		GameObject tPlayGameObject = GameObject.Find("PlayGameController");
		csPlayGameController tPlayGameController = tPlayGameObject.GetComponent<csPlayGameController>();
		GameObject tPlayerObject = tPlayGameController.mPlayerObject;
		
		GameObject tZzang = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Monster_zzang_Base");
		tZzang.transform.parent = tPlayGameController.mMapContainer.transform;
		
		csCharacterController tPlayerController = tPlayerObject.GetComponent<csCharacterController>();
		csMonsterNav tMonsterNav = tZzang.GetComponent<csMonsterNav>();
		tMonsterNav.mTileController = gameObject.GetComponent<csTileController>();
		tMonsterNav.mStartPosition =  mCharController.mPlayerStartTile;
		tZzang.transform.position = tMonsterNav.mStartPosition.transform.position;
		
		csMonsterDirection tMonsterDirection = tZzang.GetComponent<csMonsterDirection>();
		tMonsterDirection.mPlayerObject = tPlayerObject;
		tMonsterNav.mSpeed = 0.8f;
	}
}
