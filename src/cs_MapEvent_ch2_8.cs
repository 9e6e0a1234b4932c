/*
 * Two one-shot events for map 2_8: picking up the key grants item_2_8_key, hides its model and
 * makes the tile walkable, and using that key on the door spends it and sets UnLockDoor_2_8, so
 * the closed-door message stops.
 */
using System.Collections.Generic;
using UnityEngine;

public class csEvent_2_8_GetKey : csEventObjectBase
{

	public GameObject mKeyObject;

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
			string getItem = mInfoController.GetStringData("GetItem_2_8_key");
			// An empty GetItem_2_8_key flag means the key has not been taken yet; it is set to Y
			// below, so repeat actions do nothing.
			if (getItem == string.Empty)
			{
				mInfoController.AddItemCount("item_2_8_key", "1");
				mInfoController.SetStringData("GetItem_2_8_key", "Y");

				mPlayController.ShowMessagePopup(LO.String("text_2_8_4"), this, string.Empty);
				mKeyObject.SetActive(false);
				gameObject.GetComponent<csTileInfo>().mEnableMove = true;
			}
		}
	}
}

public class csEvent_2_8_UnLockDoor : csEventObjectBase
{

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
			string unLock = mInfoController.GetStringData("UnLockDoor_2_8");
			if (unLock == string.Empty)
			{

				mPlayController.ShowMessagePopup(LO.SysString("sys_event_close"), this, string.Empty);
			}
		}

		else if (_tag == "ITEMUSE")
		{
			string useItem = _info["ITEM"];
			if (useItem == "item_2_8_key")
			{

				mInfoController.SetStringData("UnLockDoor_2_8", "Y");
				mInfoController.SubItemCount("item_2_8_key", "1");

				// Once the key is spent, the door's item-event component is switched to type DOOR.
				gameObject.GetComponent<csItemHaveEvent>().mEventType = "DOOR";
			}
		}

	}

}
