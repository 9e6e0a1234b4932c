/*
 * Gives out the cooking oil through a chain of popups. A touch plays a sound and, until the oil is
 * taken, shows a message whose close fires "AskOil". That opens a get/nothing choice, and the
 * answer comes back as "GetOil".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_1_5_CookingOil : csEventObjectBase
{
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if (_tag == "ACTION")
        {
            AudioController.Play("sound_1_99_unfa_barrel_bang");
            string str = mInfoController.GetStringData("GetItemCookingOil");
            if (str == string.Empty)
            {
                mPlayController.ShowMessagePopup(LO.String("text_1_1_5_1"), this, "AskOil");
            }
        }
        else if (_tag == "AskOil")
        {
            List<string> list = new List<string>();
            list.Add(LO.SysString("sys_event_item_get"));
            list.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(list, this, "GetOil");
        }
        else if (_tag == "GetOil")
        {
            string result = _info["RESULT"];
            // RESULT "0" is the first option, get. Any other answer leaves the flag unset, so the
            // offer repeats on the next touch.
            if (result == "0")
            {
                mPlayController.ShowMessagePopup(LO.String("text_1_1_5_2"), this, string.Empty);
                mInfoController.AddItemCount("item_1_1_5_oil", "1");

                mInfoController.SetStringData("GetItemCookingOil", "Y");
            }
        }
    }
}
