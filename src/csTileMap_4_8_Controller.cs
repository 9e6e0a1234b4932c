/*
 * Runs map 4_8. Entering sets the "TileMap_4_8_Enter" flag and shows the player. Outside the
 * ending state "ENDING_TYPE_11" it only plays the room music. In that ending, Listener drives a
 * cutscene as a chain of tags, where each move or popup is given the next tag as its callback. The
 * chain ends with a black cover and a load of map 4_4, with the ending state moved on to
 * "ENDING_TYPE_11_1".
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 4_8 타일맵의 이벤트를 처리하는 구분하여 처리하는 클래스
/// 복합적인 이벤트 처리를 하는 맵의 경우 구현해주세요
/// </summary>
public class csTileMap_4_8_Controller : csEventTileMapBase 
{
	/// <summary>
	/// Player navigation, stored in CustomStart and reused by every move step.
	/// </summary>
	private csCharacterNav mCharNav;
	/// <summary>
	/// Counts visits to EndingAni_2. It is raised right after each call in that branch, so later
	/// steps see the new value.
	/// </summary>
	private int mIndex;
	private bool mChange;
	
	//　카스다ム 스타트용 베이스 클래스 쓸꺼면 꼭 들어가겠지?
	public override void CustomStart ()
	{
		mInfoController.SetStringData("TileMap_4_8_Enter", "Y");
		mPlayController.mPlayerObject.SetActive(true);
		string tEnding = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		if (tEnding == "ENDING_TYPE_11") {
			mPlayController.DisableBlackCoverUnderUI(this);
			
			LO.InitData(LO.DATA_TYPE.FLOOR_5);
			
			mCharNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
			mCharNav.MoveAndShowDirection(new Vector2(3, 6), "UP", this, "EndigAni_1");
		} else {
			csBGMManager.GetInstance().PlayBGM("BGM_4floor_special_room");
		}
	}
	
	//--------------------------------
	//이벤트 리스너 함수
	//--------------------------------
	public override void Listener(string _tag, Dictionary<string, string> _info)
	{
		if (_tag == "EndigAni_1")
		{
			List<ConversationData> tList = new List<ConversationData>();
			tList.Add(ConversationData.CreateData(LO.String("text_5_14_3"), "hero_basic"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_14_4"), "hero_dismay"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_14_5"), "hero_angry"));
			mPlayController.ShowCharacterUserMessagePopup(tList, this, "EndingAni_2", 0);
		}
		else if (_tag == "EndingAni_2")
		{
			// Trace: visits with mIndex 0 to 3 walk to (4,6) and back through EndingAni_3, which
			// gives four pacing rounds. At 4 the first angry line plays and sets mChange. At 5 the
			// second line hands off to EndingAni_4.
			if (mIndex < 4)
			{
				mCharNav.MoveAndShowDirection(new Vector2(4, 6), "LEFT", this, "EndingAni_3");
			}
			else if (!mChange)
			{
				mPlayController.ShowCharacterMessagePopup(LO.String("text_5_14_1"), "hero_angry", this, "EndingAni_2"); 
				mChange = true;
				mCharNav.SetCharAnimState("UP_idle");
			}
			else
			{
				mPlayController.ShowCharacterMessagePopup(LO.String("text_5_14_2"), "hero_dismay", this, "EndingAni_4"); 
			}
			mIndex++;
		}
		else if (_tag == "EndingAni_3")
		{
			// The counter has already been raised when this tag arrives, so after the fourth walk
			// it reads 4 and the player still returns to (3,6).
			if (mIndex <= 4)
			{
				mCharNav.MoveAndShowDirection(new Vector2(3, 6), "RIGHT", this, "EndingAni_2");
			}
		}
		else if (_tag == "EndingAni_4")
		{
			mCharNav.MoveAndShowDirection(new Vector2(13, 8), "RIGHT", this, "EndingAni_5");
		}
		else if (_tag == "EndingAni_5")
		{
			mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}
		
		else if (_tag == "Black")
		{
			// CustomStart checks for exactly "ENDING_TYPE_11", so the new value "ENDING_TYPE_11_1"
			// keeps this cutscene from starting again.
			mInfoController.SetStringData("CURRENT_ENDING_STATE_LEVEL", "ENDING_TYPE_11_1");
			Dictionary<string, string> tDic = new Dictionary<string, string>();
			tDic["NAME"] = "TileWork_4_4_generated";
			tDic["UserCurrentMapDirection"] = "RIGHT";
			tDic["UserCurrentMapPosX"] = "1";
			tDic["UserCurrentMapPosY"] = "11";
			// The dictionary names the target map and the player's position and facing for the
			// load.
			mPlayController.mCurrentPlayerInfoDic = tDic;
			mPlayController.mIsLoadMode = "currentload";
			mPlayController.CurrentLoadMap();
		}
	}
}
