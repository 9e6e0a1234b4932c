/*
 * Gives out the stone through two choices. The first choice, a confirmation, only reveals a second
 * message, and a second get/nothing choice then grants the stone. Taking the stone also shows the
 * broken window object. Declining at either choice stops the chain without setting "GetItemStone",
 * so the next touch starts over from the first message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_1_8_Desk : csEventObjectBase
{
    public GameObject mBrokenWindow;
    public override void Listener(string _tag = "",Dictionary<string,string> _info = null)
    {
        if(_tag == "ACTION")
        {
            string str = mInfoController.GetStringData("GetItemStone");
            if(str == string.Empty) {
                AudioController.Play("sound_5_79_table");
                mPlayController.ShowMessagePopup(LO.String("text_1_1_8_1"), this, "Confirmation");
            }
        }
        else if(_tag == "Confirmation")
        {
            List<string> list = new List<string>();
            list.Add(LO.SysString("sys_event_confirmation"));
            list.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(list, this, "Confirmation_Ok");
        }
        else if(_tag == "Confirmation_Ok")
        {
            string result = _info["RESULT"];
            // Answer "0" confirms; any other answer ends the chain here with nothing saved.
            if (result == "0") {
                AudioController.Play("sound_6_07_bone");
                mPlayController.ShowMessagePopup(LO.String("text_1_1_8_2"), this, "AskItem");
            }
        }
        else if(_tag == "AskItem")
        {
            List<string> list = new List<string>();
            list.Add(LO.SysString("sys_event_item_get"));
            list.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(list, this, "GetItem"); 
        }
        else if(_tag == "GetItem")
        {
            string result = _info["RESULT"];
            if(result == "0")
            {
                AudioController.Play("sound_1_53_broken_window");
                mPlayController.ShowMessagePopup(LO.String("text_1_1_8_3"), this, string.Empty);
                mInfoController.AddItemCount("item_1_1_8_stone", "1");
                mInfoController.SetStringData("GetItemStone", "Y");

                // Shown in the same step that grants the stone, so the broken window appears at
                // the moment of pickup.
                mBrokenWindow.SetActive(true);
            }
        }
    }
}
