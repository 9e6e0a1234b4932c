/*
 * Lets the player pick up the hopang item from this tile once. While "GetItemHopang" is unset,
 * ACTION shows a message and then a get/nothing choice. Choosing get (result "0") adds one
 * item_2_4_hopang, sets the flag, hides mBread and makes the tile walkable. Choosing nothing
 * leaves everything as it was, so the prompt returns next time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csEvent_2_4_Bread : csEventObjectBase
{
    public GameObject mBread;
	public csEvent_2_4_Bread()
	{
		
	}
	
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
        if (_tag == "ACTION")
        {
            string mGet = mInfoController.GetStringData("GetItemHopang");
            if (mGet == string.Empty)
            {
                AudioController.Play("sound_2_120_creatorfour_pocky_box_and_pack_open");
               mPlayController.ShowMessagePopup(LO.String("text_2_4_23"), this, "AskGetItem");
            }
        }
        else if(_tag == "AskGetItem")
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
                mPlayController.ShowMessagePopup(LO.String("text_2_4_24"), this, string.Empty);
                mInfoController.AddItemCount("item_2_4_hopang", "1");
                mInfoController.SetStringData("GetItemHopang", "Y");
                mBread.SetActive(false);
                // Only mEnableMove changes; the tile's mHaveEvent stays as it was.
                gameObject.GetComponent<csTileInfo>().mEnableMove = true;
            }
        }
	}
}
