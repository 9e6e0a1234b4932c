/*
 * Walks a character along a tile path and keeps its Animator facing the way it moves.
 * MoveAndShowDirection asks csTileController for a path from mStartPosition to a target tile.
 * FindPathNextPosition receives that path and starts the walk, and Update then moves node by node.
 * At the last node it plays the "_idle" state for the requested direction, records the tile as the
 * new start and calls the listener once with its tag. FollowMove skips path finding and heads
 * straight for one tile.
 */
using UnityEngine;
using System.Collections.Generic;

public class csMonsterNavAni : MonoBehaviour
{
    public csTileController mTileController;
    public GameObject mStartPosition;
    public csPlayGameController mPlayGameController;
    public GameObject mNextPosition;
    private bool mIsCalPath = false;
    private bool mIsMove = false;
    public csEventReceiver mListener;
    public Animator mAnimator;

    /// <summary>
    /// Remaining path nodes after the one currently being walked to. Update takes them from the
    /// front.
    /// </summary>
    public List<PathNode> mTempPathContainer = new List<PathNode>();
    public Vector2 mMoveToPos = Vector2.zero;

    public Vector2 mAgoPos = Vector2.zero;
    /// <summary>
    /// Movement speed in world units per second.
    /// </summary>
    public float mSpeed = 1.5f;
    /// <summary>
    /// Last Animator trigger set, kept so repeats can be skipped. It starts as "DOWN".
    /// </summary>
    public string mCurrentDirection = "DOWN";
    public Vector2 mTargetPos = Vector2.zero;

    public string mListenerTag = string.Empty;
    /// <summary>
    /// Facing used for the idle state at the end of a walk. An empty value skips the idle trigger.
    /// </summary>
    public string mResultDirection = "UP";
    public Vector2 mResultVector = Vector2.zero;

    public string mWalkSoundString = string.Empty;

    void Start()
    {
        mPlayGameController = GameObject.Find("PlayGameController").GetComponent<csPlayGameController>();

        {
            csMonster lScript = this.gameObject.GetComponent<csMonster>();
            if (lScript != null)
            {
                lScript.mPlayerObject = mPlayGameController.mPlayerObject;
            }
        }

        mAnimator = this.gameObject.GetComponentInChildren<Animator>();
    }

