/*
 * Starts bomb mode once the intro message closes. It sets mIsBoom and loads the bomb count from
 * csPlayerSecure, falling back to 1 when nothing is stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_5_BombStart : csEventObjectBase
{
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if (_tag == "ACTION")
        {
            mPlayController.ShowMessagePopup(LO.String("text_1_5_2"), this, "Start");
        }else if(_tag == "Start")
        {
            mCharController.mIsBoom = true;
            string countStr = csPlayerSecure.GetInstance().GetString("BombCount");
            int count = 1;
            if (countStr != string.Empty)
            {
                // For example, a stored "3" gives an mBombCount of 3, while an empty string keeps
                // the default of 1.
                count = int.Parse(countStr);
            }
            mCharController.gameObject.GetComponent<csBombPlayerController>().mBombCount = count;
        }
    }
}
