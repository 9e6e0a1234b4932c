/*
 * Plays a scripted ending cutscene on this map as a chain of steps, each a branch of Listener
 * picked by a string tag. CustomStart places the player, spawns the girl and boy beside them and
 * schedules the first step. From then on, each dialogue popup, black cover or move is handed the
 * tag of the next branch, and Invoke timers drive the steps that have no tag. The shared counter
 * mAniIndex lets the one MoveAni timer method advance through three different steps. The chain
 * ends by loading SceneMain.
 */
using UnityEngine;

public class csTileMap_5_18_Controller : csEventTileMapBase {

	public GameObject mStartPos;
	public GameObject mChar;

	private csPlayEndingController mEndingController;
	private GameObject mGrilObject;
	private GameObject mBoyObject;
	private csMonsterNavAni mGrilNav;
	private csMonsterNavAni mBoyNav;
	private csCharacterNav mCharNav;

	/// <summary>
	/// Counts MoveAni calls: 0 starts the boy's move, 1 the girl's and 2 the closing fade, so every
	/// Invoke("MoveAni") in Listener must stay in that order.
	/// </summary>
	private int mAniIndex = 0;
	
	//로딩당시 맵의 정보를 보고 타일맵에서 필요한 동작을 해야할때 구현해야할 함수
	//보통 시간이 오래걸리거나 처리하기 느린 코드의 경우 리퀘스트함수의 처리가 끝난후 호출됨
	//그외 코드는 Start 코드에서 처리함
	public override void CustomStart()
	{
		// The empty tag lifts the cover without starting any step; the first step comes from the
		// timed StartAni below instead.
		this.mPlayController.DisableBlackCoverUnderUI(this, string.Empty);
		this.mPlayController.mPlayerObject.SetActive(true);
		this.mPlayController.mPlayerObject.transform.position = this.mStartPos.transform.position;
		// Fetched once here and used later in the BlackCover_1 step; that step needs an object
		// named EndingGameController in the scene.
		mEndingController = GameObject.Find("EndingGameController").GetComponent<csPlayEndingController>();

		// The one-second delay runs while the actors below are still being set up, since Invoke
		// returns at once.
		Invoke("StartAni", 1.0f);

		//이미지 세팅
		this.mGrilObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
		this.mGrilObject.transform.position = mPlayController.mPlayerObject.transform.position;
		this.mGrilNav = this.mGrilObject.GetComponent<csMonsterNavAni>();
		this.mGrilNav.mTileController = this.gameObject.GetComponent<csTileController>();
		this.mGrilNav.mStartPosition = this.mStartPos;
		this.mGrilNav.mCurrentDirection = "RIGHT";
		this.mGrilNav.SetCharAnimState("RIGHT_idle");

		this.mBoyObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Subboy_Base");
		this.mBoyObject.transform.position = mPlayController.mPlayerObject.transform.position;
		this.mBoyNav = this.mBoyObject.GetComponent<csMonsterNavAni>();
		this.mBoyNav.mTileController = this.gameObject.GetComponent<csTileController>();
		this.mBoyNav.mStartPosition = this.mStartPos;
		this.mBoyNav.mCurrentDirection = "RIGHT";
		this.mBoyNav.SetCharAnimState("RIGHT_idle");

		// Hero animation and movement go through the component on mCharController's object, not
		// through mPlayerObject.
		this.mCharNav = mCharController.gameObject.GetComponent<csCharacterNav>();
	}

	/// <summary>
	/// Stops the cinematic track started in the EnddingAni_2_1 step if the object is disabled while
	/// it still plays.
	/// </summary>
	void OnDisable()
	{
		if (AudioController.IsPlaying("sound_5_114_paubg_pou_cinemes"))
			AudioController.Stop("sound_5_114_paubg_pou_cinemes");
	}

