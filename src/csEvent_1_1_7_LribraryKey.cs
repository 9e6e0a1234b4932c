/*
 * Offers the study room key through a chain of popups. A touch shows a message whose close tag
 * "AskKey" opens a get/nothing choice, and answer "0" grants the key item and sets
 * "GetItemLribraryKey". While that flag is empty, every touch repeats the offer along with its
 * sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_1_7_LribraryKey : csEventObjectBase
{
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if(_tag == "ACTION")
        {
            string str = mInfoController.GetStringData("GetItemLribraryKey");
            if (str == string.Empty) {
                AudioController.Play("sound_8_24_watch_glean");
                mPlayController.ShowMessagePopup(LO.String("text_1_1_7_3"), this, "AskKey");
            }
        } else if(_tag == "AskKey")
        {
            List<string> list = new List<string>();
            list.Add(LO.SysString("sys_event_item_get"));
            list.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(list, this, "GetItem");
        }
        else if(_tag == "GetItem")
        {
            string result = _info["RESULT"];
            // Any answer other than "0" leaves the flag empty, so the key stays on offer.
            if(result == "0")
            {
                mPlayController.ShowMessagePopup(LO.String("text_1_1_7_4"), this, string.Empty);
                mInfoController.AddItemCount("item_1_1_7_study_room_key", "1");
                mInfoController.SetStringData("GetItemLribraryKey", "Y");
            }
        }
    }
}
