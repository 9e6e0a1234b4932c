/*
 * Makes a monster trail behind a leader by stepping into the tile the leader last left. The leader
 * is another csFlowMonster in mFlowMoster or, when that is null, the player. On each step the
 * monster records its own previous tile and facing in mAgoIndex and mAgoDirection. A monster
 * following it reads those values, so monsters can chain into a line. Vector2.zero stands for
 * "none" in both the move target and the indices.
 */
using UnityEngine;

public class csFlowMonster : MonoBehaviour
{
    public GameObject mPlayObject;

    public csPlayGameController mPlayController;
    public csCharacterController mCharController;
    public int mMonsterIndex;
    public Vector2 mMoveToPos = Vector2.zero;
    /// <summary>
    /// Tile this monster left on its last step. A follower reads it as its target.
    /// </summary>
    public Vector2 mAgoIndex = Vector2.zero;
    public Vector2 mCurrentIndex = Vector2.zero;
    public bool mIsPlay;
    public string mCurrentDirection = string.Empty;
    public string mAgoDirection = string.Empty;
    private string mDirection = string.Empty;
    public csFlowMonster mFlowMoster;
    private Vector2 mTargetAgoIndex = Vector2.zero;
    private Animator mThisAnim;
    public csMonsterNavAni mMonNav;
	// Use this for initialization
	void Start ()
    {
        mPlayObject = GameObject.Find("PlayGameController");
        mPlayController = mPlayObject.GetComponent<csPlayGameController>();
        mCharController = mPlayController.mPlayerObject.GetComponent<csCharacterController>();
        mThisAnim = this.gameObject.GetComponentInChildren<Animator>();
        mMonNav = this.gameObject.GetComponent<csMonsterNavAni>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (mIsPlay)
        {
            if (mFlowMoster != null)
            {
                mTargetAgoIndex = mFlowMoster.mAgoIndex;
            }
            else if (mFlowMoster == null)
            {
                mTargetAgoIndex = mCharController.mAgoIndex;
            }
            
            // A new step starts only when the leader's previous tile differs from this monster's
            // tile and no move is pending, meaning mMoveToPos is zero.
            if (!mTargetAgoIndex.Equals(mCurrentIndex) && mMoveToPos.Equals(Vector2.zero))
            {
                if (mFlowMoster != null)
                {
                    if (!mAgoIndex.Equals(mCurrentIndex))
                    {
                        mAgoIndex = mCurrentIndex;
                    }
                }
                else if (mFlowMoster == null)
                {
                    if (!mAgoIndex.Equals(mCurrentIndex))
                    {
                        mAgoIndex = mCurrentIndex;
                    }
                }
                // A zero leader index means the leader has not left a tile yet, so the monster
                // keeps its current tile.
                if (!mTargetAgoIndex.Equals(Vector2.zero))
                {
                    mCurrentIndex = mTargetAgoIndex;
                }
                GameObject lObj = mCharController.mTileController.GetGameObjectIndex((int)mCurrentIndex.x, (int)mCurrentIndex.y);
                mMoveToPos = lObj.transform.position;
                // mDirection still holds the facing taken at the last arrival. On the first step
                // it is empty, so no trigger fires.
                SetAnimation(mDirection);
            }
            
            if (!mMoveToPos.Equals(Vector2.zero))
            {
                // The nav request is sent again every frame while a move is pending.
                mMonNav.MoveAndShowDirection(mCurrentIndex, mDirection);
            }

            if (!mMoveToPos.Equals(Vector2.zero))
            {
                float lDistance = Vector2.Distance(transform.position, mMoveToPos);
                // Arrival counts as within 0.01 units of the tile's world position. The facing is
                // then copied from the leader's last direction.
                if (lDistance <= 0.01f)
                {
                    if (mFlowMoster != null)
                    {
                        mDirection = mFlowMoster.mAgoDirection;
                    }
                    else if (mFlowMoster == null)
                    {
                        mDirection = mCharController.mAgoDirection;
                    }
                    mMoveToPos = Vector2.zero;
                    SetAnimation(mDirection + "_idle");
                    mAgoDirection = mDirection;
                }
            }
        }
	}

    private void SetAnimation(string _Direction)
    {
        // Skipping repeats and empty values keeps the Animator from being re-triggered every frame
        // with the same state.
        if (_Direction == mCurrentDirection || _Direction == string.Empty)
        {
            return;
        }
        mCurrentDirection = _Direction;
        Debug.Log(_Direction);
        mThisAnim.SetTrigger(_Direction);
    }
}
