/*
 * Runs map 3_1's scripted events: it starts the floor music, removes the companion on the first
 * arrival, and re-spawns the chasing monster when floor-3 follow mode is on. Progress is kept as
 * string flags in mInfoController, where an empty value means the event has not happened yet and
 * "Y" means it has. Base setup raises "SettingDoneListener", which triggers the one-time cleanup
 * and then the monster check. "CenterRoomMove" raises a black cover whose callback tag "RoomMove"
 * moves the player to map 1_7. CreateMonsterShuttle is reached only through a delayed Invoke.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class csTileMap_3_1_Controller : csEventTileMapBase
{
    public GameObject mMonster;
    public csEvent_3_1_LockDoor mTile_3_2_Event;

    /// <summary>
    /// The floor music is requested before the base setup runs; the black cover is then lifted with
    /// an empty callback tag.
    /// </summary>
    public override void CustomStart()
    {
        csBGMManager.GetInstance().PlayBGM("BGM_3floor");
        
        base.CustomStart();
        mPlayController.DisableBlackCoverUnderUI(this, string.Empty);
    }

    public override void Listener(string _tag, Dictionary<string, string> _info)
    {
        // The base handler sees every tag first, so its behaviour runs before any branch below.
        base.Listener(_tag, _info);

        if (_tag == "SettingDoneListener")
        {
            string FirstMessagePopup = mInfoController.GetStringData("Event_3_1_First_MessagePopup");
            // An empty flag means the first visit; setting it to "Y" limits this block to once per
            // saved state.
            if (FirstMessagePopup == string.Empty)
            {
                UnityEngine.GameObject.Destroy(mPlayController.mGirlObject);
                // The field is cleared after Destroy so later checks on mGirlObject see null
                // instead of a destroyed object.
                mPlayController.mGirlObject = null;

                mInfoController.SetStringData("FollowGirl", string.Empty);
                mInfoController.SetStringData("Event_3_1_First_MessagePopup", "Y");
                AudioController.Play("sound_0_32_suntemple_retro_falling_down_sfx");
            }

            // This runs on every setup completion, not only on the first visit.
            CheckMonsterFollowMode();
        }
        else if (_tag == "StartAni_1")
        {
            string StartAni = mInfoController.GetStringData("Map_3_1_StartAni");
            if (StartAni == string.Empty)
            {
                // The popup is given this controller and "EVENT_1" as its follow-up tag; the flag
                // below keeps the popup from repeating.
                mPlayController.ShowCharacterMessagePopup(LO.String("text_3_1_1"), "hero_basic", this, "EVENT_1", 0);
                mInfoController.SetStringData("Map_3_1_StartAni", "Y");
            }
        }
        else if (_tag == "CenterRoomMove")
        {
            // "RoomMove" is the tag handled by the next branch, so the map switch happens behind
            // the cover.
            mPlayController.EnableBlackCoverUnderUI(this, "RoomMove");
        }
        else if (_tag == "RoomMove")
        {
            // RoomMoveDic is the destination: map 1_7 at (7,14) facing UP. CurrentMapDic is stored
            // as the player's current info: map 3_1 at (2,4) facing DOWN. All values are strings.
            Dictionary<string, string> RoomMoveDic = new Dictionary<string, string>();
            Dictionary<string, string> CurrentMapDic = new Dictionary<string, string>();

            RoomMoveDic["NAME"] = "TileWork_1_7_generated";
            RoomMoveDic["UserCurrentMapDirection"] = "UP";
            RoomMoveDic["UserCurrentMapPosX"] = "7";
            RoomMoveDic["UserCurrentMapPosY"] = "14";

            CurrentMapDic["NAME"] = "TileWork_3_1_generated";
            CurrentMapDic["UserCurrentMapDirection"] = "DOWN";
            CurrentMapDic["UserCurrentMapPosX"] = "2";
            CurrentMapDic["UserCurrentMapPosY"] = "4";

            // The current info is assigned before TempMoveMap is called.
            mPlayController.mCurrentPlayerInfoDic = CurrentMapDic;
            mPlayController.TempMoveMap(RoomMoveDic, false);

            mInfoController.SetStringData("Enter_1_7_Floor", "3");
            mInfoController.SetStringData("Current_1_7_Floor", "3");
        }
    }

    /// <summary>
    /// Only "Y" schedules a spawn; an empty or any other value does nothing. Invoke looks the
    /// method up by its string name, so renaming CreateMonsterShuttle stops the spawn without any
    /// compile error.
    /// </summary>
    public void CheckMonsterFollowMode()
    {
        string sData = mInfoController.GetStringData("MonsterFollowMode_Floor3");
        if (sData == "Y")
        {
            Invoke("CreateMonsterShuttle", 2.5f);
        }
    }

    public void CreateMonsterShuttle()
    {
        // The whisper sound is stopped first, so it restarts from the beginning rather than
        // overlapping.
        if (AudioController.IsPlaying("sound_3_138_litruv_ghost_whispers"))
        {
            AudioController.Stop("sound_3_138_litruv_ghost_whispers");
        }

        AudioController.Play("sound_3_138_litruv_ghost_whispers");

        // Find returns null if no object has that name, and the next line would then throw.
        GameObject PlayGameController = GameObject.Find("PlayGameController");
        csPlayGameController mPlayGameController = PlayGameController.GetComponent<csPlayGameController>();
        GameObject Player = mPlayGameController.mPlayerObject;

        // Each call creates a new instance and overwrites the reference in mMonster.
        mMonster = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("monster_shuttle_ghost_Base");
        mMonster.transform.parent = mPlayGameController.mMapContainer.transform;

        csCharacterController mPlayerController = Player.GetComponent<csCharacterController>();
        csMonsterNav csMonsterNav = mMonster.GetComponent<csMonsterNav>();

        csMonsterNav.mTileController = gameObject.GetComponent<csTileController>();

        // The monster spawns on the player's start tile for this map.
        GameObject startTile = mPlayerController.mPlayerStartTile;

        csMonsterNav.mStartPosition = startTile;
        mMonster.transform.position = csMonsterNav.mStartPosition.transform.position;

        csMonsterDirection csMonsterDirection = mMonster.GetComponent<csMonsterDirection>();
        csMonsterDirection.mPlayerObject = Player;

        string Event_Item_Goosle_Used_Floor_3 = mInfoController.GetStringData("Event_Item_Goosle_Used_Floor_3");

        // The lock-door event gets the monster's navigation component so it can act on the
        // monster.
        mTile_3_2_Event.mMonster = csMonsterNav;

        // With the Goosle flag "Y", MonsterBreadStop "Y" gives speed 0 and any other value gives
        // 0.3. Without the Goosle flag the speed is 1.2 and MonsterBreadStop is ignored.
        if (Event_Item_Goosle_Used_Floor_3 == "Y")
        {
            string MonsterBreadStop = mInfoController.GetStringData("MonsterBreadStop");
            if (MonsterBreadStop == "Y")
            {
                csMonsterNav.mSpeed = 0.0f;
            }
            else
            {
                csMonsterNav.mSpeed = 0.3f;
            }
        }
        else
        {
            csMonsterNav.mSpeed = 1.2f;
        }
    }
}
