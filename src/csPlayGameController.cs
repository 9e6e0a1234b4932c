using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The hub of ScenePlayGame, on the object "PlayGameController" beside csGameInfoController: it
/// loads the maps, carries the player's map state and the followers, and opens every popup. A popup
/// hides the pad when it opens; the popups show it again when they close.
/// </summary>
public class csPlayGameController : MonoBehaviour
{
	public GameObject mPlayerObject;
	public GameObject mPlayerCamera;
	public GameObject mMapContainer;

	// Followers, created from their prefabs while the Follow* flags say "Y".
	public GameObject mGirlObject;
	public GameObject mBreadManObject;
	public GameObject mSubBoyObejct;

	// Map to load and where the player stands on it: NAME, UserCurrentMapPosX/Y,
	// UserCurrentMapDirection. csCharacterController places the player from it.
	public Dictionary<string, string> mCurrentPlayerInfoDic = new Dictionary<string, string>();
	public string mIsLoadMode = "currentload";
	public string mCurrentMapString = string.Empty;

	public csPopupMessage mMessagePopupController;
	public csGameJoyPadController mGamePadController;
	public csInventoryPopupController mInventoryPopupController;
	public csCashStorePopupController mCashPopupController;
	public csPopupCustomizeBuy mCustomize;
	public csPopupChicken mChickenPopup;
	public csPopupBombItem mBombPopup;
	public GameObject mRoomMovePopup;
	public csPopupPassword mPasswordPopup;
	public csPopupInputName mInputNamePopup;
	public csStoryPopupController mStoryPopupController;
	public csPopupCenterMessage mCenterMessagePopup;
	public csBlackCoverComponent mBlackCover;
	public csShadowController mShadowController;
	public GameObject mCoinUI;

	// Choice popup: one label per choice, on the button that answers it.
	public GameObject mActionPopup;
	public List<UILabel> mActionLabels = new List<UILabel>();

	public GameObject mQuizPopup;
	public UISprite mQuizSprite;

	public GameObject mGameOverPanel;
	public GameObject mGameOverRetryButton;

	public float mCenterMessageTime = 1.5f;

	private csGameInfoController mInfoController;
	private GameObject mMapObject;
	private Dictionary<string, string> mReturnPlayerInfoDic;
	private int mMapLoadFrames;
	private string mAlbumEnding = string.Empty;

	private csEventReceiver mActionListener;
	private string mActionTag = string.Empty;
	private int mActionCount;
	private csEventReceiver mCenterListener;
	private string mCenterTag = string.Empty;
	private csEventReceiver mCoverEnableListener;
	private string mCoverEnableTag = string.Empty;
	private csEventReceiver mCoverDisableListener;
	private string mCoverDisableTag = string.Empty;

	void Awake()
	{
		mInfoController = gameObject.GetComponent<csGameInfoController>();
	}

	/// <summary>
	/// An album replay (set by csPopupAlbum) plays the chosen ending; otherwise save slot "0" is
	/// continued when it holds a game, else a new game starts on the first map of chapter 1 where
	/// the prologue hands over.
	/// </summary>
	void Start()
	{
		// The hero's outfit (read by every hero message) is read in before anything is shown.
		csCustomizeInfoManger.GetInstance().CustomInit();
		string playSet = csPlayerSecure.GetInstance().GetString("CurrentPlayGameSet");
		// Cleared so the next normal start is not taken for a replay.
		csPlayerSecure.GetInstance().SetString("CurrentPlayGameSet", string.Empty);

		if(playSet == "EndingAlbum")
		{
			string number = csPlayerSecure.GetInstance().GetString("EndingAlbum_Select_Number");
			string ending = "ENDING_TYPE_" + number;
			mInfoController.SetStringData("CURRENT_ENDING_STATE_LEVEL", ending);
			// Endings 7, 9, 11 and 12 are played by map 4_4 itself, with the girl gone and the
			// boy following; the others start, as in the game, from 4_4 through the ending
			// controller, which fades out and loads the first map of the route.
			if(number == "7" || number == "9" || number == "11" || number == "12")
			{
				mInfoController.SetStringData("GetOutGirl", "Y");
				mInfoController.SetStringData("FollowSubboy", "Y");
			}
			else
			{
				mAlbumEnding = ending;
			}
			// 4_4 is entered from 4_8 at this tile, which is where endings 9 and 11 begin. Ending 7
			// walks the hero out to it, so he starts one step in, where the map's intro walk ends.
			StartMap("TileWork_4_4_generated", number == "7" ? "2" : "1", "11", "RIGHT");
		}
		else if(mInfoController.LoadData("0"))
		{
			StartMap(mInfoController.GetStringData("UserCurrentMapName"),
			         mInfoController.GetStringData("UserCurrentMapPosX"),
			         mInfoController.GetStringData("UserCurrentMapPosY"), "DOWN");
		}
		else
		{
			// The tile where the prologue (5_1, PROLOGUE_13) puts the hero; 1_1_1 then plays the
			// wardrobe intro.
			StartMap("TileWork_1_1_1_generated", "8", "3", "DOWN");
		}
	}

