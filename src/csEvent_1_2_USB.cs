/*
 * A USB port. A touch always shows a fixed message, and using any item plays the USB sound before
 * the item is checked. Only "item_1_6_usb" then shows the per-instance mMEssageStr text, and no
 * item is used up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_2_USB : csEventObjectBase
{
    public string mMEssageStr = string.Empty;
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if(_tag == "ACTION")
        {
            mPlayController.ShowMessagePopup(LO.String("text_1_2_2"), this, string.Empty);
        }  else if(_tag == "ITEMUSE") {
            AudioController.Play("sound_1_96_thegoose09_usb");
            string item = _info["ITEM"];
            if (item == "item_1_6_usb") {
                mPlayController.ShowMessagePopup(LO.String(mMEssageStr), this, string.Empty);
            }
        }
    }
}
