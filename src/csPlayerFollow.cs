/*
 * Makes a character follow a leader tile by tile. The leader is the player's current tile when
 * mFirst is set, or otherwise the mAgoTarget of the follower ahead. Update queues each new tile
 * the leader reaches in mContainer. TryToMonsterCurrent walks to the oldest queued tile through
 * csCharacterNav and waits for the "MOVEDONE" callback before taking the next step.
 */
using UnityEngine;
using System.Collections.Generic;

public class csPlayerFollow : csCharacterFollow
{
    public csCharacterNav mCharacterNav;
    public csCharacterController mMyCharController;

	// Use this for initialization
	void Start ()
	{
        mDirection = this.gameObject.GetComponent<csMonsterDirection>();
        // The nav components are looked up only when a csMonsterDirection is present, so
        // mCharacterNav stays unset otherwise.
        if (mDirection != null)
        {
            mNavAni = this.gameObject.GetComponent<csMonsterNavAni>();
            mCharacterNav = this.gameObject.GetComponent<csCharacterNav>();
            mDirection.mIsPlaying = false;
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (mIsPlay && mCharacterController != null)
        {
            if (mFirst)
            {
                mCurrentTarget = mCharacterController.mCurrentPlayerTile;
            }
            else
            {
                mCurrentTarget = mTargetFollow.mAgoTarget;
            }
            csTileInfo lCurrentTileInfo = mCurrentTarget.GetComponent<csTileInfo>();
            if (mContainer.Count > 0)
            {
                csTileInfo lInfo = mContainer[mContainer.Count - 1].GetComponent<csTileInfo>();
                // A target equal to the last queued tile is not queued again. Instead, the pending
                // listener, if any, gets mTag once and is then cleared.
                if (lCurrentTileInfo.mTileIndexX == lInfo.mTileIndexX && lCurrentTileInfo.mTileIndexY == lInfo.mTileIndexY)
                {
                    if (mListener != null)
                    {
                        mListener.Listener(mTag, null);
                        mListener = null;
                    }
                }
                else
                {
                    mContainer.Add(lCurrentTileInfo);
                }
            }
            else
            {
                mContainer.Add(lCurrentTileInfo);
            }
            TryToMonsterCurrent();
        }
	}

    public override void Listener(string _tag, Dictionary<string, string> _info)
    {
        if( _tag == "MOVEDONE" )
        {
            mIsMoving = false;

            mMyCharController.SetCharAnimStateDirection();
        }
    }

    public override void TryToMonsterCurrent()
    {
        if (mIsMoving)
        {
            return;
        }

        // Moving needs more than one queued tile. The follower walks to the oldest tile while the
        // newest, the leader's current tile, stays queued, which keeps the follower one tile
        // behind.
        if (mContainer.Count > 1)
        {
            if (mDirection != null)
            {
                mDirection.mIsPlaying = true;
            }
            csTileInfo lInfo = mContainer[0];
            {
                // mAgoTarget takes the previous mTempTarget, and mTempTarget takes the current
                // target. The follower behind reads mAgoTarget as its own target.
                if (mTempTarget != mAgoTarget)
                {
                    mAgoTarget = mTempTarget;
                }
                if (mTempTarget != mCurrentTarget)
                {
                    mTempTarget = mCurrentTarget;
                }
            }
            mContainer.RemoveAt(0);
            mCharacterNav.MoveAndShowDirection(new Vector2(lInfo.mTileIndexX, lInfo.mTileIndexY), string.Empty, this, "MOVEDONE", false);
            // mIsMoving blocks further steps until Listener receives "MOVEDONE".
            mIsMoving = true;
        }
        else
        {
            if (mDirection != null)
            {
                mDirection.mIsPlaying = false;
            }
            mMyCharController.SetCharAnimStateDirection();
        }
    }
}
