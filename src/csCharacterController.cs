using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player (or a pad-driven stand-in such as the 3_7 lead hamster). While the pad holds a
/// direction it walks tile to tile over mFriendTiles, stopping at a missing, blocked or occupied
/// tile; it faces the pressed direction even when it cannot move. Arriving on a tile picks up its
/// coin and sends PASSTILE to the tile's events. The A button examines the tile faced.
/// </summary>
public class csCharacterController : MonoBehaviour
{
	public csPlayGameController mPlayController;
	public csGameJoyPadController mGamePadController;
	public csTileController mTileController;
	public Animator mPlayerAnimator;

	public GameObject mPlayerStartTile;
	public GameObject mCurrentPlayerTile;
	public Vector2 mCurrentIndex = Vector2.zero;
	/// <summary>
	/// The tile left by the last step and that step's direction, for the trailing monsters.
	/// (0,0) means none yet.
	/// </summary>
	public Vector2 mAgoIndex = Vector2.zero;
	public string mAgoDirection = string.Empty;

	public string mCurrCharDirection = "DOWN";
	public string mCharacterDirection = "DOWN";
	/// <summary>
	/// Last animator trigger fired, so a held state is not fired again every frame.
	/// </summary>
	public string mCurrentCharState = string.Empty;

	/// <summary>
	/// False keeps the pad and the A button from moving or acting, and monsters don't kill.
	/// </summary>
	public bool mIsEnable = true;
	public bool mIsBoom = false;		// bomb game: the A button places bombs
	public bool mIsMineralRoom = false;	// mineral room: the A button mines the faced rock

	public float mSpeed = 1.5f;

	private bool mIsMove = false;
	private bool mIsWalk = false;
	private bool mIsDie = false;
	private bool mIsEndingDie = false;
	private Vector2 mMoveToPos = Vector2.zero;
	private string mMoveDirection = string.Empty;

	void Awake()
	{
		if (mPlayController == null)
			mPlayController = GameObject.Find("PlayGameController").GetComponent<csPlayGameController>();
		if (mGamePadController == null)
			mGamePadController = mPlayController.mGamePadController;
		if (mPlayerAnimator == null)
			mPlayerAnimator = gameObject.GetComponentInChildren<Animator>();
		PlayerSpeedRefresh();
	}

	void Update()
	{
		// A step under way is finished even if input is turned off meanwhile.
		if (!mIsMove && mIsEnable && mCurrentPlayerTile != null)
			CheckPadMove();

		if (!mIsMove)
			return;

		transform.position = Vector2.MoveTowards(transform.position, mMoveToPos, Time.deltaTime * mSpeed);
		if (transform.position.x == mMoveToPos.x && transform.position.y == mMoveToPos.y)
		{
			mIsMove = false;
			csTileInfo ti = mCurrentPlayerTile.GetComponent<csTileInfo>();
			mAgoIndex = mCurrentIndex;
			mAgoDirection = mMoveDirection;
			mCurrentIndex = new Vector2(ti.mTileIndexX, ti.mTileIndexY);
			CheckCurrentPositionEvent();
		}
	}

	void CheckPadMove()
	{
		string dir = mGamePadController.mState;
		if (dir == string.Empty)
		{
			// Idle only when a walk ends, so states set by scripts are left alone.
			if (mIsWalk)
			{
				mIsWalk = false;
				SetCharAnimState(mCurrCharDirection + "_idle");
			}
			return;
		}

		mCurrCharDirection = dir;
		mCharacterDirection = dir;

		GameObject next = null;
		mCurrentPlayerTile.GetComponent<csTileInfo>().mFriendTiles.TryGetValue(dir, out next);
		csTileInfo nextInfo = (next != null) ? next.GetComponent<csTileInfo>() : null;
		if (nextInfo == null || !nextInfo.mEnableMove || nextInfo.mHaveMoveItem != null)
		{
			mIsWalk = false;
			SetCharAnimState(dir + "_idle");
			return;
		}

		// The tile changes when the step starts, as in csCharacterNav, so chasers aim ahead.
		mIsWalk = true;
		SetCharAnimState(dir);
		mMoveDirection = dir;
		mCurrentPlayerTile = next;
		mMoveToPos = next.transform.position;
		mIsMove = true;
	}

	/// <summary>
	/// Picks up the coin on the current tile and tells the tile's events it was stepped on. Also
	/// called by csCharacterNav at the end of a scripted walk.
	/// </summary>
	public void CheckCurrentPositionEvent()
	{
		csTileInfo ti = mCurrentPlayerTile.GetComponent<csTileInfo>();
		if (ti.mCoinObject != null)
		{
			AudioController.Play("sound_0_29_coin_object");
			csCashItemInfoManager.GetInstance().AddItemCount("CURRENT_PLAYER_GOLD", ti.mCoinPrice);
			csCharacterEmotionController.ShowEmotionPopUp(csCharacterEmotionController.EmotionType.EmotionAddCoin, gameObject);
			Destroy(ti.mCoinObject);
			ti.mCoinObject = null;
			ti.mCoinPrice = string.Empty;
		}

		csEventObjectBase tileEvent = mCurrentPlayerTile.GetComponent<csEventObjectBase>();
		if (tileEvent != null)
			tileEvent.Listener("PASSTILE", null);
		csEventPassTile passTile = mCurrentPlayerTile.GetComponent<csEventPassTile>();
		if (passTile != null)
			passTile.Listener("PASSTILE", null);
	}

