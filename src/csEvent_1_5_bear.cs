/*
 * On the first touch, the bear gives the elevator room key through a three-line dialogue. The
 * dialogue's close fires "GetItemKey", which grants the key and sets "CenterRoomKey". After that,
 * touches step through three lines counted by mActionCount, and the third line ends in a character
 * death.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_5_bear : csEventObjectBase
{
    #region -[bear]
    /// <summary>
    /// Not saved, so the count restarts from 0 whenever this object is created again; it counts
    /// only touches made after the key was given.
    /// </summary>
    int mActionCount = 0;
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if (_tag == "ACTION")
        {
            string key = mInfoController.GetStringData("CenterRoomKey");
            if (key == string.Empty)
            {
                List<ConversationData> convList = new List<ConversationData>();
                convList.Add(ConversationData.CreateData(LO.String("text_1_5_17"), "bear_basic", false));
                convList.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_basic", false));
                convList.Add(ConversationData.CreateData(LO.String("text_1_5_18"), "bear_basic", false));
                mPlayController.ShowCharacterUserMessagePopup(convList, this, "GetItemKey");
            } else
            {
                // Counts 0, 1 and 2 each show a line; from 3 on, the counter keeps rising but
                // nothing is shown.
                if(mActionCount == 0)
                {
                    mPlayController.ShowCharacterMessagePopup(LO.String("text_1_5_20"), "bear_basic", this);
                }
                else if(mActionCount == 1)
                {
                    mPlayController.ShowCharacterMessagePopup(LO.String("text_1_5_21"), "bear_basic", this);
                }
                else if(mActionCount == 2)
                {
                    mPlayController.ShowCharacterMessagePopup(LO.String("text_1_5_22"), "bear_basic", this, "CharDie");
                }

                mActionCount++;
            }
        }
        else if(_tag == "GetItemKey")
        {
            mPlayController.ShowMessagePopup(LO.String("text_1_5_19"), this);
            // The key is granted when the message opens. Setting "CenterRoomKey" also stops the
            // dialogue in csEvent_1_5_Block.
            mInfoController.AddItemCount("item_1_5_elevator_room_key", "1");
            mInfoController.SetStringData("CenterRoomKey", "Y");
        }else if(_tag =="CharDie") {
            mCharController.CharacterDie("Default", 0.5f);
        }
    }
    #endregion
}
