/*
 * Plays a cutscene on map 5_15, but only when the ending state is "ENDING_TYPE_1". At start the
 * camera moves to mHeroObject. Listener then steps through tags, where each popup or cover call
 * names the next tag. The chain lifts the cover, plays an eleven-line conversation, covers the
 * screen, hands the camera back to the player and loads map 5_16 at (3,4) facing down.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 5_15 타일맵의 이벤트를 처리하는 구분하여 처리하는 클래스
/// 복합적인 이벤트 처리를 하는 맵의 경우 구현해주세요
/// </summary>
public class csTileMap_5_15_Controller : csEventTileMapBase
{
	//카메라 추적용
	public GameObject mHeroObject;
	/// <summary>
	/// Taken from the player camera in CustomStart, which replaces any value set in the inspector.
	/// </summary>
	public csCameraTracking mTrackingCamera;
	//　카스다ム 스타트용 베이스 클래스 쓸꺼면 꼭 들어가겠지?
	public override void CustomStart()
	{
		// 베이스 Start를 부른다 ( 제일 처음 맵 로드가 끝났네라고 메세지를 보냄 )
		base.CustomStart();
		// 기존 카메라는 플레이어 타겟이므로 이벤트 연출에 사용할 수 없음. mHeroObject(MOM)으로 지정을 바꾸어줌
		mTrackingCamera = mPlayController.mPlayerCamera.GetComponent<csCameraTracking>();
		string tEnding = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		if (tEnding == "ENDING_TYPE_1") {
			mTrackingCamera.ChangeTarget(mHeroObject, 20);
		}
	}
	
	/// <summary>
	/// Only forwards to the base class.
	/// </summary>
	public override void CustomUpdate()
	{
		base.CustomUpdate();
	}
	
	public override void Listener(string _tag, Dictionary<string, string> _info)
	{
		// Base handling runs first for every tag, and then the map-specific branches below.
		base.Listener(_tag, _info);
		
		Debug.Log("Debug.Log()" + _tag);
		// Without a matching ending, no cover is lifted here and the chain never starts.
		if (_tag == "SettingDoneListener")
		{
			string tEnding = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
			if (tEnding == "ENDING_TYPE_1") {
				mPlayController.DisableBlackCoverUnderUI(this, "EVENT_1");
			}
		} 
		else if (_tag == "EVENT_1") 
		{
			List<ConversationData> tList = new List<ConversationData>();
			tList.Add(ConversationData.CreateData(LO.String("text_5_15_1"), "mom_basic"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_15_2"), "hero_basic"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_15_3"), "mom_basic"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_15_4"), "hero_basic"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_15_5"), "mom_basic"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_15_6"), "hero_basic"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_15_7"), "mom_basic"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_15_8"), "hero_shy"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_15_9"), "mom_basic"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_15_10"), "hero_shy"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_15_11"), "mom_basic"));
			
			mPlayController.ShowCharacterUserMessagePopup(tList, this, "EVENT_2", 0);
			
		} 
		else if (_tag == "EVENT_2") 
		{
			mPlayController.EnableBlackCoverUnderUI(this, "EVENT_3");
			
		} 
		else if (_tag == "EVENT_3") 
		{
			// The player object is switched on again before the camera is pointed back at it.
			mTrackingCamera.mTargetObject = null;
			mPlayController.mPlayerObject.SetActive(true);
			mTrackingCamera.ChangeTarget(mPlayController.mPlayerObject, 20);
			
			Dictionary<string, string> tDic = new Dictionary<string, string>();
			tDic["NAME"] = "TileWork_5_16_generated";
			tDic["UserCurrentMapDirection"] = "DOWN"; 
			tDic["UserCurrentMapPosX"] = "3"; 
			tDic["UserCurrentMapPosY"] = "4"; 
			mPlayController.mCurrentPlayerInfoDic = tDic;
			// Called last, after mCurrentPlayerInfoDic and the "currentload" mode are both set
			// just above.
			mPlayController.mIsLoadMode = "currentload";
			mPlayController.CurrentLoadMap ();
		}
	}
}
