/*
 * Handles a door on map 4_2: acting on it shows the closed-door system message while
 * Map_4_2_OpenDoor is empty, and using item_4_4_del_key spends one key, marks the item-event state
 * UNLOCK, sets that flag and clears Map_4_8_GetCoin.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvebt_4_2_Door : csEventObjectBase
{
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
			string openDoor = mInfoController.GetStringData("Map_4_2_OpenDoor");
			if (openDoor == string.Empty)
			{
				mPlayController.ShowMessagePopup(LO.SysString("sys_event_close"), this, string.Empty);
			}
		}

		else if (_tag == "ITEMUSE")
		{
			string item = _info["ITEM"];

			if(item == "item_4_4_del_key")
			{
				mInfoController.SubItemCount(item,"1");
				gameObject.GetComponent<csItemHaveEvent>().mEventState = "UNLOCK";
				mInfoController.SetStringData("Map_4_2_OpenDoor","Y");
				csPlayerSecure.GetInstance().SetString("Map_4_8_GetCoin", string.Empty);
			}
		}
	}
}
