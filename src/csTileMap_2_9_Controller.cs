/*
 * Runs the scripted events of one mineral-room map. On start it hides the save button, flags the
 * character as inside a mineral room, plays music and rebuilds tile and object state from
 * persisted string flags; OnDisable undoes the save-button and room changes. Listener dispatches
 * string tags, and each popup is given this controller plus a follow-up tag, so one step chains
 * into the next. The flag "Map2_9_TileEvent" grows from empty to "Y", "YY" and "YYY" as three
 * choice rounds are passed. Any losing choice ends in "TileAni_Result_Die", which kills the
 * character.
 */
using System.Collections.Generic;
using UnityEngine;

public class csTileMap_2_9_Controller : csEventTileMapBase
{
    public GameObject mEvent_5_2;
    public GameObject mKeyObject;
    public GameObject mEvent_8_11;
    public csEvent_2_9_Mineral mTile_5_9;
    public csItemHaveEvent mTile_13_12_Event; 
    /// <summary>
    /// Counts "TileEvent" calls in this instance and picks which sub-event the next call runs; it
    /// is not persisted, so it restarts at 0 whenever the component is recreated.
    /// </summary>
    private int mTextIndex = 0;

    public override void CustomStart()
    {
        mPlayController.mInventoryPopupController.HideSaveButton();
        mCharController.mIsMineralRoom = true;
        csBGMManager.GetInstance().PlayBGM("BGM_floor2_Cyberbads_Weekend_Ft_DonnieOzone_AKFRU");
        var bItemStatus = mInfoController.GetStringData("GetItem_2_9_Chip");
        var bKeyStatus = mInfoController.GetStringData("GetItem_2_9_3page_key");
        var bGameStatus = mInfoController.GetStringData("Map2_9_TileEvent");
        var bAniStatus = mInfoController.GetStringData("Map_2_9_StartAni_5_2");
        var bAniTalkStatus = mInfoController.GetStringData("Map_2_9_StartAni_Talk");
        var bOpenDoor = mInfoController.GetStringData("Map_2_9_OpenDoor");
        // A stored "Y" turns the tile at 13_12 into a "DOOR" event instead of its configured type.
        if (bOpenDoor == "Y")
        {
            mTile_13_12_Event.mEventType = "DOOR";
        }
        // The opening dialogue plays once per save: the flag is written right after the popup is
        // requested, not after it closes.
        if (bAniTalkStatus != "Y")
        {
            var mConverList = new List<ConversationData>();
            mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_37"), "hero_dismay"));
            mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_38"), "girl_basic"));
            mPlayController.ShowCharacterUserMessagePopup(mConverList, this);
            mInfoController.SetStringData("Map_2_9_StartAni_Talk", "Y");
        }

        // Until "TileEvent_1" has stored its flag, the 5_2 tile is marked as holding a coin; that
        // handler later destroys the coin object.
        if (bAniStatus != "Y")
        {
            mEvent_5_2.GetComponent<csTileInfo>().mCoinItem = true;
        }

        // Once the chip is taken, the 5_9 mineral stops offering its item, its item object is
        // destroyed and the tile becomes walkable.
        if (bItemStatus == "Y")
        {
            mTile_5_9.mGetItem = false;
            Destroy(mTile_5_9.mGetItemObject);
            mTile_5_9.gameObject.GetComponent<csTileInfo>().mEnableMove = true;
        }

        // Partial progress ("Y" or "YY") is wiped on every start, so an unfinished sequence
        // restarts from the first round. For example, a stored "YY" becomes empty here.
        if (bGameStatus != "YYY")
        {
            mInfoController.SetStringData("Map2_9_TileEvent", string.Empty);
        }
        else
        {
            // The puzzle was solved but the key was not picked up: this restores the same scene
            // state that "TileAni_3_Result" sets up on success, and it hides the 8_11 mineral and
            // blocks that tile.
            if (bKeyStatus != "Y")
            {
                mKeyObject.SetActive(true);
                mEvent_8_11.GetComponent<csEvent_2_9_Mineral>().mGetItem = true;
                mEvent_8_11.GetComponent<csEvent_2_9_Mineral>().mMineralObject.SetActive(false);
                mEvent_8_11.GetComponent<csTileInfo>().mEnableMove = false;
            }
        }
    }

    /// <summary>
    /// Unity calls this when the component is disabled or destroyed. It reverses the save-button
    /// and room-flag changes made in CustomStart.
    /// </summary>
    public void OnDisable()
    {
        mPlayController.mInventoryPopupController.ShowSaveButton();
        mCharController.mIsMineralRoom = false;
    }