	/// <summary>
	/// The A button: examines the event tile faced. In the mineral room a rock is mined instead; a
	/// tile with only a csEventInfoMessage shows its message.
	/// </summary>
	public void CharacterAction()
	{
		if (!mIsEnable || mCurrentPlayerTile == null)
			return;

		GameObject face = null;
		mCurrentPlayerTile.GetComponent<csTileInfo>().mFriendTiles.TryGetValue(mCurrCharDirection, out face);
		if (face == null)
			return;

		csEvent_2_9_Mineral mineral = face.GetComponent<csEvent_2_9_Mineral>();
		if (mIsMineralRoom && mineral != null)
		{
			mineral.Listener("Mineral", null);
			return;
		}

		if (!face.GetComponent<csTileInfo>().mHaveEvent)
			return;

		csItemHaveEvent itemEvent = face.GetComponent<csItemHaveEvent>();
		csEventInfoMessage infoMessage = face.GetComponent<csEventInfoMessage>();
		if (itemEvent != null)
		{
			itemEvent.Listener("ACTION", null);
		}
		else if (infoMessage != null)
		{
			if (!string.IsNullOrEmpty(infoMessage.mSoundString))
				AudioController.Play(infoMessage.mSoundString);
			mPlayController.ShowMessagePopup(LO.String(infoMessage.mMessage), null, string.Empty);
		}
	}

	/// <summary>
	/// Only "Default" is ever passed as the type. The flag reaches ShowGameOverPanel. The debug flag
	/// CharDieCheck "Y" keeps the player alive; a death already under way ignores further calls.
	/// </summary>
	public void CharacterDie(string _type = "Default", float _delay = 0.5f, bool _isEndingDie = false)
	{
		if (mIsDie || csPlayerSecure.GetInstance().GetString("CharDieCheck") == "Y")
			return;

		mIsDie = true;
		mIsEnable = false;
		mIsMove = false;
		mIsEndingDie = _isEndingDie;

		mPlayController.SettingEnableKeyPad(false);
		mPlayController.HideKeyPad();
		SetCharAnimState("Die");
		Invoke("GameOverNotify", _delay);
	}

	void GameOverNotify()
	{
		mPlayController.ShowGameOverPanel(mIsEndingDie);
	}

	/// <summary>
	/// Called by csTileController once the grid is built: places the player on the loaded map from
	/// mCurrentPlayerInfoDic and resets the per-map state.
	/// </summary>
	public void RefreshCharacterPosition()
	{
		Dictionary<string, string> info = mPlayController.mCurrentPlayerInfoDic;
		// The loaded map is the prefab instance named after mCurrentMapString.
		csTileController tileController = GameObject.Find(mPlayController.mCurrentMapString + "(Clone)").GetComponent<csTileController>();
		Vector2 index = new Vector2(int.Parse(info["UserCurrentMapPosX"]), int.Parse(info["UserCurrentMapPosY"]));
		InitCharacterData(tileController, index, true);

		mPlayerStartTile = mCurrentPlayerTile;
		transform.position = (Vector2)mCurrentPlayerTile.transform.position;
		mAgoIndex = Vector2.zero;
		mIsDie = false;
		mIsWalk = false;
		mIsBoom = false;

		// Some callers give the idle state ("DOWN_idle") instead of the direction.
		string dir = info["UserCurrentMapDirection"].Replace("_idle", string.Empty);
		mAgoDirection = dir;
		SetCharAnimStateCompulsionDirection("idle", dir);
	}

	public void InitCharacterData(csTileController _tileController, Vector2 _index, bool _enable)
	{
		mTileController = _tileController;
		mCurrentIndex = _index;
		mCurrentPlayerTile = _tileController.GetGameObjectIndex((int)_index.x, (int)_index.y);
		mIsMove = false;
		mIsEnable = _enable;

		// Scripted walks path-find on the same map.
		csCharacterNav nav = gameObject.GetComponent<csCharacterNav>();
		if (nav != null)
			nav.mTileController = _tileController;
	}

	/// <summary>
	/// Speed level 15 to 20 (bought with gems) walks 1.5 to 2 world units a second.
	/// </summary>
	public void PlayerSpeedRefresh()
	{
		mSpeed = int.Parse(csCashItemInfoManager.GetInstance().GetCurrentPlayerSpeed()) * 0.1f;
	}

	/// <summary>
	/// Forced state: with a direction, ("idle", "DOWN") turns the player down and fires "DOWN_idle";
	/// without one the state is fired as given, e.g. "DOWN_recovery".
	/// </summary>
	public void SetCharAnimStateCompulsionDirection(string _state, string _direction = "")
	{
		if (_direction != string.Empty)
		{
			mCurrCharDirection = _direction;
			mCharacterDirection = _direction;
			_state = _direction + "_" + _state;
		}
		mCurrentCharState = _state;
		mPlayerAnimator.SetTrigger(_state);
	}

	/// <summary>
	/// Shows the idle state of the current direction, fired even if it is already shown.
	/// </summary>
	public void SetCharAnimStateDirection()
	{
		SetCharAnimStateCompulsionDirection(mCurrCharDirection + "_idle");
	}

	void SetCharAnimState(string _state)
	{
		if (_state == mCurrentCharState)
			return;
		mCurrentCharState = _state;
		mPlayerAnimator.SetTrigger(_state);
	}
}