	public override void Listener(string _tag = "", System.Collections.Generic.Dictionary<string, string> _info = null)
	{
		if (_tag == "EnddingAni_1")
		{
			var list = new System.Collections.Generic.List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.String("text_5_17_1"), "girl_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_2"), "boy_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_3"), "boy_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_4"), "boy_kakao", false));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis_2"), "hero_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_5"), "girl_kakao", false));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis_2"), "hero_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_6"), "boy_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_7"), "boy_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_8"), "boy_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_9"), "girl_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_10"), "hero_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_11"), "boy_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_12"), "girl_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_13"), "hero_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_14"), "girl_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_15"), "boy_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_16"), "hero_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_17"), "boy_kakao", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_17_18"), "girl_kakao", false));
			
			// When this conversation is done, the popup leads to the EnddingAni_2 branch.
			this.mPlayController.ShowCharacterUserMessagePopup(list, this, "EnddingAni_2", 2);
		}
		else if (_tag == "EnddingAni_2")
		{
			// Covers the screen so that BlackCover_1 can change the background and the hero's pose
			// out of sight.
			this.mPlayController.EnableBlackCoverUnderUI(this, "BlackCover_1");
		}
		else if (_tag == "BlackCover_1")
		{
			// Setting the ending background's sorting order to -1 draws it behind sprites with a
			// higher order, before the cover lifts and EnddingAni_2_1 starts.
			this.mEndingController.mBackGround.sortingOrder = -1;
			mCharNav.SetCharAnimState("RIGHT_idle");
			this.mPlayController.DisableBlackCoverUnderUI(this, "EnddingAni_2_1");
		}
		else if (_tag == "EnddingAni_2_1")
		{
			// Started before the second conversation and stopped only by OnDisable; nothing else
			// here stops it.
			AudioController.Play("sound_5_114_paubg_pou_cinemes");
			var list = new System.Collections.Generic.List<ConversationData>();
			//데이터 가공
			list.Add(ConversationData.CreateData(LO.String("text_5_18_1"), "hero_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_18_2"), "boy_lovely", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_18_3"), "girl_smile", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_18_4"), "boy_lovely", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_18_5"), "girl_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_18_6"), "boy_lovely", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_18_7"), "girl_smile", false));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis_2"), "hero_shy", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list, this, "EnddingAni_3", 0);
		}
		else if (_tag == "EnddingAni_3")
		{
			// An empty tag means the hero's arrival leads to no step; the boy's move is started by
			// the MoveAni timer 0.3 seconds later, with mAniIndex at 0.
			this.mCharNav.MoveAndShowDirection(new Vector2(14.0f, 7.0f), "UP", this, string.Empty, false);
			Invoke("MoveAni", 0.3f);
		}
		else if (_tag == "EnddingAni_4")
		{
			// The same pattern as the hero's step: a timer, not the arrival, advances to the
			// girl's move, with mAniIndex now 1.
			this.mBoyNav.MoveAndShowDirection(new Vector2(13.0f, 7.0f), "UP", this, string.Empty);
			Invoke("MoveAni", 0.3f);
		}
		else if (_tag == "EnddingAni_5")
		{
			// Only the girl's arrival chains onward, so EnddingAni_6 waits for her even if the
			// others are still walking.
			this.mGrilNav.MoveAndShowDirection(new Vector2(12.0f, 7.0f), "UP", this, "EnddingAni_6");
		}
		else if (_tag == "EnddingAni_6")
		{
			// The three walkers are hidden and the mChar object is shown in their place.
			this.mBoyObject.SetActive(false);
			this.mGrilObject.SetActive(false);
			this.mPlayController.mPlayerObject.SetActive(false);
			this.mChar.SetActive(true);
			// With mAniIndex at 2, this call leads to EnddingAni_7 and the closing fade after one
			// second.
			Invoke("MoveAni", 1.0f);
		}
		else if (_tag == "EnddingAni_7")
		{
			this.mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}
		else if (_tag == "Black")
		{
			// Waits 1.5 seconds under the black cover before leaving for the main scene.
			Invoke("LoadSceneMain", 1.5f);
		}
	}

	void LoadSceneMain()
	{
		// The cover is lifted right after the load call, with no listener and an empty tag, so no
		// further step follows.
		Application.LoadLevel("SceneMain");
		this.mPlayController.DisableBlackCoverUnderUI(null, string.Empty);
	}

	void StartAni()
	{
		this.Listener("EnddingAni_1");
	}

	void MoveAni()
	{
		// Any count above 2 matches no branch; only the increment below runs.
		if (this.mAniIndex == 0)
		{
			this.Listener("EnddingAni_4");
		}
		else if (this.mAniIndex == 1)
		{
			this.Listener("EnddingAni_5");
		}
		else if (this.mAniIndex == 2)
		{
			this.Listener("EnddingAni_7");
		}

		// Incremented after the dispatch, so the branch that runs sees the old value.
		this.mAniIndex++;
	}
}
