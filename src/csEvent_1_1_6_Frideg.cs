/*
 * A locked fridge. Touching it before it is opened shows a message and then a character line.
 * Using the refrigerator key leads to a get/nothing choice. Choosing get plays a sound, swaps the
 * key for the raw chicken and sets "UsedItemFidegKey", which ends the locked messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_1_6_Frideg : csEventObjectBase
{
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if(_tag == "ACTION")
        {
            AudioController.Play("sound_1_95_bookcase2");
            // Set once the chicken is taken; until then the locked message shows on every touch.
            string str = mInfoController.GetStringData("UsedItemFidegKey");
            if(str == string.Empty)
            {
                mPlayController.ShowMessagePopup(LO.String("text_1_1_6_6"), this, "NextAni");
            }
        } else if(_tag == "NextAni"){
            mPlayController.ShowCharacterMessagePopup(LO.String("text_1_1_6_7"), "hero_basic", this);
        }else if(_tag == "ITEMUSE")
        {
            string item = _info["ITEM"];
            // Using the key does not read the open flag; only the choice below uses up the key.
            if(item == "item_1_8_refrigerator_key")
            {
                mPlayController.ShowMessagePopup(LO.String("text_1_1_6_8"), this, "AskGetItem");
            }
        }


        else if(_tag == "AskGetItem")
        {
            List<string> list = new List<string>();
            list.Add(LO.SysString("sys_event_item_get"));
            list.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(list, this, "GetItem"); 
        }
        else if(_tag == "GetItem")
        {
            string result = _info["RESULT"];
            // RESULT "0" is the get option. Declining keeps the key and leaves the fridge locked
            // for the next attempt.
            if(result == "0")
            {
                AudioController.Play("sound_1_98_lolamadeus_chicken_carcass_mangling");
                mPlayController.ShowMessagePopup(LO.String("text_1_1_6_9"), this, string.Empty);
                mInfoController.AddItemCount("item_1_1_6_raw_chicken", "1");
                mInfoController.SubItemCount("item_1_8_refrigerator_key", "1");
                mInfoController.SetStringData("UsedItemFidegKey", "Y");
            }
        }
    }
}