	void Update()
	{
		// The new map's Start (which places the player) runs before the second Update after a
		// load, whichever phase the load was called from.
		if(mMapLoadFrames > 0)
		{
			mMapLoadFrames--;
			if(mMapLoadFrames == 0)
			{
				AfterMapLoad();
			}
		}
	}

	void StartMap(string _name, string _posX, string _posY, string _direction)
	{
		Dictionary<string, string> info = new Dictionary<string, string>();
		info["NAME"] = _name;
		info["UserCurrentMapPosX"] = _posX;
		info["UserCurrentMapPosY"] = _posY;
		info["UserCurrentMapDirection"] = _direction;
		mCurrentPlayerInfoDic = info;
		CurrentLoadMap();
	}

	//==============================================================================
	// Maps

	/// <summary>
	/// Loads the map named in mCurrentPlayerInfoDic and keeps it as the player's map state.
	/// </summary>
	public void CurrentLoadMap()
	{
		mReturnPlayerInfoDic = null;
		StoreMapState(mCurrentPlayerInfoDic);
		LoadMap();
	}

	/// <summary>
	/// Loads _tempInfo's map (the lift room) while mCurrentPlayerInfoDic, set by the caller, stays
	/// the way back; the stored map state is the way back too unless _saveMap.
	/// </summary>
	public void TempMoveMap(Dictionary<string, string> _tempInfo, bool _saveMap)
	{
		mReturnPlayerInfoDic = mCurrentPlayerInfoDic;
		StoreMapState(_saveMap ? _tempInfo : mReturnPlayerInfoDic);
		// The player is placed from mCurrentPlayerInfoDic, so it holds the temporary map until the
		// map has started.
		mCurrentPlayerInfoDic = _tempInfo;
		LoadMap();
	}

	/// <summary>
	/// Puts the player back on the current map's tiles at _pos (the Nyangkko run of 2_6 ends at
	/// a door), facing down.
	/// </summary>
	public void ResetNextMap(Vector2 _pos)
	{
		mCurrentPlayerInfoDic["UserCurrentMapPosX"] = ((int)_pos.x).ToString();
		mCurrentPlayerInfoDic["UserCurrentMapPosY"] = ((int)_pos.y).ToString();
		mCurrentPlayerInfoDic["UserCurrentMapDirection"] = "DOWN";
		StoreMapState(mCurrentPlayerInfoDic);
		mPlayerObject.GetComponent<csCharacterController>().RefreshCharacterPosition();
	}

	void StoreMapState(Dictionary<string, string> _info)
	{
		mInfoController.SetStringData("UserCurrentMapName", _info["NAME"]);
		mInfoController.SetStringData("UserCurrentMapPosX", _info["UserCurrentMapPosX"]);
		mInfoController.SetStringData("UserCurrentMapPosY", _info["UserCurrentMapPosY"]);
	}

