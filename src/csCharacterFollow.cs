/*
 * Moves a companion after the player in one of two modes, chosen each frame by mIsPlay and
 * mNyangkkoPlay. In tile mode it keeps a trail of its leader's tiles in mContainer. It walks that
 * trail one tile at a time through csMonsterNavAni and waits for MOVEDONE before the next step. In
 * free mode it glides after the character's transform, staying behind its facing.
 */
using System.Collections.Generic;
using UnityEngine;

public class csCharacterFollow : csEventReceiver
{
	public csMonsterDirection mDirection;
	public csMonsterNavAni mNavAni;
	public csCharacterController mCharacterController;

	public List<csTileInfo> mContainer = new List<csTileInfo>();
	public Vector2 mCurrentIndex = Vector2.zero;
	public string mTag = string.Empty;
	public bool mIsPlay = false;
	public Vector2 mTargetPos = Vector2.zero;
	private Vector2 mTempPos = new Vector2(1f, 1f);
	public csCharacterFollow mTargetFollow;
	public bool mFirst;
	public bool mFirstMove;
	public csEventReceiver mListener;
	public bool mIsMoving;
	public bool mNyangkkoPlay;
	private csCharacterNyangkkoController mCharacter;
	private bool mTest;
	public GameObject mCurrentTarget;
	public GameObject mTempTarget;
	public GameObject mAgoTarget;


	/// <summary>
	/// Needs a PlayGameController object in the scene whose player carries both controllers;
	/// mCharacter is read on every free-mode frame.
	/// </summary>
	void Start () 
	{
		mNavAni = gameObject.GetComponent<csMonsterNavAni>();
		GameObject _PlayObject = GameObject.Find("PlayGameController");
		csPlayGameController playcontroller = _PlayObject.GetComponent<csPlayGameController>();
		mCharacterController = playcontroller.mPlayerObject.GetComponent<csCharacterController>();
		mCharacter = mCharacterController.gameObject.GetComponent<csCharacterNyangkkoController>();
	}

	void Update () 
	{
		if(mIsPlay)
		{
			if (mFirst)
			{
				mCurrentTarget = mCharacterController.mCurrentPlayerTile;
			}
			else
			{
				// mAgoTarget of the follower ahead is the tile it last stepped from, so followers
				// form a chain.
				mCurrentTarget = mTargetFollow.mAgoTarget;
			}

			if (mCurrentTarget != null)
			{
				csTileInfo t = mCurrentTarget.GetComponent<csTileInfo>();

				// A tile is appended only when it differs from the newest entry, so a leader
				// standing still adds nothing.
				if (mContainer.Count > 0)
				{
					csTileInfo _TileInfo = mContainer[mContainer.Count-1].GetComponent<csTileInfo>();
					if (t.mTileIndexX == _TileInfo.mTileIndexX && t.mTileIndexY == _TileInfo.mTileIndexY)
					{
						mCurrentIndex = new Vector2(t.mTileIndexX,t.mTileIndexY);
						// The listener is told once, when the leader's tile is already the end of
						// the trail, and is then dropped.
						if (mListener != null)
						{
							mListener.Listener(mTag,null);
							mListener = null;
						}
						// A step that ended without MOVEDONE frees the next one; a step under way is
						// never cut short.
						if (mContainer.Count > 1 && mNavAni.mMoveToPos.Equals(Vector2.zero))
							mIsMoving = false;
					}
					else
					{
						mContainer.Add(t);
					}
				}
				else
				{
					mContainer.Add(t);
				}
			}

			TryToMonsterCurrent ();
		}

		else if (mNyangkkoPlay)
		{
			// The trail and any tile step from before the slide are given up, so tile following
			// takes the trail up afresh when it resumes.
			mContainer.Clear();
			mIsMoving = false;
			if (mCharacter.mInputString != "Default" || mCharacter.mIsJump){
			mTargetPos = mCharacter.gameObject.transform.position;

			if (mCharacter.mCurrCharDirection == "RIGHT")
			{
				if (mFirst)
				{
					// Example: a character at x = 2 facing RIGHT puts the first follower's goal at
					// x = 1.7 and later followers at x = 1.38.
					mTargetPos.x -= 0.3f;

				}
				else
				{
					mTargetPos.x -= 0.62f;
				}
			}
			else
			{
				if (mFirst)
				{
					mTargetPos.x += 0.3f;
				}
				else
				{
					mTargetPos.x += 0.62f;
				}
			}
			mNavAni.SetCharAnimState(mCharacter.mCurrCharDirection);
			mTempPos = mTargetPos;
			// Only x follows the character; y stays the follower's own, while mTempPos keeps the
			// character's y for the stop test.
			mTargetPos.y = gameObject.transform.position.y;
		}
		else if (mCharacter.mInputString == "Default" && !mCharacter.mIsJump)
		{
				mNavAni.SetCharAnimState(mCharacter.mCurrCharDirection + "_idle");
		}



			if (!mTargetPos.Equals(Vector2.zero))
			{
				transform.position = Vector2.MoveTowards(transform.position, mTargetPos, Time.deltaTime * 5f);
				Vector3 p = transform.position;
				// z is set equal to y after each move.
				p.z = p.y;
				transform.position = p;
			}
			float stop = 0.5f;
			
			// Within 0.5 of mTempPos the goal is cleared, and movement stops until later input
			// sets a new one.
			if (Vector2.Distance (gameObject.transform.position, mTempPos) <= stop)
			{
				mTargetPos = Vector2.zero;
			}
		}

		else if (mTest)
		{

		}
	}
	
	public virtual void TryToMonsterCurrent()
	{
		if (mIsMoving)
		{
			return;
		}

		// At least two entries are needed: the front one is taken, and the newest stays as the
		// leader's current tile.
		if (mContainer.Count > 1)
		{
			csTileInfo _next = mContainer[0];
			// Recorded before removal so the follower behind can use it as its own target.
			mAgoTarget = mContainer[0].gameObject;
			mContainer.RemoveAt(0);
			mNavAni.FollowMove (new Vector2(_next.mTileIndexX, _next.mTileIndexY), string.Empty, this, "MOVEDONE");
			mIsMoving = true;
		}
		else
		{
			if(!mNavAni.mCurrentDirection.Contains("_idle"))
				mNavAni.SetCharAnimState(mNavAni.mCurrentDirection + "_idle");
		}
	}

	public override void Listener (string _tag, Dictionary<string, string> _info)
	{
		base.Listener (_tag, _info);
		if (_tag == "MOVEDONE")
		{
			mIsMoving = false;
		}
	}
}
