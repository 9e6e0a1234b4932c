/*
 * Shows a fixed three-page note on each touch through the user message popup, with no saved state
 * and no follow-up tag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_1_6_Msg : csEventObjectBase
{
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if (_tag == "ACTION") {
            List<string> strList = new List<string>();
            strList.Add(LO.String("text_1_1_6_12"));
            strList.Add(LO.String("text_1_1_6_13"));
            strList.Add(LO.String("text_1_1_6_14"));
            mPlayController.ShowUserMessagePopup(strList, this);
        }
    }
}
