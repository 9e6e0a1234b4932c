/*
 * Drives map 4_7. On start it plays the floor music, reads several persisted flags to change tiles
 * and events, may schedule three monster spawns and switches on one random shock object. It reads
 * the "Map_4_6_SetGame" flag written by the 4_6 map to unlock tile 19_4, so the two maps share
 * that key. After start, each "END" tag that Listener receives triggers another random shock 0.2
 * seconds later. The spawn helpers follow the same pattern as map 4_6: create the prefab, parent
 * it to the map container, bind its nav to this object's csTileController and the player start
 * tile, then give it a player reference.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 4_7 타일맵의 이벤트를 처리하는 구분하여 처리하는 클래스
/// 복합적인 이벤트 처리를 하는 맵의 경우 구현해주세요
/// </summary>
public class csTileMap_4_7_Controller : csEventTileMapBase 
{
	[Space(20)]
	//사라질 눈동자 오브젝트
	public GameObject mHideObject;
	//전기 오브젝트
	public List<GameObject> mShockObject = new List<GameObject>();
	//추가되는 이벤트
	public csTileInfo mTile_4_8_info;
	//추가되는 이벤트
	public csItemHaveEvent mTile_5_0_Event;
	public csItemHaveEvent mTile_19_4_Event;
	public csItemHaveEvent mTile_19_8_Event;
		
	//　카스다ム 스타트용 베이스 클래스 쓸꺼면 꼭 들어가겠지?
	public override void CustomStart ()
	{
		csBGMManager.GetInstance().PlayBGM("BGM_floor4");
		
		string tResult = mInfoController.GetStringData("GetItem_item_4_7_toy_10");
		string tUpDoor = mInfoController.GetStringData("Map_4_7_UpDoorLock");
		
		string tCreate = mInfoController.GetStringData("CreateMap_4_Monster");
		string tSetGame = mInfoController.GetStringData("Map_4_6_SetGame");
		
		string tDoor = mInfoController.GetStringData("DesignerRoomDoor");
		// Each flag is compared to "Y" exactly; any other value leaves the event values set in the
		// inspector in place.
		if (tDoor == "Y") {
			mTile_19_8_Event.mEventType = "DOOR";
		}
		if (tSetGame == "Y") {
			mTile_19_4_Event.mEventState = "UNLOCK";
		}
		
		if (tCreate == "Y") {
			Invoke("CreateMonsterShuttle", 1.5f);
			Invoke("CreateMonsterZzang", 1.5f);
			Invoke("CreateSkull", 1.5f);
		}
		
		// Once the item has been picked up, tile 4_8 becomes walkable and loses its event; doing
		// this on load restores the state after pickup.
		if (tResult == "Y") {
			mHideObject.SetActive(false);
			mTile_4_8_info.mEnableMove = true;
			mTile_4_8_info.mHaveEvent = false;
		}
		
		if (tUpDoor == "Y") {
			mTile_5_0_Event.mEventType = "DOOR";
		}
		
		// Runs on every start, whatever the flags above say.
		RandShock();
	}

	/// <summary>
	/// Both parameters have defaults, so Listener() called with no arguments matches no tag and
	/// does nothing.
	/// </summary>
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if (_tag == "END")
        {
			Invoke("RandShock", 0.2f);
        }
    }
	
	private void RandShock()
	{
		// Integer Random.Range excludes the upper bound, so the result is 0, 1 or 2; entries past
		// index 2 are never chosen.
		int tIndex = Random.Range(0, 3);
		
		// Only activates the chosen object, and the same index can be picked again.
		mShockObject[tIndex].SetActive(true);
		
		AudioController.Play ("sound_0_28_sampleuser_weld_metal_shock_electric");
	}
	
	private void CreateSkull()
	{
		GameObject tPlayerObject = mPlayController.mPlayerObject;
		
		GameObject tNewSkull = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("SkullBase");
		tNewSkull.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		tNewSkull.transform.parent = mPlayController.mMapContainer.transform;
		
		csCharacterController tPlayerController = tPlayerObject.GetComponent<csCharacterController>();
		csMonsterNav tMonsterNav = tNewSkull.GetComponent<csMonsterNav>();
		tMonsterNav.mTileController = gameObject.GetComponent<csTileController>();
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
		if (tCurrentEnding != string.Empty) {
			// Substring(0, 6) of a state such as "ENDING_TYPE_1" gives "ENDING", which stops the
			// trap music from playing.
			tPrefix = tCurrentEnding.Substring(0, 6);
		}
		if (tPrefix != "ENDING") {
			csBGMManager.GetInstance().PlayBGM("BGM_Volcano_Trap");
		}
						
		// Finds the controller by object name rather than going through mPlayController.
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
		// Speed is set after placement; at 0.9 the shuttle is faster than zzang at 0.8 and the
		// skull at 0.7.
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