	void LoadMap()
	{
		// Everything under the container goes with the old map: the map and what its scripts
		// parented there.
		for(int i = 0; i < mMapContainer.transform.childCount; ++i)
		{
			Destroy(mMapContainer.transform.GetChild(i).gameObject);
		}

		mCurrentMapString = mCurrentPlayerInfoDic["NAME"];
		mMapObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString(mCurrentMapString);
		mMapObject.transform.parent = mMapContainer.transform;
		// A prefab holds no scene object: the map is handed the player here.
		mMapObject.GetComponent<csTileController>().mPlayerObject = mPlayerObject;

		// The shadow belongs to one map; a dark map turns it on again in its CustomStart.
		SetEnableShadow(false);

		CreateFollowers();
		// The followers stand on the player's tile of the new map before its scripts start, which may walk them.
		csTileController tileController = mMapObject.GetComponent<csTileController>();
		// The map's tiles are listed row by row; its tile index is built only as it starts.
		GameObject playerTile = tileController.mTileContainer[int.Parse(mCurrentPlayerInfoDic["UserCurrentMapPosY"]) * tileController.mCellX + int.Parse(mCurrentPlayerInfoDic["UserCurrentMapPosX"])];
		PlaceFollower(mGirlObject, tileController, playerTile);
		PlaceFollower(mBreadManObject, tileController, playerTile);
		PlaceFollower(mSubBoyObejct, tileController, playerTile);

		mMapLoadFrames = 2;
	}

	/// <summary>
	/// Creates the followers whose flag is "Y" but who are not in the scene (a continued game),
	/// chained behind the first one as WhoFirstFollow says.
	/// </summary>
	void CreateFollowers()
	{
		bool created = false;
		if(mGirlObject == null && mInfoController.GetStringData("FollowGirl") == "Y")
		{
			mGirlObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
			created = true;
		}
		if(mBreadManObject == null && mInfoController.GetStringData("FollowBread") == "Y")
		{
			mBreadManObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Monster_BreadMan_Base");
			created = true;
		}
		if(mSubBoyObejct == null && mInfoController.GetStringData("FollowSubboy") == "Y")
		{
			mSubBoyObejct = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Subboy_Base");
			created = true;
		}
		if(!created)
		{
			return;
		}

		List<GameObject> order = new List<GameObject>();
		if(mInfoController.GetStringData("WhoFirstFollow") == "Bread")
		{
			order.Add(mBreadManObject);
		}
		order.Add(mGirlObject);
		order.Add(mBreadManObject);
		order.Add(mSubBoyObejct);

		csCharacterFollow ahead = null;
		for(int i = 0; i < order.Count; ++i)
		{
			// Each follower once, where the order first names it.
			if(order[i] == null || order.IndexOf(order[i]) < i)
			{
				continue;
			}
			csCharacterFollow follow = order[i].GetComponent<csCharacterFollow>();
			follow.mFirst = (ahead == null);
			follow.mTargetFollow = ahead;
			follow.mIsPlay = true;
			ahead = follow;
		}
	}

	/// <summary>
	/// A follower brought along (or just created) stands on the player's tile of the new map, with
	/// the tiles queued on the old map gone.
	/// </summary>
	void PlaceFollower(GameObject _follower, csTileController _tileController, GameObject _playerTile)
	{
		if(_follower == null)
		{
			return;
		}
		csCharacterFollow follow = _follower.GetComponent<csCharacterFollow>();
		follow.mContainer.Clear();
		follow.mIsMoving = false;
		follow.mAgoTarget = null;

		csMonsterNavAni nav = _follower.GetComponent<csMonsterNavAni>();
		nav.mTileController = _tileController;
		nav.mStartPosition = _playerTile;
		nav.mMoveToPos = Vector2.zero;
		_follower.transform.position = _playerTile.transform.position;
	}

	/// <summary>
	/// Runs once the new map has started: the lift's way back is restored, the map's scripts hear
	/// that it is set up, and an album ending is handed over.
	/// </summary>
	void AfterMapLoad()
	{
		if(mReturnPlayerInfoDic != null)
		{
			mCurrentPlayerInfoDic = mReturnPlayerInfoDic;
			mReturnPlayerInfoDic = null;
		}

		// The map is set up: its scripts hear it, as csTileController's MapSettingNotify implies.
		foreach(csEventTileMapBase mapScript in mMapObject.GetComponents<csEventTileMapBase>())
		{
			mapScript.Listener("SettingDoneListener");
		}

		if(mAlbumEnding != string.Empty)
		{
			GameObject.Find("EndingGameController").GetComponent<csPlayEndingController>().Listener(mAlbumEnding, null);
			mAlbumEnding = string.Empty;
		}
	}

	//==============================================================================
	// Message popups (csPopupMessage). An int or float after the tag picks the name slot:
	// 2 is the chat layout, 0 the usual one.

	public void ShowMessagePopup(string _message, csEventReceiver _listener = null, string _tag = "")
	{
		HideKeyPad();
		mMessagePopupController.ShowMessagePopup(_message, _listener, _tag);
	}

