/*
 * Walks a monster tile by tile along paths requested from csTileController, chasing either the
 * player's current tile or a tile set through MoveToCurrentPos. TryToMove asks for a path,
 * FindPathNextPosition queues a few nodes from the result, and Update moves toward mMoveToPos,
 * takes the next node on arrival and requests more when the queue runs low. When a listener-set
 * target is reached with an empty queue, the listener is notified once with the stored tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csMonsterNav : MonoBehaviour 
{
	/// <summary>
	/// Vector2.zero means there is no current waypoint; Update then calls TryToMove instead of
	/// moving.
	/// </summary>
	public Vector2 		mMoveToPos = Vector2.zero;
	public float 		mSpeed = 3;

	public csTileController 	mTileController;
	public GameObject 			mStartPosition;
	public GameObject 			mNextPosition;
	
	public Vector2 				mCurrentIndex = Vector2.zero;
	public List<PathNode> 		mTempPathContainer = new List<PathNode>();
	public csPlayGameController mPlayGameController;
	public csCharacterController mPlayerController;
	
	public bool 	mCharFollowStop;
	public GameObject	mEndTileObj_1;
	public GameObject	mEndTileObj_2;
	public int 		mFindPathOffset = 3;
	public string mCurrentDirection = "front";
	public string 	mSoundStaring = string.Empty;

	private 	GameObject 	mTargetTile;
	private 	string 	mTag = string.Empty;
	private 	csEventReceiver 	mListener;
	/// <summary>
	/// Set while a path request is outstanding, so TryToMove starts no other request until
	/// FindPathNextPosition runs.
	/// </summary>
	private 	bool 	mIsCalPath = false;
	
	void Start () 
	{
		mPlayGameController = GameObject.Find ("PlayGameController").GetComponent<csPlayGameController>();
		mPlayerController = mPlayGameController.mPlayerObject.GetComponent<csCharacterController>();
		
		TryToMove();

		if (mSoundStaring != string.Empty) {
			AudioController.Play (mSoundStaring);
		}
	}
	
	void Update() 
	{
		if(mMoveToPos.Equals(Vector2.zero) == false)
		{
			transform.position = Vector2.MoveTowards (transform.position, mMoveToPos, Time.deltaTime * mSpeed); 
			
			Vector3 position = transform.position;
			// z follows y after every step.
			position.z = position.y;
			transform.position = position;

			// Animator
			float directionToX = (mMoveToPos.x - transform.position.x);
			float directionToY = (mMoveToPos.y - transform.position.y);

			// The larger axis of the remaining offset picks the facing; when both are equal, the
			// previous direction stays.
			if(Mathf.Abs (directionToX) > Mathf.Abs (directionToY))
			{
				if(directionToX > 0)
				{
					mCurrentDirection = "RIGHT";
				}
				else if(directionToX < 0)
				{
					mCurrentDirection = "LEFT";
				}
			}
			else if(Mathf.Abs (directionToX) < Mathf.Abs (directionToY) )
			{
				if(directionToY > 0)
				{
					mCurrentDirection = "UP";
				}
				else if(directionToY < 0)
				{
					mCurrentDirection = "DOWN";
				}
			}
		}
		else
		{
			TryToMove();
		}
		
		// Next 로 위치 이동
		if(transform.position.x == mMoveToPos.x)
		{
			if(transform.position.y == mMoveToPos.y)
			{
				mMoveToPos = Vector2.zero;
				mStartPosition = mNextPosition;
				
				if(mTempPathContainer.Count > 0)
				{
					PathNode path = mTempPathContainer[0];
					mNextPosition = path.mGameObject;
					mCurrentIndex = new Vector2(mNextPosition.GetComponent<csTileInfo>().mTileIndexX, mNextPosition.GetComponent<csTileInfo>().mTileIndexY);
					mMoveToPos = mNextPosition.transform.position;
					mTempPathContainer.RemoveAt(0);
					
					// Dropping below mFindPathOffset queued nodes triggers a new request, so the
					// queue is refilled before the monster runs out of waypoints.
					if(mTempPathContainer.Count < mFindPathOffset)
					{
						TryToMove();
					}
				}
				else
				{
					if(mStartPosition == mTargetTile)
					{
						csTileInfo info = mTargetTile.GetComponent<csTileInfo>();

						if(mListener != null)
						{
							csEventReceiver listener = mListener;
							string tag = mTag;
							GameObject currentTile = mTargetTile;

							// Fields are cleared before the callback, so the listener can set a
							// new target from inside Listener without it being wiped afterwards.
							mListener = null;
							mTag = string.Empty;
							mTargetTile = null;

							listener.Listener(tag, null);
						}
					}
					else
					{
						TryToMove();
					}
				}
			}
		}
	}
	
	public void TryToMove()
	{
		// start Check
		
		csTileInfo tileInfo = mStartPosition.GetComponent<csTileInfo>();
		csTileInfo playerTile = mPlayerController.mCurrentPlayerTile.GetComponent<csTileInfo>();
		
		if(mIsCalPath == false)
		{
			mIsCalPath = true;
			if(mTempPathContainer.Count == 0)
			{
				// A pending listener target takes priority over the player's current tile.
				GameObject target = (mListener != null) ? mTargetTile : mPlayerController.mCurrentPlayerTile;
				mTileController.GetFindPath(mStartPosition, target, FindPathNextPosition, name);
			}
			else
			{
				// With nodes already queued, the search starts from the last queued node, so the
				// new nodes continue the existing chain.
				PathNode node = mTempPathContainer[mTempPathContainer.Count - 1];
				GameObject target = (mListener != null) ? mTargetTile : mPlayerController.mCurrentPlayerTile;

				mTileController.GetFindPath(node.mGameObject, target, FindPathNextPosition, name);
			}
		}
	}
	
	public void FindPathNextPosition(List<PathNode> _path)
	{
		mIsCalPath = false;
		
		int queuedCount = 0;
		
		// Node 0 is the search start and is skipped, and at most mFindPathOffset nodes are
		// appended: with the default of 3 and a path A,B,C,D,E, the queue gains B,C,D.
		for(int i = 0; i < _path.Count; i++)
		{
			if(i == 0)
				continue;
			
			if(queuedCount >= mFindPathOffset)
				break;
			
			queuedCount++;
			mTempPathContainer.Add (_path[i]);
		}
		
		// When idle, the first queued node becomes the waypoint at once: B is taken, leaving C,D
		// in the queue.
		if(mMoveToPos.Equals (Vector2.zero) && mTempPathContainer.Count > 0)
		{
			PathNode node = mTempPathContainer[0];
			mNextPosition = node.mGameObject;
			mMoveToPos = mNextPosition.transform.position;
			mTempPathContainer.RemoveAt(0);
		}
	}

	void OnDisable()
	{
		if(mSoundStaring != string.Empty && AudioController.IsPlaying (mSoundStaring)) {
			AudioController.Stop (mSoundStaring);
		}
	}
	
	public void MoveToCurrentPos(GameObject _currentTile, csEventReceiver _listener = null, string _tag = "")
	{
		// 이동 시킬 위치 
		csTileInfo currentTile = _currentTile.transform.GetComponent<csTileInfo>();

		Debug.Log ("mStartPosition =" + _tag + "= mTargetTile :" + currentTile.mTileIndexX + "=" + currentTile.mTileIndexY);
		
		mListener = _listener;
		mTag = _tag;

		mTargetTile = _currentTile;

		TryToMove();
	}
	
	/// <summary>
	/// Dropping the target and listener makes later TryToMove calls chase the player's tile again;
	/// nodes already queued are still walked.
	/// </summary>
	public void ReorderAttackPlayer()
	{
		mListener = null;
		mTag = string.Empty;

		mTargetTile = null;
	}
}
