using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An object the player pushes one tile at a time: walking against it from the next tile moves it
/// one tile on, if that tile is walkable and free. The tile it stands on points at it through
/// csTileInfo.mHaveMoveItem. After each move the event on this object gets "PositionCheck".
/// Disabling the component stops the pushes.
/// </summary>
public class csMoveableObject : MonoBehaviour
{
	/// <summary>
	/// Grid index (x, y) of its tile; set to the start tile in the map, kept up to date here.
	/// </summary>
	public Vector2 mCurrentIndex = Vector2.zero;
	public float mSpeed = 2.0f;

	private csTileController mTileController;
	private csPlayGameController mPlayController;
	private GameObject mCurrentTile;
	private Vector2 mMoveToPos;
	private bool mIsMove;

	private static readonly Dictionary<string, Vector2> mStep = new Dictionary<string, Vector2>
	{
		{ "UP", new Vector2(0, -1) }, { "DOWN", new Vector2(0, 1) },
		{ "LEFT", new Vector2(-1, 0) }, { "RIGHT", new Vector2(1, 0) }
	};

	void Start()
	{
		mPlayController = GameObject.Find("PlayGameController").GetComponent<csPlayGameController>();

		// The map root holding this object carries the tile grid.
		Transform parent = transform;
		while(mTileController == null && parent != null)
		{
			mTileController = parent.GetComponent<csTileController>();
			parent = parent.parent;
		}
	}

	void Update()
	{
		// The grid is built in the map's Start, so the tile is taken on the first frame.
		if(mCurrentTile == null)
		{
			mCurrentTile = mTileController.GetGameObjectIndex((int)mCurrentIndex.x, (int)mCurrentIndex.y);
			mCurrentTile.GetComponent<csTileInfo>().mHaveMoveItem = gameObject;
			transform.position = mCurrentTile.transform.position;
		}

		if(mIsMove)
		{
			transform.position = Vector2.MoveTowards(transform.position, mMoveToPos, Time.deltaTime * mSpeed);
			if(Vector2.Distance(transform.position, mMoveToPos) <= 0.001f)
			{
				transform.position = mMoveToPos;
				mIsMove = false;
				csEventReceiver _event = gameObject.GetComponent<csEventReceiver>();
				if(_event != null)
				{
					_event.Listener("PositionCheck", null);
				}
			}
			return;
		}

		// A push: the player stands on the tile before this one and the pad points at it.
		string _state = mPlayController.mGamePadController.mState;
		if(!mStep.ContainsKey(_state))
			return;

		Vector2 _step = mStep[_state];
		csCharacterController _player = mPlayController.mPlayerObject.GetComponent<csCharacterController>();
		if(!(_player.mCurrentIndex == new Vector2(mCurrentIndex.x - _step.x, mCurrentIndex.y - _step.y)))
			return;

		GameObject _next = mTileController.GetFriendTileDirection((int)mCurrentIndex.x, (int)mCurrentIndex.y, _state);
		if(_next == null)
			return;

		csTileInfo _nextInfo = _next.GetComponent<csTileInfo>();
		if(!_nextInfo.mEnableMove || _nextInfo.mHaveEvent || _nextInfo.mHaveMoveItem != null)
			return;

		mCurrentTile.GetComponent<csTileInfo>().mHaveMoveItem = null;
		_nextInfo.mHaveMoveItem = gameObject;
		mCurrentTile = _next;
		mCurrentIndex = new Vector2(mCurrentIndex.x + _step.x, mCurrentIndex.y + _step.y);
		mMoveToPos = _next.transform.position;
		mIsMove = true;
	}
}
