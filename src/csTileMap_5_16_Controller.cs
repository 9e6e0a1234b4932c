/*
 * Plays the closing cutscene on map 5_16 under the ending state "ENDING_TYPE_1", carrying on from
 * map 5_15. CustomStart opens the first door. Listener then moves through tags, where each move,
 * popup or cover call is given the tag of the next step. Steps that end in moves tagged
 * "EVENT_NOTHING", or in a story popup with an empty tag, are moved on by timed Invoke calls to
 * ShowShadowPopup, BlackCover and NextMapLoad instead. The girl character is spawned partway
 * through, kept in mGirlFriend and registered on the play controller. The sequence ends by loading
 * the "SceneMain" scene.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 5_16 타일맵의 이벤트를 처리하는 구분하여 처리하는 클래스
/// 복합적인 이벤트 처리를 하는 맵의 경우 구현해주세요
/// </summary>
public class csTileMap_5_16_Controller : csEventTileMapBase
{
	[Space(20)]
	public GameObject mHeroObject;
	public GameObject mGirlObject;
	/// <summary>
	/// Set to "open" in CustomStart.
	/// </summary>
	public Animator mFirstDoorAnimator;
	/// <summary>
	/// Set to "open" in EVENT_3.
	/// </summary>
	public Animator mSecondDoorAnimator;
	public csCameraTracking mTrackingCamera;
	/// <summary>
	/// Replaced by a newly spawned object in EVENT_3, and every later step uses that instance.
	/// </summary>
	public GameObject mGirlFriend;
	
	//　카스다ム 스타트용 베이스 클래스 쓸꺼면 꼭 들어가겠지?
	public override void CustomStart()
	{
		string tEnding = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		// Outside this ending nothing happens at start, and the Listener chain is never entered
		// either, because SettingDoneListener checks the same value.
		if (tEnding == "ENDING_TYPE_1") {
			AudioController.Play("sound_1_48_gate");
			mFirstDoorAnimator.SetTrigger("open");
		}
	}
	
	/// <summary>
	/// The body is empty and does not call base CustomUpdate, so nothing runs per frame for this
	/// map.
	/// </summary>
	public override void CustomUpdate()
	{
	}
	
	public override void Listener(string _tag, Dictionary<string, string> _info)
	{
		base.Listener(_tag, _info);
		
		if (_tag == "SettingDoneListener")
		{
			string tEnding = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
			if (tEnding == "ENDING_TYPE_1") {
				mPlayController.DisableBlackCoverUnderUI(this, "EVENT_1");
			}
		} 
		else if (_tag == "EVENT_1") 
		{			
			mPlayController.ShowCharacterMessagePopup(LO.String("text_5_16_1"), "hero_basic", this, "EVENT_2");
			
		} 
		else if (_tag == "EVENT_2") 
		{			
			csCharacterNav tCharNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
			// The player walks to (7,4) facing right, and arriving there fires EVENT_3.
			tCharNav.MoveAndShowDirection(new Vector2(7, 4), "RIGHT", this, "EVENT_3");
		} 
		else if (_tag == "EVENT_3") 
		{			
			mSecondDoorAnimator.SetTrigger("open");
			mPlayController.ShakeScreen();
			
			csTileController tController = gameObject.GetComponent<csTileController>();
			// The tile object at index (8, 4) serves as both the girl's start position and her
			// starting world position.
			GameObject tMonsterPosition = tController.GetGameObjectIndex(8, 4);
			
			mGirlFriend = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
			mGirlFriend.GetComponent<csMonsterNavAni>().mStartPosition = tMonsterPosition;
			mGirlFriend.GetComponent<csMonsterNavAni>().mTileController = mCharController.mTileController; 
			mGirlFriend.GetComponent<csCharacterFollow>().mCurrentIndex = new Vector2(11, 23);
			mPlayController.mGirlObject = mGirlFriend;
			
			mGirlFriend.transform.position = tMonsterPosition.transform.position;
			mGirlFriend.GetComponent<csMonsterNavAni>().SetCharAnimState("DOWN_idle");
			
			// The screen is covered right after the spawn; EVENT_4 and EVENT_5 run while it is
			// covered, and EVENT_6 lifts it.
			mPlayController.EnableBlackCoverUnderUI(this, "EVENT_4");
		} 
		else if (_tag == "EVENT_4") {
			AudioController.Play("sound_5_113_puck");
			mGirlFriend.GetComponent<csMonsterNavAni>().SetCharAnimState("Fal_Right");
			mPlayController.ShowCharacterMessagePopup(LO.String("text_5_16_2"), "hero_dismay", this, "EVENT_5");
			
		} 
		else if (_tag == "EVENT_5") {
			mPlayController.ShowCharacterMessagePopup(LO.String("text_5_16_3"), "girl_angry", this, "EVENT_6");
		}
		else if (_tag == "EVENT_6") {
			mPlayController.DisableBlackCoverUnderUI(this, "EVENT_7_0");
		}
		else if (_tag == "EVENT_7_0") {
			mPlayController.ShowCharacterMessagePopup(LO.String("text_5_16_4"), "hero_dismay", this, "EVENT_7");
		}
		else if (_tag == "EVENT_7") {
			mGirlFriend.GetComponent<csMonsterNavAni>().SetCharAnimState("LEFT_idle");
			
			List<ConversationData> tList = new List<ConversationData>();
			tList.Add(ConversationData.CreateData(LO.String("text_5_16_5"), "girl_dizziness"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_16_6"), "hero_basic"));
			tList.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis_2"), "girl_smile"));
			tList.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis_2"), "hero_basic"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_16_7"), "girl_blush"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_16_8"), "hero_shy"));
			mPlayController.ShowCharacterUserMessagePopup(tList, this, "EVENT_7_1", 0);
		}
		else if (_tag == "EVENT_7_1") {
			mGirlFriend.GetComponent<csMonsterNavAni>().SetCharAnimState("RIGHT_idle");
			
			List<ConversationData> tList = new List<ConversationData>();
			tList.Add(ConversationData.CreateData(LO.String("text_5_16_9"), "girl_basic"));
			mPlayController.ShowCharacterUserMessagePopup(tList, this, "EVENT_7_2", 0);
		}
		else if (_tag == "EVENT_7_2") {
			List<ConversationData> tList = new List<ConversationData>();
			tList.Add(ConversationData.CreateData(LO.String("text_5_16_10"), "hero_dismay"));
			mPlayController.ShowCharacterUserMessagePopup(tList, this, "EVENT_7_3", 0);
		}
		else if (_tag == "EVENT_7_3") {
			mGirlFriend.GetComponent<csMonsterNavAni>().SetCharAnimState("LEFT_idle");
			
			List<ConversationData> tList = new List<ConversationData>();
			tList.Add(ConversationData.CreateData(LO.String("text_5_16_11"), "girl_smile"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_16_12"), "hero_shy"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_16_13"), "girl_smile"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_16_14"), "hero_shy"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_16_15"), "girl_smile"));
			mPlayController.ShowCharacterUserMessagePopup(tList, this, "EVENT_8", 0);
		}
		else if (_tag == "EVENT_8") {
			csMonsterNavAni tMonsterNavAni = mGirlFriend.GetComponent<csMonsterNavAni>();
			// The girl's move ends in "EVENT_NOTHING", which no branch here matches, so only the
			// player's arrival at (8,6) moves on to EVENT_9.
			tMonsterNavAni.MoveAndShowDirection(new Vector2(8, 5), "DOWN", this, "EVENT_NOTHING");
			tMonsterNavAni.mSpeed = 1.0f;
			
			csCharacterNav tCharNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
			tCharNav.MoveAndShowDirection(new Vector2(8, 6), "UP", this, "EVENT_9");
			tCharNav.mSpeed = 1.0f;
		}
		else if (_tag == "EVENT_9") {
			List<ConversationData> tList = new List<ConversationData>();
			tList.Add(ConversationData.CreateData(LO.String("text_5_16_16"), "hero_blush"));
			tList.Add(ConversationData.CreateData(LO.String("text_5_16_17"), "girl_blush"));
			mPlayController.ShowCharacterUserMessagePopup(tList, this, "EVENT_10", 0);
		}
		else if (_tag == "EVENT_10") {
			csMonsterNavAni tMonsterNavAni = mGirlFriend.GetComponent<csMonsterNavAni>();
			tMonsterNavAni.MoveAndShowDirection(new Vector2(14, 5), "RIGHT", this, "EVENT_NOTHING");
			tMonsterNavAni.mSpeed = 0.8f;
			
			csCharacterNav tCharNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
			tCharNav.MoveAndShowDirection(new Vector2(14, 6), "RIGHT", this, "EVENT_NOTHING");
			tCharNav.mSpeed = 0.8f;
			
			// Both moves end in "EVENT_NOTHING", so this 2 second timer is what moves the scene on
			// to the cover and then EVENT_11.
			Invoke("ShowShadowPopup", 2f);
		}
		else if (_tag == "EVENT_11") {
			List<StoryData> tList = new List<StoryData>();
			tList.Add(StoryData.CreateStoryData("UI_EndingImage_1", "fling_fin"));
			
            // The callback tag is empty, so the 3 second Invoke of BlackCover below drives the
            // next step.
            mPlayController.ShowStoryPopup(tList, this, string.Empty, 4);
			Invoke("BlackCover", 3);
		}
		else if (_tag == "EVENT_12")
		{
			mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}
		else if (_tag == "Black")
		{
			// Waits 1.5 seconds on the black cover before changing scenes.
			Invoke("NextMapLoad", 1.5f);
		}
	}
	
	private void BlackCover()
	{
		// Sends the timer back through Listener so that EVENT_12 is handled alongside the other
		// steps.
		Listener("EVENT_12", null);
	}
	
	private void NextMapLoad()
	{
		// Loads the main scene and then lifts the cover through the play controller.
		Application.LoadLevel("SceneMain");
		mPlayController.DisableBlackCoverUnderUI(this);
	}
	
	public void ShowShadowPopup()
	{
		// Called by name through Invoke in EVENT_10.
		mPlayController.EnableBlackCoverUnderUI(this, "EVENT_11");
	}
}
