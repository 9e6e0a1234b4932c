/*
 * Plays a scripted cutscene and then moves the player to the next map, through a chain of steps
 * that are branches of Listener picked by string tags. CustomStart aims the camera, sets up the
 * doctor and a hidden girl, and lifts the black cover with the tag of the first step. Each step
 * hands a popup, move or cover call the tag of the next one, and two Invoke timers fill the gaps
 * where no tag is passed. Partway through, the mHeroHide and mGirlHide objects are swapped for the
 * live player and girl, who then walk off. The last step writes a map name and start position into
 * the play controller and loads that map.
 */
using UnityEngine;

public class csTileMap_5_19_Controller : csEventTileMapBase {
	public GameObject mCameraPos;
	public GameObject mCameraPos_1;
	public GameObject mGirlStartPos;
	public GameObject mDoctorObject;
	public GameObject mHeroHide;
	public GameObject mGirlHide;

	private csCameraTracking mCameraCom;
	private csMonsterNavAni mDoctorNav;
	private csCharacterNav mCharNav;
	private csMonsterNavAni mGirlNAav;
	private GameObject mGirlObject;

	//로딩당시 맵의 정보를 보고 타일맵에서 필요한 동작을 해야할때 구현해야할 함수
	//보통 시간이 오래걸리거나 처리하기 느린 코드의 경우 리퀘스트함수의 처리가 끝난후 호출됨
	//그외 코드는 Start 코드에서 처리함
	public override void CustomStart()
	{
		// The camera component is kept because both camera targets are used: mCameraPos here and
		// mCameraPos_1 in the HIDEHERO step.
		this.mCameraCom = this.mPlayController.mPlayerCamera.GetComponent<csCameraTracking>();
		this.mCameraCom.ChangeTarget(this.mCameraPos, 20f, this, null);
		this.mCameraCom.ChangeCameraSize(1.0f, 10f, this, string.Empty);
		this.mDoctorNav = this.mDoctorObject.GetComponent<csMonsterNavAni>();
		this.mDoctorNav.SetCharAnimState("DOWN_idle");
		this.mCharNav = this.mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
		// Lifting the cover is what starts the cutscene: its tag EndingAni_1 is the first Listener
		// branch.
		this.mPlayController.DisableBlackCoverUnderUI(this, "EndingAni_1");

		// The girl is spawned now, parented under this map object and then deactivated; she
		// appears only in EndingAni_6, when she replaces mGirlHide.
		this.mGirlObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
		this.mGirlObject.transform.position = this.mGirlStartPos.transform.position;
		this.mGirlObject.transform.parent = this.gameObject.transform;
		this.mGirlNAav = this.mGirlObject.GetComponent<csMonsterNavAni>();
		this.mGirlNAav.mTileController = this.gameObject.GetComponent<csTileController>();
		this.mGirlNAav.mStartPosition = this.mGirlStartPos;
		this.mGirlNAav.SetCharAnimState("LEFT_idle");
		this.mGirlObject.SetActive(false);
	}

