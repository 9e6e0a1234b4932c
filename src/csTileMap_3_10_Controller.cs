/*
 * Runs one tile map's scripted events from string flags kept in mInfoController. CustomStart picks
 * one of three setups from the stored ending state. Two of them hand off to an ending component on
 * the same object. The third sets tile blocking, the wifi zone and the chair dolls from saved
 * flags. Listener receives popup and event callbacks by tag, and each popup is given the next tag,
 * so the wifi conversation and the companion boy joining run as chains of tags through that one
 * method. CreateMonsterShuttle builds a chasing monster at the player's start tile, with its speed
 * chosen by a flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class csTileMap_3_10_Controller : csEventTileMapBase
{
    public GameObject   mLittleBoy;
    public GameObject   mCounterObjectOFF;
    public GameObject   mCounterObjectON;

    /// <summary>
    /// Must hold at least eight entries, because index i-1 is paired with the save key
    /// item_3_10_toy_i for i from 1 to 8.
    /// </summary>
    public List<GameObject> mChairDoll = new List<GameObject>();

    public csTileInfo   mTile_6_10_info;
    public csTileInfo   mTile_8_9_info;

    public GameObject   mBoyStartPos;

    public GameObject   mWifiZoneObject;

    public GameObject   mMonster;

    public override void CustomStart()
    {
        //게임 초기화를 할경우 EndingType11을 재생하기 위해
        string kEndingState = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");       
        // Both ending branches hide all eight chair dolls, reload FLOOR_5 data, and pass the
        // character and play controllers to an ending component before calling its CustomStart_.
        // That component must therefore be on this GameObject.
        if( kEndingState == "ENDING_TYPE_7")
        {
            mPlayController.DisableBlackCoverUnderUI(this, string.Empty);
            
            for (int i = 1; i < 9; i++)
            {
                mChairDoll[i - 1].SetActive(false);
            }

            LO.InitData(LO.DATA_TYPE.FLOOR_5);

            csTileMap_3_10_EndingController kController = gameObject.GetComponent<csTileMap_3_10_EndingController>();
            kController.mCharController = mCharController;
            kController.mPlayController = mPlayController;

            kController.CustomStart_();
        }
        else if (kEndingState == "ENDING_TYPE_11")
        {
            for (int i = 1; i < 9; i++)
            {
                mChairDoll[i - 1].SetActive(false);
            }

            LO.InitData(LO.DATA_TYPE.FLOOR_5);

            csTileMap_3_10_EndingType_11 kController = gameObject.GetComponent<csTileMap_3_10_EndingType_11>();
            kController.mCharController = mCharController;
            kController.mPlayController = mPlayController;

            kController.CustomStart_();

            // Only this ending branch opens tile 6_10: it hides the counter object and makes the
            // tile walkable with no event, the reverse of the default branch.
            mCounterObjectOFF.SetActive(false);

            mTile_6_10_info.mEnableMove = true;
            mTile_6_10_info.mHaveEvent  = false;
        }
        else
        {
            csBGMManager.GetInstance().PlayBGM("BGM_4floor_special_room");

            // The default state blocks tile 6_10 and gives it an event, and it also blocks tile
            // 8_9.
            mTile_6_10_info.mEnableMove = false;
            mTile_6_10_info.mHaveEvent  = true;
            mTile_8_9_info.mEnableMove  = false;
                        
            RefreshWIFI();

            RefreshChairDoll();
        }
    }

    public override void Listener(string _tag, Dictionary<string, string> _info)
    {
        // Base handling runs first for every tag. The tags below then continue popup chains, and
        // each popup names the tag this method receives next.
        base.Listener(_tag, _info);

        if( _tag == "WIFIZONE" )
        {
            string kValue = mInfoController.GetStringData("Event_3_10_Doit_Wifi");

            // Only prompts while the wifi flag is unset; once EVENT_3 has set it to Y, this tag
            // does nothing here.
            if( kValue == string.Empty )
            {
                mPlayController.ShowMessagePopup(LO.String("text_3_10_15"), this, "EVENT_1");
            }
        }
        else if( _tag == "EVENT_1" )
        {
            List<string> kList = new List<string>();
            kList.Add(LO.SysString("sys_event_using"));
            kList.Add(LO.SysString("sys_event_nothing"));           

            mPlayController.ShowActionPopup(kList, this, "EVENT_2");
        }
        else if( _tag == "EVENT_2" )
        {
            string kData = _info["RESULT"];

            // RESULT holds the chosen index as a string. "0" is the first entry, sys_event_using,
            // and any other choice ends the chain.
            if( kData == "0" )
            {
                StartWIFI_Action();
            }
        }
        else if( _tag == "EVENT_3" )
        {
            mPlayController.ShowMessagePopup(LO.String("text_3_10_26"), this, "EVENT_4");

            // Setting the flag before RefreshWIFI makes the wifi zone object active straight away.
            mInfoController.SetStringData("Event_3_10_Doit_Wifi", "Y");
            RefreshWIFI();
        }
        else if( _tag == "EVENT_4" )
        {
         
        }
        else if (_tag == "SettingDoneListener")
        {
            CheckMonsterFollowMode();
        }
        else if( _tag == "SubManEvent" )
        {
            string kValue = mInfoController.GetStringData("Map_4_4_StartAni");

            // The boy is spawned only once Map_4_4_StartAni is Y, and only if SubboyJoin is not
            // yet Y. SettingSubBoy sets SubboyJoin, so this runs at most until he joins.
            if( kValue == "Y" )
            {
                //서브보이 있나?
                string kSubboyJoin = mInfoController.GetStringData("SubboyJoin");

                if (kSubboyJoin != "Y")
                {                    
                    mPlayController.HideKeyPad();

                    GameObject kObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Subboy_Base");
                    kObj.transform.position     = mBoyStartPos.transform.position;

                    csMonsterNavAni nav         = kObj.GetComponent<csMonsterNavAni>();
                    nav.mStartPosition          = mBoyStartPos;
                    nav.mTileController         = mCharController.mTileController;
                    nav.SetCharAnimState("RIGHT_idle");

                    // Stored on the play controller so that SettingSubBoy can reach the same
                    // object after the conversation ends.
                    mPlayController.mSubBoyObejct = kObj;

                    // When the walk to (10, 11) finishes, the nav calls back with SubboyTalk,
                    // which plays the conversation and then leads to SettingSubBoy.
                    nav.MoveAndShowDirection(new Vector2(10, 11), "RIGHT", this, "SubboyTalk");                    
                }
            }
        }
        else if (_tag == "SubboyTalk")
        {
            List<ConversationData> kList = new List<ConversationData>();
            kList.Add(ConversationData.CreateData(LO.String("text_3_10_67"), "boy_lovely", false));
            kList.Add(ConversationData.CreateData(LO.String("text_3_10_68"), "hero_smile", false));
            kList.Add(ConversationData.CreateData(LO.String("text_3_10_69"), "boy_cry", false));
            kList.Add(ConversationData.CreateData(LO.String("text_3_10_70"), "hero_smile", false));
            kList.Add(ConversationData.CreateData(LO.String("text_3_10_71"), "boy_cry", false));
            kList.Add(ConversationData.CreateData(LO.String("text_3_10_72"), "hero_basic", false));
            kList.Add(ConversationData.CreateData(LO.String("text_3_10_73"), "boy_cry", false));
            kList.Add(ConversationData.CreateData(LO.String("text_3_10_74"), "girl_angry", false));
            kList.Add(ConversationData.CreateData(LO.String("text_3_10_75"), "hero_dismay", false));
            kList.Add(ConversationData.CreateData(LO.String("text_3_10_76"), "boy_cry", false));
            kList.Add(ConversationData.CreateData(LO.String("text_3_10_77"), "hero_smile", false));
            kList.Add(ConversationData.CreateData(LO.String("text_3_10_78"), "girl_cry", false));
            kList.Add(ConversationData.CreateData(LO.String("text_3_10_79"), "boy_cry", false));

            mPlayController.ShowCharacterUserMessagePopup(kList, this, "SettingSubBoy", 0);
        }
        else if( _tag == "SettingSubBoy" )
        {
            csCharacterFollow kComponent = mPlayController.mSubBoyObejct.GetComponent<csCharacterFollow>();
            // The boy follows the girl object's follow component, not the player directly.
            kComponent.mTargetFollow     = mPlayController.mGirlObject.GetComponent<csCharacterFollow>();
            kComponent.mFirst            = false;
            kComponent.mIsPlay           = true;

            // Both flags are saved, so the join check above fails on later SubManEvent calls.
            mInfoController.SetStringData("FollowSubboy", "Y");
            mInfoController.SetStringData("SubboyJoin", "Y");
            AudioController.Play("sound_0_31_brightwell_retro_bonus_pickup_sfx");
        }
    }

    public void ShowLittleBoy()
    {
        // Swaps the OFF counter for the ON counter while showing the boy.
        mCounterObjectOFF.SetActive(false);
        mLittleBoy.SetActive(true);
        mCounterObjectON.SetActive(true);
    }

    public bool IsLittleBoyVisible()
    {
        // activeSelf reports only the boy's own flag and ignores whether his parents are active.
        return mLittleBoy.activeSelf;
    }

    public void StartWIFI_Action()
    {
        string kHeroName = mInfoController.GetStringData("Hero_Name");

        List<ConversationData> kList = new List<ConversationData>();
        // The first line's text is the hero name read from save data, not a localized string.
        kList.Add(ConversationData.CreateData(kHeroName, "girl_kakao", false));
        kList.Add(ConversationData.CreateData(LO.String("text_3_10_16"), "hero_kakao", false));
        kList.Add(ConversationData.CreateData(LO.String("text_3_10_17"), "girl_kakao", false));        
        kList.Add(ConversationData.CreateData(LO.String("text_3_10_18"), "hero_kakao", false));        
        kList.Add(ConversationData.CreateData(LO.String("text_3_10_19"), "girl_kakao", false));        
        kList.Add(ConversationData.CreateData(LO.String("text_3_10_20"), "hero_kakao", false));
        kList.Add(ConversationData.CreateData(LO.String("text_3_10_21"), "girl_kakao", false));        
        kList.Add(ConversationData.CreateData(LO.String("text_3_10_22"), "hero_kakao", false));        
        kList.Add(ConversationData.CreateData(LO.String("text_3_10_23"), "girl_kakao", false));
        kList.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_kakao", false));
        kList.Add(ConversationData.CreateData(LO.String("text_3_10_25"), "girl_kakao", false));

        // When this conversation closes, EVENT_3 marks the wifi event done and refreshes the zone.
        mPlayController.ShowCharacterUserMessagePopup(kList, this, "EVENT_3", 2);
    }

    public void RefreshWIFI()
    {
        string kData = mInfoController.GetStringData("Event_3_10_Doit_Wifi");
        
        // An empty value means the event is not done yet. Any non-empty value shows the zone.
        if( kData == string.Empty )
        {
            mWifiZoneObject.SetActive(false);
        }
        else
        {
            mWifiZoneObject.SetActive(true);
        }
    }

    void RefreshChairDoll()
    {
        for (int i = 1; i < 9; i++)
        {
            // For example, i = 3 reads item_3_10_toy_3 and hides mChairDoll[2] when the value is
            // Y. Dolls with other values keep their current active state.
            string kValue = mInfoController.GetStringData("item_3_10_toy_" + i.ToString());

            if (kValue == "Y")
            {
                mChairDoll[i-1].SetActive(false);
            }
        }
    }

    //monster-----------------------------------------
    public void CheckMonsterFollowMode()
    {
        string kValue = mInfoController.GetStringData("MonsterFollowMode_Floor3");

        if (kValue == "Y")
        {
        }
    }

    public void CreateMonsterShuttle()
    {
        // Any playing copy of the whisper is stopped first, and then the whisper is started again.
        if (AudioController.IsPlaying("sound_3_138_orvelle_ghost_whispers"))
        {
            AudioController.Stop("sound_3_138_orvelle_ghost_whispers");
        }

        AudioController.Play("sound_3_138_orvelle_ghost_whispers");
        csBGMManager.GetInstance().PlayBGM("BGM_guest_pellmora_8bit_drum_loop");

        // The player and the map container come from the scene object named PlayGameController,
        // not from mPlayController.
        GameObject kObject = GameObject.Find("PlayGameController");
        csPlayGameController kController = kObject.GetComponent<csPlayGameController>();
        GameObject kPlayer = kController.mPlayerObject;

        mMonster = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("monster_shuttle_ghost_Base");
        // The monster is parented to the map container so it sits among the map's objects.
        mMonster.transform.parent = kController.mMapContainer.transform;

        csCharacterController kChar = kPlayer.GetComponent<csCharacterController>();

        //캐릭터 패스파인팅 강제값으로 설정
        csMonsterNav nav = mMonster.GetComponent<csMonsterNav>();
        // Pathfinding uses this map's tile controller, and the monster starts on the player's
        // start tile.
        nav.mTileController = gameObject.GetComponent<csTileController>();

        GameObject kTile = kChar.mPlayerStartTile;
        nav.mStartPosition = kTile;

        mMonster.transform.position = nav.mStartPosition.transform.position;

        csMonsterDirection kDirection = mMonster.GetComponent<csMonsterDirection>();
        // The direction component is given the player as its target.
        kDirection.mPlayerObject = kPlayer;

        string kValue = mInfoController.GetStringData("Event_Item_Goosle_Used_Floor_3");
        // When the Floor 3 item flag is Y, the monster moves at 0.3, a quarter of the normal 1.2.
        if (kValue == "Y")
        {
            nav.mSpeed = 0.3f;
        }
        else 
        {
            nav.mSpeed = 1.2f;
        }
    }
}
