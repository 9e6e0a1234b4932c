/*
 * Locked room door. Until DesignerRoomDoor is set, ACTION only shows the closed message; using
 * item_4_7_special_room_key turns the csItemHaveEvent into a DOOR and sets that flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_4_7_RoomDoor : csEventObjectBase 
{
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if(_tag == "ACTION")
		{
			string strDoorLock = mInfoController.GetStringData("DesignerRoomDoor");
			if(strDoorLock == string.Empty)
			{
				mPlayController.ShowMessagePopup(LO.SysString("sys_event_close"), this);
			}
		}
		else if(_tag == "ITEMUSE")
		{
			string strInfo = _info["ITEM"];
			
			if (strInfo == "item_4_7_special_room_key") 
			{
				gameObject.GetComponent<csItemHaveEvent>().mEventType = "DOOR";
				mInfoController.SetStringData("DesignerRoomDoor", "Y");
			}
		}
	}
}
