/*
 * A reusable pickup set up per instance. mItemKey picks the item, mMessageStr and mGetMessageStr
 * pick the localized texts, and mIndex separates several copies of the same item. A touch runs a
 * message, a get/nothing choice and then the grant. An optional mGoneObject is hidden and the tile
 * made walkable once the item is taken.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_2_GetItem : csEventObjectBase
{
    /// <summary>
    /// Part of the save key: for example, mItemKey "item_1_2_cable" with mIndex 2 gives
    /// "Get_item_1_2_cable_2", so each copy is picked up once.
    /// </summary>
    public int mIndex;
    public GameObject mGoneObject;

    public string mMessageStr = string.Empty;
    public string mGetMessageStr = string.Empty;
    public string mItemKey = string.Empty;
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if(_tag == "ACTION")
        {
            string str = mInfoController.GetStringData("Get_" + mItemKey + "_" + mIndex);
            if (str == string.Empty) {
                // Only these two item keys get a sound; other items show the message silently.
                if (mItemKey == "item_1_2_memory_chip") {
                    AudioController.Play("sound_1_111_jarredgibb_button");
                } else if (mItemKey == "item_1_2_cable") {
                    AudioController.Play("sound_1_113_fins_button");
                }
                mPlayController.ShowMessagePopup(LO.String(mMessageStr), this, "AskGetItem");
            }
        }
        else if (_tag == "AskGetItem")
        {
            List<string> list = new List<string>();
            list.Add(LO.SysString("sys_event_item_get"));
            list.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(list, this, "GetItem");
        }
        else if (_tag == "GetItem")
        {
            string result = _info["RESULT"];
            if (result == "0")
            {
                mPlayController.ShowMessagePopup(LO.String(mGetMessageStr), this, string.Empty);
                mInfoController.AddItemCount(mItemKey, "1");
                mInfoController.SetStringData("Get_"+ mItemKey + "_"+mIndex, "Y");
                // Without an mGoneObject, the tile's walkability stays as it was.
                if (mGoneObject != null)
                {
                    mGoneObject.SetActive(false);
                    gameObject.GetComponent<csTileInfo>().mEnableMove = true;
                }              
            }
        }
    }
}