    /// <summary>
    /// Receives tags from tile events and from popup callbacks. Only the "*_Result" cases read
    /// _info, and they index "RESULT" directly, so those tags need a non-null dictionary that holds
    /// that key.
    /// </summary>
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        switch (_tag)
        {
            case "TrapAction":
            {
                Debug.Log("TrapAction");
                mCharController.CharacterDie();
            }
                break;
            // "ChangeAction" and "ChangeActionTrue" toggle the same room flag that CustomStart
            // sets and OnDisable clears.
            case "ChangeAction":
            {
                mCharController.mIsMineralRoom = false;
            }
                break;
            case "ChangeActionTrue":
            {
                mCharController.mIsMineralRoom = true;
            }
                break;
            case "TileEvent":
            {
                // Once the flag reads "YYY", further calls do nothing and mTextIndex stops
                // advancing.
                var bGameStatus = mInfoController.GetStringData("Map2_9_TileEvent");
                if (bGameStatus != "YYY")
                {
                    // Index 0 leads to TileEvent_2, 1 to TileEvent_3, 2 to TileEvent_4 and 3 to
                    // TileEvent_5; from 4 on nothing runs. Each sub-event checks the flag itself,
                    // so a call whose flag check fails shows nothing.
                    if (mTextIndex == 0)
                    {
                        Listener("TileEvent_2");
                    }
                    else
                    {
                        if (mTextIndex == 1)
                        {
                            Listener("TileEvent_3");
                        }
                        else
                        {
                            if (mTextIndex == 2)
                            {
                                Listener("TileEvent_4");
                            }
                            else
                            {
                                if (mTextIndex == 3)
                                {
                                    Listener("TileEvent_5");
                                }
                            }
                        }
                    }
                    // The index advances on every call, even when the chosen sub-event showed
                    // nothing.
                    mTextIndex++;
                }
            }
                break;
            case "TileEvent_1":
            {
                var bAniStatus = mInfoController.GetStringData("Map_2_9_StartAni_5_2");
                // The flag is set before the dialogue is shown, so later calls skip this whole
                // block.
                if (bAniStatus == string.Empty)
                {
                    mInfoController.SetStringData("Map_2_9_StartAni_5_2", "Y");
                    var mMineralEvent = mEvent_5_2.GetComponent<csEvent_2_9_Mineral>();
                    // The coin object may already be gone, so it is destroyed only if the
                    // reference is still set.
                    if (mMineralEvent.mCoinObject != null)
                    {
                        Destroy(mMineralEvent.mCoinObject);
                    }
                    var mConverList = new List<ConversationData>();
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_2"),  "hero_basic"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_3"), "girl_smile"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_4"), "hero_basic"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_5"), "girl_smile"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_6"), "hero_basic"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_7"), "girl_smile"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_8"), "hero_basic"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_9"), "girl_smile"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_10"), "hero_basic"));
                    mPlayController.ShowCharacterUserMessagePopup(mConverList, this);
                }
            }
                break;
            case "TileEvent_2":
            {
                var bGameStatus = mInfoController.GetStringData("Map2_9_TileEvent");
                // This round only talks: no follow-up tag is passed, so no choice popup comes
                // after it.
                if (bGameStatus == string.Empty)
                {
                    var mConverList = new List<ConversationData>();
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_11"), "girl_basic"));
                    mConverList.Add(ConversationData.CreateData(LO.SysString("sys_event_question"), "hero_basic"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_12"), "girl_blush"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_13"), "hero_basic"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_14"), "girl_basic"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_15"), "hero_shy"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_16"), "girl_basic"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_17"), "hero_smile"));
                    mPlayController.ShowCharacterUserMessagePopup(mConverList, this);
                }
            }
                break;
            case "TileEvent_3":
            {
                var bGameStatus = mInfoController.GetStringData("Map2_9_TileEvent");
                // Round one: after this dialogue the popup calls back with "TileAni_1", which
                // opens the first choice.
                if (bGameStatus == string.Empty)
                {
                    var mConverList = new List<ConversationData>();
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_18"), "girl_blush"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_19"), "hero_basic"));
                    mConverList.Add(ConversationData.CreateData(LO.String("text_2_9_20"), "girl_blush"));
                    mPlayController.ShowCharacterUserMessagePopup(mConverList, this, "TileAni_1");
                }
            }
                break;
            case "TileEvent_4":
            {
                var bGameStatus = mInfoController.GetStringData("Map2_9_TileEvent");
                // Runs only after round one was won, which stored "Y".
                if (bGameStatus == "Y")
                {
                    mPlayController.ShowCharacterMessagePopup(LO.String("text_2_9_26"), "girl_blush", this, "TileAni_2");
                }
            }
                break;
            case "TileEvent_5":
            {
                var bGameStatus = mInfoController.GetStringData("Map2_9_TileEvent");
                // Runs only after round two was won, which stored "YY".
                if (bGameStatus == "YY")
                {
                    mPlayController.ShowCharacterMessagePopup(LO.String("text_2_9_31"), "girl_blush", this, "TileAni_3");
                }
            }
                break;
            case "TileAni_1":
            {
                // Offers three options and is answered through "TileAni_1_Result". In that handler
                // RESULT "0" wins the round and "1" or "2" lead to a death message.
                var mActionList = new List<string>();
                mActionList.Add(LO.String("text_2_9_21"));
                mActionList.Add(LO.String("text_2_9_22"));
                mActionList.Add(LO.String("text_2_9_24"));
                mPlayController.ShowActionPopup(mActionList, this, "TileAni_1_Result");
            }
                break;
            case "TileAni_2":
            {
                // In the matching handler the winning value is "2" here, not "0": "0" and "1" are
                // fatal.
                var mActionList = new List<string>();
                mActionList.Add(LO.String("text_2_9_27"));
                mActionList.Add(LO.String("text_2_9_29"));
                mActionList.Add(LO.String("text_2_9_30"));
                mPlayController.ShowActionPopup(mActionList, this, "TileAni_2_Result");
            }
                break;
            case "TileAni_3":
            {
                // In the matching handler RESULT "0" solves the puzzle and "1" or "2" are fatal.
                var mActionList = new List<string>();
                mActionList.Add(LO.String("text_2_9_33"));
                mActionList.Add(LO.String("text_2_9_34"));
                mActionList.Add(LO.String("text_2_9_32"));
                mPlayController.ShowActionPopup(mActionList, this, "TileAni_3_Result");
            }
                break;
            case "TileAni_1_Result":
            {
                // A winning choice only stores "Y" and shows nothing, so round two waits for the
                // next "TileEvent" call. A RESULT value other than "0", "1" or "2" does nothing.
                var mResult = _info["RESULT"];
                if (mResult == "0")
                {
                    mInfoController.SetStringData("Map2_9_TileEvent", "Y");
                }
                else
                {
                    if (mResult == "1")
                    {
                        // The message popup calls back with "TileAni_Result_Die", so the character
                        // dies only after this line is dismissed.
                        mPlayController.ShowCharacterMessagePopup(LO.String("text_2_9_23"), "girl_cry", this, "TileAni_Result_Die");
                    }
                    else
                    {
                        if (mResult == "2")
                        {
                            mPlayController.ShowCharacterMessagePopup(LO.String("text_2_9_25"), "girl_basic", this, "TileAni_Result_Die");
                        }
                    }
                }
            }
                break;
            case "TileAni_2_Result":
            {
                var mResult = _info["RESULT"];
                if (mResult == "0")
                {
                    mPlayController.ShowCharacterMessagePopup(LO.String("text_2_9_28"), "girl_basic", this, "TileAni_Result_Die");
                }
                else
                {
                    if (mResult == "1")
                    {
                        mPlayController.ShowCharacterMessagePopup(LO.String("text_2_9_23"), "girl_cry", this, "TileAni_Result_Die");
                    }
                    else
                    {
                        if (mResult == "2")
                        {
                            // Stores "YY", which enables TileEvent_5. The flag is cleared again on
                            // the next start unless the puzzle reaches "YYY".
                            mInfoController.SetStringData("Map2_9_TileEvent", "YY");
                        }
                    }
                }
            }
                break;
            case "TileAni_3_Result":
            {
                var mResult = _info["RESULT"];
                if (mResult == "0")
                {
                    // Writing "YYY" makes CustomStart keep the progress and re-show the key after
                    // a reload until "GetItem_2_9_3page_key" is "Y". The following lines reveal
                    // the key and hide and block the 8_11 mineral, matching that reload path.
                    mInfoController.SetStringData("Map2_9_TileEvent", "YYY");
                    mKeyObject.SetActive(true);
                    mEvent_8_11.GetComponent<csEvent_2_9_Mineral>().mGetItem = true;
                    mEvent_8_11.GetComponent<csEvent_2_9_Mineral>().mMineralObject.SetActive(false);
                    mEvent_8_11.GetComponent<csTileInfo>().mEnableMove = false;
                }
                else
                {
                    if (mResult == "1")
                    {
                        mPlayController.ShowCharacterMessagePopup(LO.String("text_2_9_35"), "girl_basic", this, "TileAni_Result_Die");
                    }
                    else
                    {
                        if (mResult == "2")
                        {
                            mPlayController.ShowCharacterMessagePopup(LO.String("text_2_9_23"), "girl_cry", this, "TileAni_Result_Die");
                        }
                    }
                }
            }
                break;
            // Shared end of every losing branch above: it calls the same CharacterDie as
            // "TrapAction".
            case "TileAni_Result_Die":
            {
                mCharController.CharacterDie();
            }
                break;
        }
    }
}
