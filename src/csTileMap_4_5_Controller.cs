using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Level controller that restores this map's saved puzzle and pickup state on start, spawns three
/// chasing monsters when the monster flag is set, and reacts to the tile-event tag by opening the
/// hidden passage.
/// </summary>
public class csTileMap_4_5_Controller : csEventTileMapBase
{
	public GameObject mHideButton;
	public GameObject mHideWindow;
	public csItemHaveEvent mTile_14_3_Event;
	public GameObject mBeraDoll;

    public override void CustomStart()
    {
		csBGMManager.GetInstance().PlayBGM("BGM_floor4");	

				
		// Both flags are read before anything else so the restore steps below can run after the
		// monster scheduling.
		string solvedData = mInfoController.GetStringData("Map_4_5_TileEvent");
		string beraData = mInfoController.GetStringData("GetItemBearDoll");


        string mapData = mInfoController.GetStringData("CreateMap_4_Monster");
        // Monsters spawn only when the stored flag is exactly "Y". Invoke looks the methods up by
        // their string names, so renaming any of the three Create methods stops the spawn without
        // a compile error. All three fire 1.5 seconds after start.
        if (mapData == "Y")
        {
            Invoke("CreateMonsterShuttle", 1.5f);
            Invoke("CreateMonsterZzang", 1.5f);
			Invoke("CreateSkull", 1.5f);
        }	
		
		// Repeats the Listener's unlock steps, without the sound, so that an already solved map
		// comes back with the hidden button and window off and tile 14_3 unlocked.
		if(solvedData == "Y")
		{
			mHideButton.SetActive(false);
			mHideWindow.SetActive(false);
			mTile_14_3_Event.mEventState = "UNLOCK";
		}		
		
		if(beraData == "Y")
		{
			mBeraDoll.SetActive(false);
		}
    }


	/// <summary>
	/// Only the tag "Map_4_5_TileEvent" has an effect. Any other tag, and the _info dictionary, are
	/// ignored.
	/// </summary>
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if(_tag == "Map_4_5_TileEvent")
		{
			AudioController.Play("sound_2_88_metal_handling_bars");
			mHideButton.SetActive(false);
			mHideWindow.SetActive(false);
			mTile_14_3_Event.mEventState = "UNLOCK";
		}
	}
	
	/// <summary>
	/// The skull is shrunk to half size, parented under the map container, and started on the
	/// player's start tile at the slowest speed of the three monsters (0.7, against 0.8 and 0.9).
	/// </summary>
	private void CreateSkull()
    {
        GameObject thePlayer = mPlayController.mPlayerObject;

        GameObject newMonster = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("SkullBase");
        newMonster.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        newMonster.transform.parent = mPlayController.mMapContainer.transform;

        csCharacterController charController = thePlayer.GetComponent<csCharacterController>();
        csMonsterNav monsterNav = newMonster.GetComponent<csMonsterNav>();
        monsterNav.mTileController = this.gameObject.GetComponent<csTileController>();
        monsterNav.mSpeed = 0.7f;

		monsterNav.mStartPosition = mCharController.mPlayerStartTile;
        // The position is copied from the start tile after mStartPosition is assigned, so this
        // line depends on that order.
        newMonster.transform.position = monsterNav.mStartPosition.transform.position;
		
		csSkullKillPlayer skullKill = newMonster.GetComponent<csSkullKillPlayer>();
		// The skull gets the player object so it can act on the player directly.
		skullKill.mPlayerObject = thePlayer;
    }	
	
	
    private void CreateMonsterShuttle()
    {
		string endingStateData= mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		string levelData = string.Empty;
		
		// An empty ending state leaves levelData empty, so the volcano trap BGM plays. A value
		// such as "ENDING_2" yields "ENDING", and the floor BGM is kept.
		if(endingStateData != string.Empty)
			levelData = endingStateData.Substring(0,6);
		if(levelData != "ENDING")
			csBGMManager.GetInstance().PlayBGM("BGM_Volcano_Trap");
			        
        // This method finds the play controller by object name instead of using mPlayController,
        // so it depends on a scene object named "PlayGameController".
        GameObject thePlayGameController = GameObject.Find("PlayGameController");
		csPlayGameController playController = thePlayGameController.GetComponent<csPlayGameController>();
		GameObject thePlayer = playController.mPlayerObject;

        GameObject newShuttle = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("monster_shuttle_ghost_Base");
        newShuttle.transform.parent = playController.mMapContainer.transform;

        csCharacterController charController = thePlayer.GetComponent<csCharacterController>();
        csMonsterNav monsterNav = newShuttle.GetComponent<csMonsterNav>();
        monsterNav.mTileController = this.gameObject.GetComponent<csTileController>();
        monsterNav.mStartPosition = mCharController.mPlayerStartTile;
        newShuttle.transform.position = monsterNav.mStartPosition.transform.position;
		
		csMonsterDirection shuttleLookAt = newShuttle.GetComponent<csMonsterDirection>();
		shuttleLookAt.mPlayerObject = thePlayer;
		
		// The speed is set last, after navigation and direction are wired, making the shuttle the
		// fastest of the three monsters.
		monsterNav.mSpeed = 0.9f;
    }
	
	
	private void CreateMonsterZzang()
    {		        
        GameObject thePlayGameController = GameObject.Find("PlayGameController");
		csPlayGameController playController = thePlayGameController.GetComponent<csPlayGameController>();
		GameObject thePlayer = playController.mPlayerObject;

        GameObject theMonster = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Monster_zzang_Base");
        theMonster.transform.parent = playController.mMapContainer.transform;

        csCharacterController charController = thePlayer.GetComponent<csCharacterController>();
        csMonsterNav monsterNav = theMonster.GetComponent<csMonsterNav>();
        monsterNav.mTileController = this.gameObject.GetComponent<csTileController>();
        monsterNav.mStartPosition = mCharController.mPlayerStartTile;
        theMonster.transform.position = monsterNav.mStartPosition.transform.position;
		
		csMonsterDirection theMonsterLookAt = theMonster.GetComponent<csMonsterDirection>();
		theMonsterLookAt.mPlayerObject = thePlayer;
		
		monsterNav.mSpeed = 0.8f;
    }
	
}
