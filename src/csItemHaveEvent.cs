using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on an event tile and decides what touching it (ACTION) does. "EVENT" hands ACTION and
/// ITEMUSE to the tile's csEventObjectBase. An unlocked "DOOR" takes the player to mMoveMapName;
/// an unlocked "EVENTDOOR" is a lift door and asks the map script for "CenterRoomMove". A door
/// whose state is "LOCK", and every ITEMUSE, still go to the tile's event.
/// </summary>
public class csItemHaveEvent : csEventReceiver
{
	public string mEventType = "EVENT";
	public string mEventState = string.Empty;

	// Where a DOOR leads: map prefab name, tile index and facing on arrival.
	public string mMoveMapName = string.Empty;
	public Vector2 mMoveMapPos = Vector2.zero;
	public string mMoveMapDirection = "DOWN";

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION" && mEventState != "LOCK")
		{
			csPlayGameController playController = GameObject.Find("PlayGameController").GetComponent<csPlayGameController>();
			if (mEventType == "DOOR")
			{
				Dictionary<string, string> moveInfo = new Dictionary<string, string>();
				moveInfo["NAME"] = mMoveMapName;
				moveInfo["UserCurrentMapDirection"] = mMoveMapDirection;
				moveInfo["UserCurrentMapPosX"] = ((int)mMoveMapPos.x).ToString();
				moveInfo["UserCurrentMapPosY"] = ((int)mMoveMapPos.y).ToString();
				playController.mCurrentPlayerInfoDic = moveInfo;
				playController.mIsLoadMode = "currentload";
				playController.CurrentLoadMap();
				return;
			}
			if (mEventType == "EVENTDOOR")
			{
				// The map script (on the root of the player's current map) covers the screen and
				// moves to the lift, or from the lift to the chosen floor.
				csCharacterController charController = playController.mPlayerObject.GetComponent<csCharacterController>();
				charController.mTileController.GetComponent<csEventTileMapBase>().Listener("CenterRoomMove", null);
				return;
			}
		}

		if (_tag == "ACTION" || _tag == "ITEMUSE")
		{
			csEventObjectBase tileEvent = gameObject.GetComponent<csEventObjectBase>();
			if (tileEvent != null)
				tileEvent.Listener(_tag, _info);
		}
	}
}
