/*
 * A one-time coin pickup. The flag lives in csPlayerSecure rather than the map's info store, and
 * the first touch adds 100 to "CURRENT_PLAYER_GOLD" through csCashItemInfoManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_1_7_GetCoin : csEventObjectBase
{
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if (_tag == "ACTION")
        {
            string gotCoin = csPlayerSecure.GetInstance().GetString("Map_1_1_7_GetCoin");
            if (gotCoin != "Y") {
                mPlayController.ShowMessagePopup(LO.String("text_1_1_7_7"), this, string.Empty);
                AudioController.Play("sound_0_29_coin_object");
                csCashItemInfoManager.GetInstance().AddItemCount("CURRENT_PLAYER_GOLD", "100");

                // Set after the gold is added; later touches do nothing, with no sound or message.
                csPlayerSecure.GetInstance().SetString("Map_1_1_7_GetCoin", "Y");
            }
        }
    }
}
