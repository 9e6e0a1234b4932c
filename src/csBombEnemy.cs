/*
 * Moves an enemy one grid tile at a time in random directions, claiming each destination through
 * the tile's mBoomItem field so bomb blasts and other movers see it. Update picks a free neighbour
 * and hands the walk to csMonsterNavAni with itself as listener. The "Arrival" callback ends the
 * step, so the next Update picks again. When all four neighbours are blocked it waits one second
 * before searching again. EnemyDie drops a coin worth "300" on its current tile and destroys the
 * enemy.
 */
using UnityEngine;
using System.Collections.Generic;

public class csBombEnemy : csEventReceiver
{
    public csTileController mTileController;
    public csMonsterNavAni mMonsterNav;
    private GameObject mTargetTile;
    private GameObject mAgoTile;
    private bool mIsPlay = false;
    /// <summary>
    /// Grid index of the tile being walked to or stood on. It changes when a step starts, not when
    /// the step ends.
    /// </summary>
    public Vector2 mCurrentTileIndex = Vector2.zero;
    private bool mDirectionRand = false;
    private int mDirRandCount = 0;
    /// <summary>
    /// While this is false the search in Update is skipped. mNextIndexWhileChange sets it back to
    /// true one second after all neighbours were found blocked.
    /// </summary>
    public bool mNextIndexWhile = true;
    private string mDirection = string.Empty;
    private string mAgoDir = string.Empty;
    
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
        int lRandomIndex = 0;
        
	    // A new step is chosen only when no walk is in progress, because mTargetTile stays set
	    // from the start of a step until the Arrival callback.
	    if (mNextIndexWhile && mTargetTile == null)
        {
            while (true)
            {
                Vector2 lPos = Vector2.zero;
            // Random.Range with int bounds excludes the maximum, so this gives 0 to 3: 0 is x+1
            // "right", 1 is y+1 "down", 2 is x-1 "left", 3 is y-1 "up".
            lRandomIndex = UnityEngine.Random.Range(0, 4);
            if (lRandomIndex == 0)
            {
                lPos = new Vector2(mCurrentTileIndex.x + 1f, mCurrentTileIndex.y);
                mDirection = "right";
            }
            else if (lRandomIndex == 1)
            {
                lPos = new Vector2(mCurrentTileIndex.x, mCurrentTileIndex.y + 1f);
                mDirection = "down";
            }
            else if (lRandomIndex == 2)
            {
                lPos = new Vector2(mCurrentTileIndex.x - 1f, mCurrentTileIndex.y);
                mDirection = "left";
            }
            else if (lRandomIndex == 3)
            {
                lPos = new Vector2(mCurrentTileIndex.x, mCurrentTileIndex.y - 1f);
                mDirection = "up";
            }
                GameObject lObj = mTileController.GetGameObjectIndex((int)lPos.x, (int)lPos.y);
                csTileInfo lInfo = lObj.GetComponent<csTileInfo>();
                if (lInfo.mEnableMove && lInfo.mBoomItem == null)
                {
                    mTargetTile = lObj;
                    mIsPlay = true;
                    mCurrentTileIndex = lPos;
                    // The target is claimed as the step starts and the previous tile released, so
                    // the enemy holds the tile it walks to for the whole walk.
                    lInfo.mBoomItem = this.gameObject;
                    if (mAgoTile != null)
                    {
                        mAgoTile.GetComponent<csTileInfo>().mBoomItem = null;
                        mAgoTile = null;
                    }
                    break;
                }
                else
                {
                    // A blocked pick ends the loop only if every neighbour is blocked. Otherwise
                    // the loop draws another random direction, and keeps drawing until a free tile
                    // comes up.
                    int lCount = 0;
                    List<Vector2> lNoPos = new List<Vector2>();
                    lNoPos.Add(new Vector2(mCurrentTileIndex.x + 1f, mCurrentTileIndex.y));
                    lNoPos.Add(new Vector2(mCurrentTileIndex.x - 1f, mCurrentTileIndex.y));
                    lNoPos.Add(new Vector2(mCurrentTileIndex.x, mCurrentTileIndex.y + 1f));
                    lNoPos.Add(new Vector2(mCurrentTileIndex.x, mCurrentTileIndex.y - 1f));

                    for (int i = 0; i < lNoPos.Count; i++)
                    {
                        GameObject lObject = mTileController.GetGameObjectIndex((int)lNoPos[i].x, (int)lNoPos[i].y);
                        csTileInfo lNeighborInfo = lObject.GetComponent<csTileInfo>();
                        if (!lNeighborInfo.mEnableMove || lNeighborInfo.mBoomItem != null)
                        {
                            lCount++;
                        }
                    }
                    if (lCount == 4)
                    {
                        mNextIndexWhile = false;
                        // Invoke calls the method by name after one second, which re-enables the
                        // search.
                        Invoke("mNextIndexWhileChange", 1f);
                        break;
                    }
                }
            }
        }
        // mIsPlay is set only when a step was just claimed, so the move request goes out once per
        // step rather than every frame.
        if (mIsPlay)
        {
            mMonsterNav.MoveAndShowDirection(mCurrentTileIndex, mDirection, this, "Arrival");
            mIsPlay = false;
        }
    }

    private void mNextIndexWhileChange()
    {
        mNextIndexWhile = true;
    }

    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if (_tag == "Arrival")
        {
            mTargetTile.GetComponent<csTileInfo>().mBoomItem = this.gameObject;
            // The arrived-at tile becomes mAgoTile, the tile that is released when the next step
            // is claimed.
            mAgoTile = mTargetTile;
            mTargetTile = null;
            mAgoDir = mDirection;
        }
    }

    public void EnemyDie()
    {
        AudioController.Play("sound_0_25_monster_die");
        // mCurrentTileIndex already points at the destination during a walk, so a coin dropped
        // mid-step lands on that destination tile.
        GameObject lTile = mTileController.GetGameObjectIndex((int)mCurrentTileIndex.x, (int)mCurrentTileIndex.y);
        GameObject lCoin = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Item_Coin_Base");
        lCoin.transform.parent = mTileController.gameObject.transform;
        lCoin.transform.position = lTile.transform.position;
        lTile.GetComponent<csTileInfo>().mCoinObject = lCoin;
        lTile.GetComponent<csTileInfo>().mCoinPrice = "300";
        Destroy(this.gameObject);
    }
}
