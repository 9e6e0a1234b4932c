/*
 * Feeding warm soup to this object runs a scripted sequence that ends with the warehouse key.
 * Using the soup item uses it up, saves "UsedItemSoup" and fires the "full" animation trigger.
 * csEvent_1_1_5_SoupAnim.StopAnim sends "AnimStop" back here, and the chained popups "UsedSoup"
 * and "GetKey" follow before the key is granted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_1_5_Soup : csEventObjectBase
{
    #region [Soup]
    public Animator mSoupAnim;
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if (_tag == "ACTION") {
            AudioController.Play("sound_1_59_Scratch");
            string str = mInfoController.GetStringData("UsedItemSoup");
            // The hint shows only before the soup is used; the flag set below silences it
            // afterwards.
            if (str == string.Empty) {
                mPlayController.ShowMessagePopup(LO.String("text_1_1_5_6"), this);
            }
        } else if (_tag == "ITEMUSE") {
            string item = _info["ITEM"];
            if (item == "item_1_1_6_warm_soup") {
                AudioController.Play("sound_1_61_soup");
                mPlayController.HideKeyPad();
                mInfoController.SubItemCount(item, "1");
                mSoupAnim.SetTrigger("full");
    
                mInfoController.SetStringData("UsedItemSoup", "Y");
            }
        } else if(_tag == "AnimStop") {
            mPlayController.ShowMessagePopup(LO.String("text_1_1_5_7"), this, "UsedSoup");
        }else if (_tag == "UsedSoup") {
            mPlayController.ShowMessagePopup(LO.String("text_1_1_5_8"), this, "GetKey");

        } else if (_tag == "GetKey") {
            mPlayController.ShowCharacterMessagePopup(LO.String("text_1_1_5_9"), "hero_smile", this, "ShowMsg");
            // The key is granted when the character popup opens, not when it closes; its close tag
            // "ShowMsg" has no branch in this listener.
            mInfoController.AddItemCount("item_1_1_5_warehouse_key", "1");
            mInfoController.SetStringData("GetItemWarehouseKey", "Y");

        }
    }
    #endregion
}