    void Update()
    {
        if (!mIsMove)
        {
            return;
        }
        if (!mMoveToPos.Equals(Vector2.zero))
        {
            // MoveTowards never overshoots, so the position eventually equals mMoveToPos exactly
            // and the exact equality check below can fire.
            transform.position = Vector2.MoveTowards(this.transform.position, mMoveToPos, Time.deltaTime * mSpeed);
            {
                Vector3 lPos = this.transform.position;
                // Copying y into z gives a depth value that follows the vertical position.
                lPos.z = lPos.y;
                this.transform.position = lPos;
            }

            float lDirectionX = mMoveToPos.x - this.transform.position.x;
            float lDirectionY = mMoveToPos.y - this.transform.position.y;
            string lDirection = string.Empty;
            // Facing follows the larger axis of the remaining offset. For example, an offset of
            // (0.3, -0.8) gives "DOWN". Equal magnitudes give an empty string, and
            // SetCharAnimState then leaves the facing alone.
            if( Mathf.Abs(lDirectionX) > Mathf.Abs(lDirectionY) )
            {
                if( lDirectionX > 0f )
                {
                    lDirection = "RIGHT";
                }
                else
                {
                    lDirection = "LEFT";
                }
            }
            else if( Mathf.Abs(lDirectionX) < Mathf.Abs(lDirectionY) )
            {
                if( lDirectionY > 0f )
                {
                    lDirection = "UP";
                }
                else
                {
                    lDirection = "DOWN";
                }
            }

            SetCharAnimState(lDirection);
        }
        if (this.transform.position.x == mMoveToPos.x)
        {
            if (this.transform.position.y == mMoveToPos.y)
            {
                // Each node reached becomes the new start, so a path requested mid-walk begins
                // from the last node reached.
                mStartPosition = mNextPosition;
                if (mTempPathContainer.Count > 0)
                {
                    mAgoPos = mMoveToPos;
                    mMoveToPos = Vector2.zero;
                    PathNode lPathNode = mTempPathContainer[0];
                    mNextPosition = lPathNode.mGameObject;
                    mMoveToPos = mNextPosition.transform.position;
                    mTempPathContainer.RemoveAt(0);
                    if( mWalkSoundString != string.Empty )
                    {
                        AudioController.Play(mWalkSoundString);
                    }
                }
                else
                {
                    mMoveToPos = Vector2.zero;
                    mIsMove = false;
                    if (mResultDirection != string.Empty)
                    {
                        string lDirectionState = mResultDirection + "_idle";
                        SetCharAnimState(lDirectionState);
                    }
                    // The start becomes the result tile given to MoveAndShowDirection or
                    // FollowMove, so the next path search starts there.
                    GameObject lGameObject = mTileController.GetGameObjectIndex((int)mResultVector.x, (int)mResultVector.y);
                    mStartPosition = lGameObject;

                    if (mListener != null)
                    {
                        // Listener and tag are copied and cleared before the call, so a new move
                        // requested from inside the callback keeps the listener it sets.
                        csEventReceiver lScript = mListener;
                        string lListenerTag = mListenerTag;
                        mListener = null;
                        mListenerTag = string.Empty;

                        lScript.Listener(lListenerTag, null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Callback for GetFindPath. The first node is skipped and the rest are queued. A path of one
    /// node or none leaves mIsMove unchanged and makes no listener call.
    /// </summary>
    public void FindPathNextPosition(List<PathNode> _path)
    {
        mIsCalPath = false;
        mTempPathContainer.Clear();
        for (int i = 0; i < _path.Count; i++)
        {
            if (i == 0)
            {
                continue;
            }
            else
            {
                mTempPathContainer.Add(_path[i]);
            }
        }

        if (mTempPathContainer.Count > 0)
        {
            PathNode lPathNode = mTempPathContainer[0];
            mNextPosition = lPathNode.mGameObject;
            mMoveToPos = mNextPosition.transform.position;
            // mAgoPos holds the world position the walk started from. Later steps set it to the
            // node just reached.
            mAgoPos = this.gameObject.transform.position;
            mTempPathContainer.RemoveAt(0);
            mIsMove = true;
        }
    }

    /// <summary>
    /// Stores the end-of-walk facing, listener and tag before requesting the path, because they are
    /// only read when the walk finishes.
    /// </summary>
    public void MoveAndShowDirection(Vector2 _pos, string _direction, csEventReceiver _listener = null, string _tag = "")
    {
        mResultVector = _pos;
        mResultDirection = _direction;
        mListener = _listener;
        mListenerTag = _tag;

        GameObject lGameObj = mTileController.GetGameObjectIndex((int)_pos.x, (int)_pos.y);

        mTileController.GetFindPath(mStartPosition, lGameObj, FindPathNextPosition, this.name);
        mIsCalPath = true;
    }

    /// <summary>
    /// Moves in a straight line to the tile's world position without a path search. Arrival is
    /// handled by the same code in Update.
    /// </summary>
    public void FollowMove(Vector2 _pos, string _direction, csEventReceiver _listener = null, string _tag = "")
    {
        mResultVector = _pos;
        mResultDirection = _direction;
        mListener = _listener;
        mListenerTag = _tag;

        GameObject lGameObj = mTileController.GetGameObjectIndex((int)_pos.x, (int)_pos.y);
        mMoveToPos = lGameObj.transform.position;
        mIsMove = true;
    }

    public void SetStartPositionTile(GameObject _startTile)
    {
        mStartPosition = _startTile;
    }

    /// <summary>
    /// Sets an Animator trigger only when the state differs from the last one, so per-frame calls
    /// with the same facing do not re-trigger.
    /// </summary>
    public void SetCharAnimState(string _state)
    {
        if (mCurrentDirection.Equals(_state) || _state == string.Empty)
        {
            return;
        }

        mCurrentDirection = _state;
        mAnimator.SetTrigger(mCurrentDirection);
    }
}
