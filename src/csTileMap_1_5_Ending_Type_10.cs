/*
 * Runs the map 1_5 part of endings 10 and 4. A following girl is spawned, a bomb enemy is placed
 * on tile (10,11), and the player walks a fixed path while setting a bomb. Each walk's finish tag
 * returns to Listener, which starts the next step. After the black cover, Listener reads the
 * ending state again and loads map 5_7 for ending 10 or map 3_8 for ending 4.
 */
using System.Collections.Generic;
using UnityEngine;

public class csTilemap_1_5_Ending_Type_10 : csEventTileMapBase {
	public GameObject mMonsterTutle;

	public GameObject mStartPos;
	csCharacterNav mCharNav;
	csBombPlayerController mBombController;

	// Map 1_5 has no script of its own to start this part: it starts itself on the endings that
	// pass through the map.
	public override void CustomStart(){
		string tState = mInfoController.GetStringData ("CURRENT_ENDING_STATE_LEVEL");
		if (tState == "ENDING_TYPE_10" || tState == "ENDING_TYPE_4")
			CustomStart_ ();
	}

	/// <summary>
	/// Can also be called directly. The dialogue plays only for ENDING_TYPE_10; any other state
	/// goes straight to the first walk by calling Listener.
	/// </summary>
	public void CustomStart_(){
		LO.InitData(LO.DATA_TYPE.FLOOR_5);

		mBombController = mPlayController.mPlayerObject.GetComponent<csBombPlayerController> ();

		mCharNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();

		GameObject tGirl = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
		tGirl.transform.parent = this.transform;
		tGirl.transform.position = mStartPos.transform.position;
		csMonsterNavAni tNav = tGirl.GetComponent<csMonsterNavAni>();
		tNav.mTileController = this.gameObject.GetComponent<csTileController>();
		tNav.mStartPosition = mStartPos;
		tNav.SetCharAnimState("RIGHT_idle");
		csCharacterFollow tFollow = tGirl.GetComponent<csCharacterFollow> ();
		tFollow.mFirst = true;
		tFollow.mIsPlay = true;

		// mMonsterTutle becomes the bomb item of tile (10,11), which is the tile where MoveChar's
		// final walk ends.
		GameObject tile = this.gameObject.GetComponent<csTileController> ().GetGameObjectIndex (10, 11);
		tile.GetComponent<csTileInfo> ().mBoomItem = mMonsterTutle;
		csBombEnemy tEnemy = mMonsterTutle.GetComponent<csBombEnemy>();
		tEnemy.mNextIndexWhile = false;
		mCharController.mIsBoom = true;

		string tState = mInfoController.GetStringData ("CURRENT_ENDING_STATE_LEVEL");
		if (tState == "ENDING_TYPE_10") {
			List<ConversationData> tList = new List<ConversationData>();
			tList.Add(ConversationData.CreateData(LO.String("text_5_12_1"), "hero_smile", false));
			tList.Add(ConversationData.CreateData(LO.String("text_5_12_2"), "girl_smile", false));
			tList.Add(ConversationData.CreateData(LO.String("text_5_12_3"), "hero_smile", false));
			tList.Add(ConversationData.CreateData(LO.String("text_5_12_4"), "girl_smile", false));
			mPlayController.ShowCharacterUserMessagePopup (tList, this, "EndingAni_1_1", 0);
		} else {
			Listener("EndingAni_1_1");
		}
	}

	public override void Listener (string _tag, Dictionary<string, string> _info = null)
	{
		// The walk runs in this order: EndingAni_1_1 walks to (9,11), and EndingAni_1 sets a bomb
		// and walks up to (7,8). EndingAni_2 waits 3 seconds, then MoveChar walks to (10,11), and
		// EndingAni_3 brings up the black cover.
		if (_tag == "EndingAni_1") {
			mBombController.TempBombSet();
			mCharNav.MoveAndShowDirection(new Vector2 (7, 8), "UP", this, "EndingAni_2", false);
		} else if (_tag == "EndingAni_1_1") {
			mCharNav.MoveAndShowDirection(new Vector2 (9, 11), "RIGHT", this, "EndingAni_1", false);
		} else if (_tag == "EndingAni_2") {
			Invoke ("MoveChar", 3f);
		} else if (_tag == "EndingAni_3") {
			mPlayController.EnableBlackCoverUnderUI (this, "Black");
		} else if (_tag == "Black") {
			// The state is read again here rather than kept from CustomStart_. A state other than
			// ENDING_TYPE_10 or ENDING_TYPE_4 loads no map.
			string tState = mInfoController.GetStringData ("CURRENT_ENDING_STATE_LEVEL");
			if (tState == "ENDING_TYPE_10") {
				// The target map and position are passed by setting the player info dictionary and
				// the load mode before CurrentLoadMap is called.
				Dictionary<string,string> tTalkInfoDic = new Dictionary<string,string>();
				tTalkInfoDic["NAME"] = "TileWork_5_7_generated";
				tTalkInfoDic["UserCurrentMapDirection"] = "UP";
				tTalkInfoDic["UserCurrentMapPosX"] = "2";
				tTalkInfoDic["UserCurrentMapPosY"] = "5";
				mPlayController.mCurrentPlayerInfoDic = tTalkInfoDic;
				mPlayController.mIsLoadMode = "currentload";
				mPlayController.CurrentLoadMap (); 
			} else if (tState == "ENDING_TYPE_4") {
				Dictionary<string,string> tMoveToStreetInfoDic = new Dictionary<string,string> ();
				tMoveToStreetInfoDic ["NAME"] = "TileWork_3_8_generated";
				tMoveToStreetInfoDic ["UserCurrentMapDirection"] = "RIGHT";
				tMoveToStreetInfoDic ["UserCurrentMapPosX"] = "8";
				tMoveToStreetInfoDic ["UserCurrentMapPosY"] = "7";
				mPlayController.mCurrentPlayerInfoDic = tMoveToStreetInfoDic;
				mPlayController.mIsLoadMode = "currentload";
				mPlayController.CurrentLoadMap (); 
			}
		}
	}

	/// <summary>
	/// Called through Invoke by name from EndingAni_2, three seconds after the walk to (7,8) ends.
	/// </summary>
	void MoveChar(){
		mCharNav.MoveAndShowDirection(new Vector2 (10, 11), "RIGHT", this, "EndingAni_3", false);
	}
}
