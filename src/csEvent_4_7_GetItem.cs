/*
 * One-time pickup of item_4_7_toy_10 through the same ACTION, AskGetItem, GetItem popup chain; the
 * GetItem_item_4_7_toy_10 flag stops later offers.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_4_7_GetItem : csEventObjectBase 
{
	public GameObject mHideObject = null;

	public override void Listener(string _tag, Dictionary<string, string> _info)
	{
		if(_tag == "ACTION")
		{
			string strCheck = mInfoController.GetStringData("GetItem_item_4_7_toy_10");
			if(strCheck == string.Empty)
			{
				mPlayController.ShowMessagePopup(LO.String("text_4_5_3"), this, "AskGetItem");
			}
		}
		else if(_tag == "AskGetItem")
		{
			List<string> tmpOptionText = new List<string>();
			tmpOptionText.Add(LO.SysString("sys_event_item_get"));
			tmpOptionText.Add(LO.SysString("sys_event_nothing"));
			
			mPlayController.ShowActionPopup(tmpOptionText, this, "GetItem");
		}
		else if(_tag == "GetItem" && _info["RESULT"] == "0")
		{
			// Only RESULT "0", the get option, reaches this block. _info must hold RESULT whenever
			// the tag is GetItem.
			mHideObject.SetActive(false);
			mPlayController.ShowMessagePopup(LO.String("text_4_7_1"), this);
			
			mInfoController.AddItemCount("item_4_7_toy_10","1");
			mInfoController.SetStringData("GetItem_item_4_7_toy_10","Y");

			// Clearing mHaveEvent and setting mEnableMove turns this tile into an ordinary
			// walkable one once the item is taken.
			gameObject.GetComponent<csTileInfo>().mHaveEvent = false;
			gameObject.GetComponent<csTileInfo>().mEnableMove = true;
		}
	}
}
