using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Floor 1-2: the Kakao door (6_0) and the centre door (3_4) stay open once their flags are set.
/// CenterRoomMove moves the player to floor 1-7.
/// </summary>
public class csTileMap_1_2_Controller : csEventTileMapBase {

	public csItemHaveEvent mTile_6_0_Event;
	public csItemHaveEvent mTile_3_4_Event;

	public override void CustomStart ()
	{
		mPlayController.DisableBlackCoverUnderUI (this, string.Empty);

		if(mInfoController.GetStringData ("OpenKakaoDoor_1_2") == "Y")
			mTile_6_0_Event.mEventType = "DOOR";

		if(mInfoController.GetStringData ("OpenCenterDoor_1_2") == "Y")
			mTile_3_4_Event.mEventType = "EVENTDOOR";
	}

	public override void Listener (string _tag = "", Dictionary<string,string> _info = null)
	{
		if(_tag == "CenterRoomMove"){
			mPlayController.EnableBlackCoverUnderUI(this, "RoomMove");
		}else if(_tag == "RoomMove"){
			Dictionary<string,string> tMapInfoDic = new Dictionary<string,string>();
			Dictionary<string,string> tMoveInMapdic = new Dictionary<string,string>();
			tMapInfoDic["NAME"] = "TileWork_1_7_generated";
			tMapInfoDic["UserCurrentMapDirection"] = "UP";
			tMapInfoDic["UserCurrentMapPosX"] = "7";
			tMapInfoDic["UserCurrentMapPosY"] = "14";

			tMoveInMapdic["NAME"] = "TileWork_1_2_generated";
			tMoveInMapdic["UserCurrentMapDirection"] = "DOWN";
			tMoveInMapdic["UserCurrentMapPosX"] = "4";
			tMoveInMapdic["UserCurrentMapPosY"] = "4";
			// mCurrentPlayerInfoDic holds the return spot on 1-2 (4,4), where NextMap_1 also puts the player.
			mPlayController.mCurrentPlayerInfoDic = tMoveInMapdic;
			mPlayController.TempMoveMap(tMapInfoDic, false);

			mInfoController.SetStringData("Enter_1_7_Floor", "1");
			mInfoController.SetStringData("Current_1_7_Floor", "1");
		}
	}
}
