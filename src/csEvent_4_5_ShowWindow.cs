/*
 * Lets the player take the bear doll only after Map_4_5_TileEvent is set, through a popup chain.
 * ACTION shows a message tagged AskGetItem, that tag opens a two-option popup tagged GetItem, and
 * GetItem handles the choice.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_4_5_ShowWindow : csEventObjectBase 
{
	public GameObject mBeraDoll = null;

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if(_tag == "ACTION")
		{
			string strResult = mInfoController.GetStringData("Map_4_5_TileEvent");
			if(strResult == string.Empty)
			{
				mPlayController.ShowMessagePopup(LO.String("text_4_5_2"), this);
			}
			else
			{
				string strGet = mInfoController.GetStringData("GetItemBearDoll");
				if(strGet == string.Empty)
				{
					mPlayController.ShowMessagePopup(LO.String("text_4_5_3"), this, "AskGetItem");
				}
			}
		}
		else if(_tag == "AskGetItem")
		{
			List<string> tmpOptionText = new List<string>();
			tmpOptionText.Add(LO.SysString("sys_event_item_get"));
			tmpOptionText.Add(LO.SysString("sys_event_nothing"));
			
			mPlayController.ShowActionPopup(tmpOptionText, this, "GetItem");
		}
		else if(_tag == "GetItem")
		{
			string strResult = _info["RESULT"];
			// RESULT "0" is the first option, the get-item text; the other option does nothing.
			// Setting GetItemBearDoll stops ACTION from offering the doll again.
			if(strResult == "0")
			{
				AudioController.Play("sound_2_42_PICK_UP_set_down");
				mPlayController.ShowMessagePopup(LO.String("text_4_5_4"), this);
				mInfoController.SetStringData("GetItemBearDoll", "Y");
				mInfoController.AddItemCount("item_4_5_toy_9","1");
				mBeraDoll.SetActive(false);
			}
		}
	}
}
