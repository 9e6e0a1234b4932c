/*
 * Runs map 3_3's first meeting with the chasing monster. Unless the barcode item is enabled, the
 * first setup sets MonsterFollowMode_Floor3 to "Y" after spawning the monster at mStartTile with
 * navigation off. A chain of popups then runs, each popup's follow-up tag leading to the next, and
 * the final tag turns navigation on. On later visits the flag is already "Y", so a spawn at the
 * player's start tile is scheduled one second later. Map 3_1 reads the same flag and uses it to
 * re-spawn the monster there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csTileMap_3_3_Controller : csEventTileMapBase
{
    public GameObject mMonster;
    /// <summary>
    /// This field is never assigned in this class, yet CreateMonsterBegin reads its transform, so
    /// it must be set before that call.
    /// </summary>
    public GameObject mStartTile;

    public override void CustomStart()
    {
        csBGMManager.GetInstance().PlayBGM("BGM_3floor");
        
        base.CustomStart();
    }

    public override void Listener(string _tag, Dictionary<string, string> _info)
    {
        base.Listener(_tag, _info);

        if (_tag == "SettingDoneListener")
        {
            CheckMonsterFollowMode();
        }
        else if (_tag == "EVENT_1")
        {
            // The dialogue runs EVENT_1 (raised by CreateMonsterBegin), then EVENT_2, EVENT_3 and
            // EVENT_4, alternating between the ghost and the hero portraits.
            mPlayController.ShowCharacterMessagePopup(LO.String("text_3_3_7"), "shuttle_ghost", this, "EVENT_2", 0);
        }
        else if (_tag == "EVENT_2")
        {
            mPlayController.ShowCharacterMessagePopup(LO.String("text_3_3_8"), "hero_dismay", this, "EVENT_3", 0);
        }
        else if (_tag == "EVENT_3")
        {
            mPlayController.ShowCharacterMessagePopup(LO.String("text_3_3_9"), "shuttle_ghost", this, "EVENT_4", 0);
        }
        else if (_tag == "EVENT_4")
        {
            // This relies on mMonster still holding the instance made by CreateMonsterBegin, whose
            // navigation was left disabled.
            csMonsterNav mMonsterNav = mMonster.GetComponent<csMonsterNav>();
            mMonsterNav.enabled = true;
        }
    }

    public void CheckMonsterFollowMode()
    {
        // If the barcode item is enabled, no monster appears and the flag is left untouched.
        bool barcodeEnabled = mInfoController.ItemEnableGetState("item_3_6_room_barcode");
        if (barcodeEnabled == false)
        {
            string sData = mInfoController.GetStringData("MonsterFollowMode_Floor3");
            if (sData == string.Empty)
            {
                // The flag is written after the spawn, so this branch runs only once per saved
                // state.
                CreateMonsterBegin();
                mInfoController.SetStringData("MonsterFollowMode_Floor3", "Y");
            }
            else if (sData == "Y")
            {
                // Invoke finds CreateMonsterShuttle by its string name.
                Invoke("CreateMonsterShuttle", 1f);
            }
        }
    }

    /// <summary>
    /// This spawn path also switches the music to a drum loop, which replaces the floor music set
    /// in CustomStart.
    /// </summary>
    public void CreateMonsterBegin()
    {
        if (AudioController.IsPlaying("sound_3_138_litruv_ghost_whispers"))
        {
            AudioController.Stop("sound_3_138_litruv_ghost_whispers");
        }

        AudioController.Play("sound_3_138_litruv_ghost_whispers");

        csBGMManager.GetInstance().PlayBGM("BGM_guest_keffystay_8bit_drum_loop");

        GameObject PlayGameController = GameObject.Find("PlayGameController");
        csPlayGameController mPlayGameController = PlayGameController.GetComponent<csPlayGameController>();
        GameObject Player = mPlayGameController.mPlayerObject;

        mMonster = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("monster_shuttle_ghost_Base");
        mMonster.transform.parent = mPlayGameController.mMapContainer.transform;

        csCharacterController mPlayerController = Player.GetComponent<csCharacterController>();
        csMonsterNav csMonsterNav = mMonster.GetComponent<csMonsterNav>();

        csMonsterNav.mTileController = gameObject.GetComponent<csTileController>();

        // The first spawn uses the fixed mStartTile, not the player's start tile.
        GameObject startTile = mStartTile;

        csMonsterNav.mStartPosition = startTile;
        mMonster.transform.position = csMonsterNav.mStartPosition.transform.position;

        csMonsterDirection csMonsterDirection = mMonster.GetComponent<csMonsterDirection>();
        csMonsterDirection.mPlayerObject = Player;
        // The monster is shown idle and facing right while the dialogue plays.
        csMonsterDirection.SetTrigger("RIGHT_idle");

        // Navigation stays off until the EVENT_4 branch turns it on.
        csMonsterNav.enabled = false;

        // This popup starts the EVENT_1 to EVENT_4 chain.
        mPlayController.ShowCharacterMessagePopup(LO.String("text_3_3_6"), "hero_dismay", this, "EVENT_1", 0);

        string Event_Item_Goosle_Used_Floor_3 = mInfoController.GetStringData("Event_Item_Goosle_Used_Floor_3");
        // Speed is 0.3 with the Goosle flag set and 1.2 otherwise; MonsterBreadStop is not checked
        // here, unlike in map 3_1.
        if (Event_Item_Goosle_Used_Floor_3 == "Y")
        {
            csMonsterNav.mSpeed = 0.3f;
        }
        else
        {
            csMonsterNav.mSpeed = 1.2f;
        }
    }

    /// <summary>
    /// This is the same spawn as CreateMonsterBegin, but without the music change, the facing
    /// trigger, the navigation disable or the dialogue, and it uses the player's start tile.
    /// </summary>
    public void CreateMonsterShuttle()
    {
        if (AudioController.IsPlaying("sound_3_138_litruv_ghost_whispers"))
        {
            AudioController.Stop("sound_3_138_litruv_ghost_whispers");
        }

        AudioController.Play("sound_3_138_litruv_ghost_whispers");

        GameObject PlayGameController = GameObject.Find("PlayGameController");
        csPlayGameController mPlayGameController = PlayGameController.GetComponent<csPlayGameController>();
        GameObject Player = mPlayGameController.mPlayerObject;

        mMonster = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("monster_shuttle_ghost_Base");
        mMonster.transform.parent = mPlayGameController.mMapContainer.transform;

        csCharacterController mPlayerController = Player.GetComponent<csCharacterController>();
        csMonsterNav csMonsterNav = mMonster.GetComponent<csMonsterNav>();

        csMonsterNav.mTileController = gameObject.GetComponent<csTileController>();

        GameObject startTile = mPlayerController.mPlayerStartTile;

        csMonsterNav.mStartPosition = startTile;
        mMonster.transform.position = csMonsterNav.mStartPosition.transform.position;

        csMonsterDirection csMonsterDirection = mMonster.GetComponent<csMonsterDirection>();
        csMonsterDirection.mPlayerObject = Player;

        string Event_Item_Goosle_Used_Floor_3 = mInfoController.GetStringData("Event_Item_Goosle_Used_Floor_3");
        if (Event_Item_Goosle_Used_Floor_3 == "Y")
        {
            csMonsterNav.mSpeed = 0.3f;
        }
        else
        {
            csMonsterNav.mSpeed = 1.2f;
        }
    }
}