	public override void Listener(string _tag = "", System.Collections.Generic.Dictionary<string, string> _info = null)
	{
		if (_tag == "EndingAni_1")
		{
			// The doctor steps to tile (6, 9) and again to (6, 7) in EndingAni_3; each arrival
			// leads to the next conversation.
			this.mDoctorNav.MoveAndShowDirection(new Vector2(6, 9.0f), "DOWN", this, "EndingAni_2");
		}
		else if (_tag == "EndingAni_2")
		{
			var list = new System.Collections.Generic.List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_question_2"), "hero_dismay", false));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_question_2"), "girl_dizziness", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list, this, "EndingAni_3", 0);
		}
		else if (_tag == "EndingAni_3")
		{
			this.mDoctorNav.MoveAndShowDirection(new Vector2(6, 7.0f), "UP", this, "EndingAni_4");
		}
		else if (_tag == "EndingAni_4")
		{
			var list = new System.Collections.Generic.List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.String("text_5_19_1"), "doctor_basic", false));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_question_2"), "hero_dismay", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_2"), "doctor_basic", false));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_question_2"), "girl_dizziness", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_3"), "doctor_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_4"), "doctor_basic", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list, this, "EndingAni_5", 0);
		}
		else if (_tag == "EndingAni_5")
		{
			this.mDoctorNav.MoveAndShowDirection(new Vector2(6, 9.0f), "DOWN", this, "EndingAni_6");
		}
		else if (_tag == "EndingAni_6")
		{
			this.mHeroHide.SetActive(false);
			this.mPlayController.mPlayerObject.SetActive(true);
			this.mGirlHide.SetActive(false);
			this.mGirlObject.SetActive(true);
			this.mGirlNAav.SetCharAnimState("DOWN_idle");
			this.mCharNav.SetCharAnimState("DOWN_idle");

			var list = new System.Collections.Generic.List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.String("text_5_19_5"), "hero_dismay", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_6"), "girl_dizziness", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_7"), "hero_dismay", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list, this, "EndingAni_7", 0);
		}
		else if (_tag == "EndingAni_7")
		{
			// Speed is set to 1 before the group walk in EndingAni_8 and raised to 1.5 in
			// EndingAni_9 for the later moves.
			this.mGirlNAav.mSpeed = 1f;
			this.mCharNav.mSpeed = 1f;
			this.mDoctorNav.mSpeed = 1f;
			this.mDoctorNav.SetCharAnimState("UP_idle");
			this.mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_question"), "doctor_basic", this, "EndingAni_8", 0);
		}
		else if (_tag == "EndingAni_8")
		{
			// The three moves start together, but only the doctor's arrival names the next step,
			// so EndingAni_9 follows the doctor whatever the other two are doing.
			this.mGirlNAav.MoveAndShowDirection(new Vector2(4, 6f), "LEFT", this, string.Empty);
			this.mCharNav.MoveAndShowDirection(new Vector2(3, 6f), "LEFT", this, string.Empty, false);
			this.mDoctorNav.MoveAndShowDirection(new Vector2(3, 7f), "LEFT", this, "EndingAni_9");
		}
		else if (_tag == "EndingAni_9")
		{
			var list = new System.Collections.Generic.List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.String("text_5_19_8"), "hero_dismay", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_9"), "doctor_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_10"), "hero_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_11"), "doctor_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_12"), "hero_dismay", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_13"), "doctor_basic", false));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_question"), "hero_basic", false));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_question"), "girl_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_14"), "doctor_basic", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list, this, "EndingAni_10", 0);
			// These speeds are set right after the popup is opened, so they apply to the moves
			// made once the conversation ends.
			this.mGirlNAav.mSpeed = 1.5f;
			this.mCharNav.mSpeed = 1.5f;
			this.mDoctorNav.mSpeed = 1.5f;
		}
		else if (_tag == "EndingAni_10")
		{
			// The doctor's walk to (12, 10) chains to EndingAni_11, while the timed GirlMove
			// starts the girl's separate move 0.6 seconds later.
			this.mDoctorNav.MoveAndShowDirection(new Vector2(12f, 10f), "RIGHT", this, "EndingAni_11");
			Invoke("GirlMove", 0.6f);
		}
		else if (_tag == "EndingAni_11")
		{
			// The doctor is hidden on arrival at (12, 10), before the last conversation.
			this.mDoctorObject.SetActive(false);
			var list = new System.Collections.Generic.List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.String("text_5_19_15"), "girl_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_16"), "hero_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_17"), "girl_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_18"), "hero_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_19"), "girl_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_20"), "hero_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_21"), "hero_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_22"), "girl_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_23"), "hero_basic", false));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "girl_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_24"), "hero_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_25"), "girl_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_26"), "hero_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_19_18"), "girl_basic", false));
			// Here MoveAni is only a Listener tag; this controller has no method of that name.
			this.mPlayController.ShowCharacterUserMessagePopup(list, this, "MoveAni", 0);
		}
		else if (_tag == "MoveAni")
		{
			// Both walk to tile (12, 10) at the same time, and each arrival has its own tag: the
			// girl's hides only her, and the hero's moves the scene on.
			this.mGirlNAav.MoveAndShowDirection(new Vector2(12f, 10f), "LEFT", this, "HIDEGIRL");
			this.mCharNav.MoveAndShowDirection(new Vector2(12f, 10f), "RIGHT", this, "HIDEHERO", false);
		}
		else if (_tag == "HIDEGIRL")
		{
			this.mGirlObject.SetActive(false);
		}
		else if (_tag == "HIDEHERO")
		{
			// Once the player is hidden, the camera heads for mCameraPos_1, and three seconds
			// later MoveCam sends END to start the final fade.
			this.mPlayController.mPlayerObject.SetActive(false);
			this.mCameraCom.ChangeTarget(this.mCameraPos_1, 0.8f, this, string.Empty);
			Invoke("MoveCam", 3.0f);
		}
		else if (_tag == "END")
		{
			this.mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}
		else if (_tag == "Black")
		{
			// Under the black cover the key pad is turned off and the load data is built: the map
			// TileWork_5_20_generated, the player at tile (2, 13) facing UP.
			this.mPlayController.mPlayerObject.SetActive(false);
			this.mPlayController.SettingEnableKeyPad(false);
			System.Collections.Generic.Dictionary<string, string> tempDic = new System.Collections.Generic.Dictionary<string, string>();
			tempDic["NAME"] = "TileWork_5_20_generated";
			tempDic["UserCurrentMapDirection"] = "UP";
			tempDic["UserCurrentMapPosX"] = (2).ToString();
			tempDic["UserCurrentMapPosY"] = (13).ToString();
			this.mPlayController.mCurrentPlayerInfoDic = tempDic;
			// The mode is set to currentload and the dictionary is stored before CurrentLoadMap is
			// called, so the load reads these values.
			this.mPlayController.mIsLoadMode = "currentload";
			this.mPlayController.CurrentLoadMap();
		}
	}

	/// <summary>
	/// Runs 0.6 seconds after the doctor leaves and moves the girl to (3, 7) facing left, with no
	/// step chained to her arrival.
	/// </summary>
	void GirlMove()
	{
		this.mGirlNAav.MoveAndShowDirection(new Vector2(3f, 7f), "LEFT", this, string.Empty);
	}
	/// <summary>
	/// Called from the HIDEHERO step's three-second timer; it only forwards the END tag.
	/// </summary>
	void MoveCam()
	{
		Listener("END");
	}
}