	public void ShowUserMessagePopup(List<string> _container, csEventReceiver _listener = null, string _tag = "")
	{
		HideKeyPad();
		mMessagePopupController.ShowUserMessagePopup(_container, _listener, _tag);
	}

	public void ShowCharacterMessagePopup(string _message, string _playerInfoKey, csEventReceiver _listener = null, string _tag = "", int _nameIndex = 0)
	{
		HideKeyPad();
		mMessagePopupController.ShowCharacterMessagePopup(_message, _playerInfoKey, _listener, _tag, _nameIndex);
	}

	public void ShowCharacterMessagePopup(string _message, string _playerInfoKey, csEventReceiver _listener, string _tag, float _nameIndex)
	{
		ShowCharacterMessagePopup(_message, _playerInfoKey, _listener, _tag, (int)_nameIndex);
	}

	public void ShowCharacterUserMessagePopup(List<ConversationData> _container, csEventReceiver _listener = null, string _tag = "", int _nameIndex = 0)
	{
		HideKeyPad();
		mMessagePopupController.ShowCharacterUserMessagePopup(_container, _listener, _tag, _nameIndex);
	}

	public void ShowCharacterUserMessagePopup(List<ConversationData> _container, csEventReceiver _listener, string _tag, float _nameIndex)
	{
		ShowCharacterUserMessagePopup(_container, _listener, _tag, (int)_nameIndex);
	}

	//==============================================================================
	// Choice popup: the listener gets _tag with RESULT = the chosen index.

	public void ShowActionPopup(List<string> _choices, csEventReceiver _listener, string _tag)
	{
		HideKeyPad();
		mActionListener = _listener;
		mActionTag = _tag;
		mActionCount = _choices.Count;
		for(int i = 0; i < mActionLabels.Count; ++i)
		{
			mActionLabels[i].gameObject.SetActive(i < _choices.Count);
			if(i < _choices.Count)
			{
				mActionLabels[i].text = _choices[i];
			}
		}
		mActionPopup.SetActive(true);
	}

	public void ButtonActionChoice0()
	{
		SelectAction(0);
	}

	public void ButtonActionChoice1()
	{
		SelectAction(1);
	}

	public void ButtonActionChoice2()
	{
		SelectAction(2);
	}

	void SelectAction(int _index)
	{
		// A hidden choice cannot be pressed.
		if(_index >= mActionCount)
		{
			return;
		}
		AudioController.Play("sound_0_09_ui_click");
		mActionPopup.SetActive(false);
		ShowKeyPad();

		csEventReceiver listener = mActionListener;
		mActionListener = null;
		Dictionary<string, string> info = new Dictionary<string, string>();
		info.Add("RESULT", _index.ToString());
		listener.Listener(mActionTag, info);
	}

	//==============================================================================
	// Other popups

	public void ShowPasswordPopup(int _maxLength, csEventReceiver _listener, string _tag, int _type = 0)
	{
		HideKeyPad();
		mPasswordPopup.ShowPassWordPopup(_maxLength, _listener, _tag, _type);
	}

	public void ShowInputName(int _maxLength, csEventReceiver _listener, string _tag)
	{
		HideKeyPad();
		mInputNamePopup.ShowInputNamePopup(_maxLength, _listener, _tag);
	}

	/// <summary>
	/// _delayTime seconds must pass before the story can be closed (0 = at once).
	/// </summary>
	public void ShowStoryPopup(List<StoryData> _container, csEventReceiver _listener, string _tag, int _delayTime)
	{
		HideKeyPad();
		mStoryPopupController.ShowUserMessagePopup(_container, _listener, _tag, _delayTime);
	}

	/// <summary>
	/// Shows the message in the centre for mCenterMessageTime seconds, then tells the listener.
	/// </summary>
	public void ShowCenterMessageSingle(string _message, csEventReceiver _listener = null, string _tag = "")
	{
		CancelInvoke("HideCenterMessage");
		mCenterListener = _listener;
		mCenterTag = _tag;
		mCenterMessagePopup.mMessageLabel.text = _message;
		mCenterMessagePopup.gameObject.SetActive(true);
		Invoke("HideCenterMessage", mCenterMessageTime);
	}

