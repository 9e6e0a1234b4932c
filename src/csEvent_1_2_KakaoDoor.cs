/*
 * A code-locked door. While the open flag is empty, a touch opens a password popup of length 5,
 * and the entry comes back as "Result". A matching entry plays the accept sound, changes tile
 * 6_0's event type to "DOOR", saves the flag and shows a message. A wrong entry only plays the
 * denied sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_2_KakaoDoor : csEventObjectBase
{
    public csItemHaveEvent mTile_6_0_event;
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if(_tag == "ACTION")
        {
            string str = mInfoController.GetStringData("OpenKakaoDoor_1_2");
            if(str == string.Empty)
            {
                mPlayController.ShowPasswordPopup(5, this, "Result");
            } 
        }else if(_tag == "Result"){
            string result = _info["RESULT"];
            string password = "23314";
            // An exact string comparison. Wrong entries save nothing, so the player can try again
            // on the next touch.
            if (result.Equals(password)) {
                AudioController.Play("sound_0_08_start_enter");
                mTile_6_0_event.mEventType = "DOOR";
                mInfoController.SetStringData("OpenKakaoDoor_1_2", "Y");
            
                mPlayController.ShowMessagePopup(LO.String("text_1_1_4_7"), this, string.Empty);
            } else {
                AudioController.Play("sound_0_33_suntemple_access_denied");
            }
            
        }
    }
}
