/*
 * Offers the matches item once. While "GetItem_2_7_Matches" is unset, ACTION shows a message and
 * then a get/nothing choice. Result "0" adds one item_2_7_matches and sets that flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csEvent_2_7_GetMatches : csEventObjectBase
{

	public csEvent_2_7_GetMatches()
	{

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
            // The sound plays before the flag check, so it still plays after the matches have been
            // taken.
            AudioController.Play("sound_6_29_wood_box");
			string mIsReaded = mInfoController.GetStringData("GetItem_2_7_Matches");
			if (mIsReaded == string.Empty)
			{
				mPlayController.ShowMessagePopup(LO.String("text_2_7_9"), this, "AskGetItem");
			}
		}
        else if(_tag == "AskGetItem")
        {
            List<string> mItemList = new List<string>();
            mItemList.Add(LO.SysString("sys_event_item_get"));
            mItemList.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(mItemList, this, "GetMatches");
        }
        else if (_tag == "GetMatches")
        {
            string mResult = _info["RESULT"];
            if (mResult == "0")
            {
                mPlayController.ShowMessagePopup(LO.String("text_2_7_10"), this, string.Empty);
                mInfoController.AddItemCount("item_2_7_matches", "1");
                mInfoController.SetStringData("GetItem_2_7_Matches", "Y");
            }
        }
	}
}