	void HideCenterMessage()
	{
		mCenterMessagePopup.gameObject.SetActive(false);
		csEventReceiver listener = mCenterListener;
		mCenterListener = null;
		if(listener != null)
		{
			listener.Listener(mCenterTag);
		}
	}

	public void ShowEmotionPopup(csCharacterEmotionController.EmotionType _type, float _timer, GameObject _target, float _posYAdd)
	{
		csCharacterEmotionController.ShowEmotionPopUp(_type, _target, _timer, _posYAdd);
	}

	/// <summary>
	/// Shows quiz picture _index (sprite "quiz_" + _index) until ButtonActionQuizClose.
	/// </summary>
	public void ShowQuizSprite(string _index)
	{
		HideKeyPad();
		mQuizSprite.spriteName = "quiz_" + _index;
		mQuizPopup.SetActive(true);
	}

	public void ButtonActionQuizClose()
	{
		AudioController.Play("sound_0_09_ui_click");
		mQuizPopup.SetActive(false);
		ShowKeyPad();
	}

	public void ShowInventory()
	{
		HideKeyPad();
		mInventoryPopupController.ShowInventory();
	}

	public void HideCoinUI()
	{
		mCoinUI.SetActive(false);
	}

	/// <summary>
	/// _isEnding: a death that ends an ending, which cannot be retried.
	/// </summary>
	public void ShowGameOverPanel(bool _isEnding)
	{
		HideKeyPad();
		mGameOverRetryButton.SetActive(!_isEnding);
		mGameOverPanel.SetActive(true);
	}

	/// <summary>
	/// Enters the current map again where the player last entered it.
	/// </summary>
	public void ButtonActionRetry()
	{
		AudioController.Play("sound_0_09_ui_click");
		mGameOverPanel.SetActive(false);
		mPlayerObject.SetActive(true);
		SettingEnableKeyPad(true);
		ShowKeyPad();
		CurrentLoadMap();
	}

	public void ButtonActionGoMain()
	{
		AudioController.Play("sound_0_09_ui_click");
		Application.LoadLevel("SceneMain");
	}

	//==============================================================================
	// Black cover: the cover's animation events call the Done methods, which call the stored
	// listener back with the stored tag.

	public void EnableBlackCoverUnderUI(csEventReceiver _listener, string _tag = "")
	{
		mCoverEnableListener = _listener;
		mCoverEnableTag = _tag;
		mBlackCover.ShowAnimation();
	}

	public void DisableBlackCoverUnderUI(csEventReceiver _listener = null, string _tag = "")
	{
		mCoverDisableListener = _listener;
		mCoverDisableTag = _tag;
		mBlackCover.HideAnimation();
	}

	public void BlackCoverEnableDone()
	{
		csEventReceiver listener = mCoverEnableListener;
		mCoverEnableListener = null;
		if(listener != null)
		{
			listener.Listener(mCoverEnableTag);
		}
	}

	public void BlackCoverDisableDone()
	{
		csEventReceiver listener = mCoverDisableListener;
		mCoverDisableListener = null;
		if(listener != null)
		{
			listener.Listener(mCoverDisableTag);
		}
	}

	//==============================================================================
	// Pad and screen

	public void ShowKeyPad()
	{
		mGamePadController.ShowKeyPad();
	}

	public void HideKeyPad()
	{
		mGamePadController.HideKeyPad();
	}

	/// <summary>
	/// While false, ShowKeyPad shows nothing (cutscenes).
	/// </summary>
	public void SettingEnableKeyPad(bool _enable)
	{
		mGamePadController.CompulsionPadControlEnable(_enable);
	}

	public void SetEnableShadow(bool _enable)
	{
		mShadowController.gameObject.SetActive(_enable);
	}

	/// <summary>
	/// Shakes the camera; _long for a long shake (the prologue repeats it every 2 s).
	/// </summary>
	public void ShakeScreen(bool _long = false)
	{
		StartCoroutine(Shake(_long ? 1.0f : 0.3f));
	}

	IEnumerator Shake(float _time)
	{
		for(float t = 0; t < _time; t += Time.deltaTime)
		{
			Vector3 offset = new Vector3(Random.Range(-0.05f, 0.05f), Random.Range(-0.05f, 0.05f), 0);
			mPlayerCamera.transform.position += offset;
			yield return null;
			mPlayerCamera.transform.position -= offset;
		}
	}
}
