/*
 * Walks the character along a tile path. MoveAndShowDirection asks csTileController for a path,
 * and FindPathNextPosition receives it and starts the first step. Update then moves toward one
 * tile position at a time and dequeues the next tile on arrival, updating the player's current
 * tile for followers. When the queue empties, it applies the requested facing and index to
 * csCharacterController and notifies a one-shot listener.
 */
using UnityEngine;
using System.Collections.Generic;

public class csCharacterNav : MonoBehaviour 
{
	public csTileController mTileController;
	private bool mIsCalPath = false;
	private bool mIsMove;
	public GameObject mStartPosition;
	public List<PathNode> mTempPathContainer = new List<PathNode>();
	public GameObject mNextPosition;
	public Vector2 mMoveToPos = Vector2.zero;
	public float mSpeed = 1f;

	public csPlayGameController mPlayGameController;
	public csCharacterController mPlayerController;

	public string mCurrentDirection = "front";

	public csEventReceiver mListener;
	public string mListenerTag = string.Empty;
	public Animator mAnimator;
	public Vector2 mTargetPos = Vector2.zero;

	public string mResultDirection = "UP";
	public Vector2 mResultVector = Vector2.zero;
	private bool mEscape;

	void Start () 
	{
		mPlayGameController = GameObject.Find("PlayGameController").GetComponent<csPlayGameController>();

		mPlayerController = gameObject.GetComponent<csCharacterController>();
		mAnimator = mPlayerController.mPlayerAnimator;
	}
	
	void Update () 
	{
		if (!mIsMove)
			return;

		if (!mMoveToPos.Equals(Vector2.zero))
		{
			transform.position = Vector2.MoveTowards(transform.position, mMoveToPos, Time.deltaTime * mSpeed);
			
		
			float h = mMoveToPos.x - transform.position.x;
			float v = mMoveToPos.y - transform.position.y;
			
			
			
			string dir = string.Empty;
			// h and v are the remaining offset. The larger axis picks the facing, and an exact tie
			// leaves it empty, which SetCharAnimState ignores.
			if (Mathf.Abs(h) > Mathf.Abs(v))
			{
				if (h > 0)
					dir = "RIGHT";
				else if (h < 0)
					dir = "LEFT";
			}
			else if (Mathf.Abs(h) < Mathf.Abs(v))
			{
				if (v > 0)
					dir = "UP";
				else if (v < 0)
					dir = "DOWN";
			}
			
			// In escape mode the facing stays at the requested mResultDirection instead of
			// following the path.
			if (mEscape)
			{
				if (mResultDirection != string.Empty)
					SetCharAnimState(mResultDirection);
			}
			else
			{
				SetCharAnimState(dir);
			}
		}
		
		// 1칸 이동이 완료되었을 때
		if (transform.position.x == mMoveToPos.x)
		{
			// MoveTowards lands exactly on the goal once it is within one frame's step, so exact
			// float equality detects arrival.
			if (transform.position.y == mMoveToPos.y)
			{
				// 이동 초기화
				mMoveToPos = Vector2.zero;
				
				// 이전 위치 조정
				mStartPosition = mNextPosition;
				
				
				// 다음 칸이 존재할 때
				if (mTempPathContainer.Count > 0)
				{
					// 다음 이동에 대한 처리
					PathNode _node = mTempPathContainer[0];
					
					mNextPosition = _node.mGameObject;
					
					mMoveToPos = mNextPosition.transform.position;
					
					mPlayerController.mCurrentPlayerTile = mNextPosition;
					
					mTempPathContainer.RemoveAt(0);
				}
				else // 모든 이동이 완료되었을 떄
				{
					// 무브 종료
					
					mIsMove = false;

					// An empty requested direction falls back to the last played animation.
					if (mResultDirection == string.Empty)
						mResultDirection = mCurrentDirection;

					mEscape = false;

					string idle = mResultDirection + "_idle";
					SetCharAnimState(idle);

					mPlayerController.mCharacterDirection = mResultDirection;
					mPlayerController.mCurrCharDirection = mResultDirection;
					mPlayerController.mCurrentCharState = idle; 
					mPlayerController.mCurrentIndex = mResultVector;
					// The final tile comes from mResultVector, not from the last path node.
					GameObject _TileObject = mTileController.GetGameObjectIndex((int)mResultVector.x, (int)mResultVector.y);
					mPlayerController.mCurrentPlayerTile = _TileObject;
					if (mListener != null)
					{
						csCharacterController _controller = gameObject.GetComponent<csCharacterController>();
						_controller.CheckCurrentPositionEvent();

						// Listener fields are cleared before the call, so a listener that starts a
						// new move keeps its own listener and tag.
						csEventReceiver _ListenerTemp = mListener;
						string _tag = mListenerTag;
						mListener = null;
						mListenerTag = string.Empty;
						
						_ListenerTemp.Listener(_tag, null);
					}
				}
			}
		}
	}
	
	
	public void FindPathNextPosition (List<PathNode> _path)
	{
		mIsCalPath = false;
		
		mTempPathContainer.Clear();
		
		for (int i = 0; i < _path.Count; i++)
		{
			// Index 0 is the tile the walk starts from, so it is skipped; a path of one node or
			// none starts no step.
			if (i == 0)
				continue;
			
			mTempPathContainer.Add(_path[i]);
		}
	
		
		if (mTempPathContainer.Count > 0)
		{
			PathNode _node = mTempPathContainer[0];
			
			mNextPosition = _node.mGameObject;
			
			mMoveToPos = mNextPosition.transform.position;

			// As on every later step, followers see the first step's tile as it starts.
			mPlayerController.mCurrentPlayerTile = mNextPosition;
			
			mTempPathContainer.RemoveAt(0);
			
			mIsMove = true;
		}
	}
	
	public void MoveAndShowDirection (Vector2 _pos, string _direction, csEventReceiver _listener = null, string _tag = "", bool _escape = false)
	{
		// 목적지
		mEscape = _escape;

		mResultVector = _pos;
		mResultDirection = _direction;

		mListener = _listener;
		mListenerTag = _tag;

		GameObject _target = mTileController.GetGameObjectIndex((int)_pos.x, (int)_pos.y);
		
		mStartPosition = mPlayerController.mCurrentPlayerTile;
		
		// FindPathNextPosition is handed over as the callback that takes the found path.
		mTileController.GetFindPath(mStartPosition, _target, FindPathNextPosition, gameObject.name);
		
		mIsCalPath = true;
		
		csCharacterController _cc = gameObject.GetComponent<csCharacterController>();
	}
	
	public void SetCharAnimState( string _state )
	{
		// Repeats and empty states return early, so the trigger fires only on a change; asking for
		// RIGHT twice triggers once.
		if (mCurrentDirection == _state || _state == string.Empty)
		{
			return;
		}
		
		mCurrentDirection = _state;

		
		
		
		mAnimator.SetTrigger(mCurrentDirection);
	}
}
