/*
 * Offers the empty pot, which becomes the fryers item, through a touch, a message and then a
 * get/nothing choice. Choosing get hides the pot model, grants "item_1_1_6_fryers" and sets the
 * flag that stops further offers. The fryers are later used up by csEvent_1_1_6_PotSoup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_1_6_EmptyPot : csEventObjectBase
{
    public GameObject mEmptyPot;

    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if (_tag == "ACTION")
        {
            string str = mInfoController.GetStringData("GetItemEmptyPot");
            if (str == string.Empty) {
                // The sound plays only while the pot is still there, so touches after pickup are
                // completely silent.
                AudioController.Play("sound_1_89_empty_pot");
                mPlayController.ShowMessagePopup(LO.String("text_1_1_6_4"), this, "AskEmptyPot");
            } 
        }
        else if (_tag == "AskEmptyPot")
        {
            List<string> list = new List<string>();
            list.Add(LO.SysString("sys_event_item_get"));
            list.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(list, this, "GetEmptyPot");
        }
        else if(_tag == "GetEmptyPot")
        {
            string result = _info["RESULT"];
            if(result == "0")
            {
                mEmptyPot.SetActive(false);
                mPlayController.ShowMessagePopup(LO.String("text_1_1_6_5"), this, string.Empty);
                mInfoController.SetStringData("GetItemEmptyPot", "Y");
                mInfoController.AddItemCount("item_1_1_6_fryers", "1");
            }
        }
    }
}
