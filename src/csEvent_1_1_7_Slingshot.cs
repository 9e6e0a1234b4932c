/*
 * Offers the slingshot item through a touch, a message and a choice. The message close fires
 * "AskKey", the choice answer arrives as "GetItem", and "0" grants the slingshot and saves
 * "GetItemSlingshot". Once that flag is set, touches play no sound and show nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_1_7_Slingshot : csEventObjectBase
{
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if (_tag == "ACTION")
        {
            string str = mInfoController.GetStringData("GetItemSlingshot");
            if (str == string.Empty) {
                AudioController.Play("sound_3_131_stick_wood_break");
                mPlayController.ShowMessagePopup(LO.String("text_1_1_7_1"), this, "AskKey");
            }
        } else if(_tag == "AskKey") {
            List<string> list = new List<string>();
            list.Add(LO.SysString("sys_event_item_get"));
            list.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(list, this, "GetItem"); 
        }else if(_tag == "GetItem") {
            string result = _info["RESULT"];
            // Declining leaves the flag empty, so a later touch offers the slingshot again.
            if (result == "0") {
                mPlayController.ShowMessagePopup(LO.String("text_1_1_7_2"), this, string.Empty);
                mInfoController.AddItemCount("item_1_1_7_slingshot", "1");
                mInfoController.SetStringData("GetItemSlingshot", "Y");
            } 
        }
    }
}
