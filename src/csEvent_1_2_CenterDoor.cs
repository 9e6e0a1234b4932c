/*
 * Keeps a door locked until the elevator room key is used on it. Using the key changes tile 3_4's
 * event type to "EVENTDOOR", saves the open flag and uses up the key. Any other item does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_2_CenterDoor : csEventObjectBase
{
    public csItemHaveEvent mTile_3_4_event;
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if (_tag == "ACTION") {
            string str = mInfoController.GetStringData("OpenCenterDoor_1_2");
            if (str == string.Empty) {
                // The locked message shows only while the open flag is empty.
                mPlayController.ShowMessagePopup(LO.String("text_1_1_3_1"), this);
            }
        }
        else if(_tag == "ITEMUSE"){
            string itemName = _info["ITEM"];
            if(itemName == "item_1_5_elevator_room_key")
            {
                mTile_3_4_event.mEventType = "EVENTDOOR";

                mInfoController.SetStringData("OpenCenterDoor_1_2", "Y");
                mInfoController.SubItemCount(itemName, "1");
            }
        }
    }
}
