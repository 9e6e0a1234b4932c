/*
 * A generic one-time item pickup configured by fields. mKeyStr is both the item id added to the
 * inventory and the suffix of the "Get_" flag; mFirstMsg and mSecendMsg are localization keys for
 * the prompt and the confirmation. ACTION shows the prompt only while the flag is unset, followed
 * by a get/nothing choice, and result "0" adds one item and sets the flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csEvent_2_4_GetItem : csEventObjectBase
{
    public string mFirstMsg = string.Empty;
    public string mSecendMsg = string.Empty;
    public string mKeyStr = string.Empty;

	public csEvent_2_4_GetItem()
	{

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
            // For example, mKeyStr "item_2_4_choco_milk" reads the flag "Get_item_2_4_choco_milk".
            string mGet = mInfoController.GetStringData("Get_" + mKeyStr);
            if (mGet == string.Empty)
            {
                AudioController.Play("sound_2_118_fr");
                mPlayController.ShowMessagePopup(LO.String(mFirstMsg), this, "AskRead");
            }
		}
        else if(_tag == "AskRead")
        {
            List<string> mSelectString = new List<string>();
            mSelectString.Add(LO.SysString("sys_event_item_get"));
            mSelectString.Add(LO.SysString("sys_event_nothing"));

            mPlayController.ShowActionPopup(mSelectString, this, "GetItem");
        }
        else if (_tag == "GetItem")
        {
            string mResult = _info["RESULT"];
            if (mResult == "0")
            {
                mPlayController.ShowMessagePopup(LO.String(mSecendMsg), this, string.Empty);
                mInfoController.AddItemCount(mKeyStr, "1");
                mInfoController.SetStringData("Get_" + mKeyStr, "Y");
            }
        }
	}
}
