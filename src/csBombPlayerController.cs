/*
 * Lets the player character drop timed bombs on the grid and resolves their blasts. A bomb can be
 * placed three ways: with the Space key while csCharacterController.mIsBoom is set, with
 * ActionButton, or with TempBombSet. Each placement queues the tile index, marks the tile's
 * mBoomItem and schedules StartBoomEffect three seconds later. StartBoomEffect takes the oldest
 * queued index, adds the tiles its blast reaches in four directions to mObjList and spawns blast
 * effects. While mIsBoomPlay is set, StartBoom walks mObjList every frame: it breaks objects,
 * kills enemies, drops coins and kills the player on a blasted tile.
 */
using UnityEngine;
using System.Collections.Generic;

public class csBombPlayerController : MonoBehaviour
{
    /// <summary>
    /// Maximum number of bombs that may wait to explode at once. mTempBombCount counts the bombs
    /// currently waiting; it rises on placement and falls when a fuse ends.
    /// </summary>
    public int mBombCount = 1;
    private int mTempBombCount = 0;
    /// <summary>
    /// Queue of placed bomb tile indices. New indices are appended and StartBoomEffect removes
    /// index 0. Every fuse lasts the same three seconds, so the oldest bomb is the one whose timer
    /// fires first.
    /// </summary>
    private List<Vector2> mCurrentPos = new List<Vector2>();
    /// <summary>
    /// Tiles reached by blasts. StartBoomEffect appends to it and StartBoom reads it each frame.
    /// </summary>
    public List<GameObject> mObjList = new List<GameObject>();
    public bool mIsBoomPlay = false;
    /// <summary>
    /// Per-direction flags for the blast walk in StartBoomEffect. A direction stops spreading once
    /// its flag is cleared.
    /// </summary>
    private bool mRight = true;
    private bool mLeft = true;
    private bool mUp = true;
    private bool mDown = true;
    /// <summary>
    /// Fetched in Start. It supplies the player's tile index, the tile controller and the mIsBoom
    /// gate.
    /// </summary>
    private csCharacterController mCharController;
	// Use this for initialization
	void Start ()
	{
        mCharController = this.gameObject.GetComponent<csCharacterController>();
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Keyboard placement and blast processing run only while the character's mIsBoom flag is
        // set.
        if (mCharController.mIsBoom)
        {
            StartBoom();
        }
	}

    /// <summary>
    /// Places a bomb without checking mBombCount. Unlike the other two placement paths, it parents
    /// the bomb under the play controller's map container.
    /// </summary>
    public void TempBombSet()
    {
        GameObject lPlayObject = GameObject.Find("PlayGameController");
        csPlayGameController lPlayGameController = lPlayObject.GetComponent<csPlayGameController>();
        mCurrentPos.Add(mCharController.mCurrentIndex);

        GameObject lBombObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("BombObject");
        // Reads the index just appended at the end of the queue, which is the character's current
        // tile.
        GameObject lObj = mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[mCurrentPos.Count - 1].x, (int)mCurrentPos[mCurrentPos.Count - 1].y);
        lBombObject.transform.parent = lPlayGameController.mMapContainer.transform;
        lBombObject.transform.position = lObj.transform.position;
        lObj.GetComponent<csTileInfo>().mBoomItem = lBombObject;
        // Each placement queues its own Invoke by method name, so several bombs give several
        // pending explosions.
        Invoke("StartBoomEffect", 3f);
        mTempBombCount++;
    }

    private void StartBoom()
    {
        // Space places a bomb only while fewer than mBombCount bombs are waiting. With mBombCount
        // 1, for example, a second press is ignored until the first bomb's timer fires.
        if (mBombCount > mTempBombCount && Input.GetKeyDown(KeyCode.Space))
        {
            mCurrentPos.Add(mCharController.mCurrentIndex);
            GameObject lBombObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("BombObject");
            GameObject lObj = mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[mCurrentPos.Count - 1].x, (int)mCurrentPos[mCurrentPos.Count - 1].y);
            lBombObject.transform.position = lObj.transform.position;
            lObj.GetComponent<csTileInfo>().mBoomItem = lBombObject;
            Invoke("StartBoomEffect", 3f);
            mTempBombCount++;
        }

        // While mIsBoomPlay is set, every tile in mObjList is rechecked each frame, so an enemy or
        // the player standing on a listed tile on any of those frames is hit.
        if (mIsBoomPlay)
        {
            for (int i = 0; i < mObjList.Count; i++)
            {
                if (mObjList[i] != null)
                {

                    if (mObjList[i].GetComponent<csTileInfo>().mBoomItem != null)
                    {
                        GameObject lBoom = mObjList[i].GetComponent<csTileInfo>().mBoomItem;
                        // Bombs lying in the blast are skipped, so they are neither destroyed nor
                        // treated as enemies.
                        if (lBoom.name != "BombObject(Clone)")
                        {
                            string lBoomName = lBoom.name;
                            // The last character of the occupant's name picks the case. Names
                            // ending in 'r', such as the flower object below, are breakable
                            // objects that are destroyed and may leave a coin. Every other
                            // non-bomb occupant is treated as a csBombEnemy.
                            if (lBoomName[lBoomName.Length - 1] == 'r')
                            {
                                if (lBoomName == "EVENT_object_name_8_8_flower")
                                {
                                    // The flower's 500 coin is given once per save. The
                                    // "Map_1_5_CoinBox" value in csPlayerSecure is set to "Y" on
                                    // the first break, so later breaks skip the coin.
                                    string lGet = csPlayerSecure.GetInstance().GetString("Map_1_5_CoinBox");
                                    if (lGet != "Y")
                                    {
                                        csPlayerSecure.GetInstance().SetString("Map_1_5_CoinBox", "Y");
                                        csTileInfo lInfo = mObjList[i].GetComponent<csTileInfo>();
                                        GameObject lObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Item_Coin_Base");
                                        lObj.transform.parent = mCharController.mTileController.gameObject.transform;
                                        lObj.transform.position = lInfo.gameObject.transform.position;
                                        lInfo.mCoinObject = lObj;
                                        lInfo.mCoinPrice = "500";
                                    }
                                }
                                else
                                {
                                    // Range(0, 5) gives 0 to 4, so the value 2 means a one-in-five
                                    // chance of a 100 coin.
                                    int lRandMoney = UnityEngine.Random.Range(0, 5);
                                    if (lRandMoney == 2)
                                    {
                                        csTileInfo lInfo = mObjList[i].GetComponent<csTileInfo>();
                                        GameObject lObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Item_Coin_Base");
                                        lObj.transform.parent = mCharController.mTileController.gameObject.transform;
                                        lObj.transform.position = lInfo.gameObject.transform.position;
                                        lInfo.mCoinObject = lObj;
                                        lInfo.mCoinPrice = "100";
                                    }
                                }
                                // Destroy takes effect at the end of the frame. After that,
                                // Unity's equality makes the tile's mBoomItem compare equal to
                                // null, so the object is not handled again.
                                Destroy(mObjList[i].GetComponent<csTileInfo>().mBoomItem);
                            }
                            else
                            {
                                lBoom.GetComponent<csBombEnemy>().EnemyDie();
                                // The tile is released at once, so the same enemy is not handled
                                // again on a later frame.
                                mObjList[i].GetComponent<csTileInfo>().mBoomItem = null;
                            }
                            
                        }
                    }
                    // Compares the blasted tile's grid index with the character's index, so
                    // standing on any listed tile kills the player.
                    if (new Vector2(mObjList[i].GetComponent<csTileInfo>().mTileIndexX, mObjList[i].GetComponent<csTileInfo>().mTileIndexY).Equals(mCharController.mCurrentIndex))
                    {
                        mCharController.CharacterDie("Default", 0.5f, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs by Invoke three seconds after a placement. It frees one slot under mBombCount and sets
    /// mIsBoomPlay so that StartBoom starts processing.
    /// </summary>
    private void StartBoomEffect()
    {
        mTempBombCount--;
        mIsBoomPlay = true;
        // The bomb's own tile is always added, so a blast of any power hits the tile the bomb lay
        // on.
        mObjList.Add(mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[0].x, (int)mCurrentPos[0].y));

        // Blast range comes from the saved "BombFireCount" value and defaults to 1 when that value
        // is empty. int.Parse throws a FormatException on text that is not a number.
        string lPowerStr = csPlayerSecure.GetInstance().GetString("BombFireCount");
        int lPower = 1;
        if (lPowerStr != string.Empty)
        {
            lPower = int.Parse(lPowerStr);
        }

        mLeft = true;
        mRight = true;
        mUp = true;
        mDown = true;
        // Grows the blast one ring at a time in all four directions. A free walkable tile is added
        // and the spread continues. An occupied tile is added, and it stops the spread unless its
        // occupant is an enemy or another bomb. A non-walkable empty tile is not added and stops
        // the spread. Example with power 3 to the right: x+1 is empty and x+2 holds a flower, so
        // x+1 and x+2 are added and x+3 is never reached.
        for (int i = 1; i <= lPower; i++ )
        {
            GameObject lTempObj = null;
            csTileInfo lInfo = null;
            if (mRight)
            {
                lTempObj = mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[0].x + i, (int)mCurrentPos[0].y);
                lInfo = lTempObj.GetComponent<csTileInfo>();
                if (lInfo.mBoomItem == null && lInfo.mEnableMove)
                {
                    mObjList.Add(mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[0].x + i, (int)mCurrentPos[0].y));
                }
                else if (lInfo.mBoomItem != null)
                {
                    mObjList.Add(mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[0].x + i, (int)mCurrentPos[0].y));
                    if (lInfo.mBoomItem.GetComponent<csBombEnemy>() == null && lInfo.mBoomItem.name != "BombObject(Clone)")
                    {
                        mRight = false;
                    }
                }
                else
                {
                    mRight = false;
                }
            }
            if (mUp)
            {
                lTempObj = mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[0].x, (int)mCurrentPos[0].y + i);
                lInfo = lTempObj.GetComponent<csTileInfo>();
                if (lInfo.mBoomItem == null && lInfo.mEnableMove)
                {
                    mObjList.Add(mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[0].x, (int)mCurrentPos[0].y + i));
                }
                else if (lInfo.mBoomItem != null)
                {
                    mObjList.Add(mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[0].x, (int)mCurrentPos[0].y + i));
                    if (lInfo.mBoomItem.GetComponent<csBombEnemy>() == null && lInfo.mBoomItem.name != "BombObject(Clone)")
                    {
                        mUp = false;
                    }
                }
                else
                {
                    mUp = false;
                }
            }
            
            if (mLeft)
            {
                lTempObj = mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[0].x - i, (int)mCurrentPos[0].y);
                lInfo = lTempObj.GetComponent<csTileInfo>();
                if (lInfo.mBoomItem == null && lInfo.mEnableMove)
                {
                    mObjList.Add(mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[0].x - i, (int)mCurrentPos[0].y));
                }
                else if (lInfo.mBoomItem != null)
                {
                    mObjList.Add(mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[0].x - i, (int)mCurrentPos[0].y));
                    if (lInfo.mBoomItem.GetComponent<csBombEnemy>() == null && lInfo.mBoomItem.name != "BombObject(Clone)")
                    {
                        mLeft = false;
                    }
                }
                else
                {
                    mLeft = false;
                }
            }
            if (mDown)
            {
                lTempObj = mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[0].x, (int)mCurrentPos[0].y - i);
                lInfo = lTempObj.GetComponent<csTileInfo>();
                if (lInfo.mBoomItem == null && lInfo.mEnableMove)
                {
                    mObjList.Add(mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[0].x, (int)mCurrentPos[0].y - i));
                }
                else if (lInfo.mBoomItem != null)
                {
                    mObjList.Add(mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[0].x, (int)mCurrentPos[0].y - i));
                    if (lInfo.mBoomItem.GetComponent<csBombEnemy>() == null && lInfo.mBoomItem.name != "BombObject(Clone)")
                    {
                        mDown = false;
                    }
                }
                else
                {
                    mDown = false;
                }
            }
        }
        // Drops the index just used, so the next fuse to fire reads the following bomb's tile.
        mCurrentPos.RemoveAt(0);
        if (mCharController.mIsBoom)
        {
            // Each walkable tile in mObjList gets a BombEffect, which is handed this controller
            // and the tile's info.
            for (int i = 0; i < mObjList.Count; i++)
            {
                if (mObjList[i] != null)
                {
                    csTileInfo lInfo = mObjList[i].GetComponent<csTileInfo>();
                    if (lInfo.mEnableMove)
                    {
                        GameObject lObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("BombEffect");
                        lObj.transform.position = mObjList[i].transform.position;
                        csEvent_1_5_BombEffect lBombEffectScript = lObj.GetComponent<csEvent_1_5_BombEffect>();
                        lBombEffectScript.mCharController = this;
                        lBombEffectScript.mTIleInfo = lInfo;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Uses the same placement and limit check as the Space key path, adds a placement sound, and
    /// does not depend on mIsBoom.
    /// </summary>
    public void ActionButton()
    {
        if (mBombCount > mTempBombCount)
        {
            AudioController.Play("sound_2_42_pick_up_set_down");
            mCurrentPos.Add(mCharController.mCurrentIndex);
            GameObject lBombObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("BombObject");
            GameObject lObj = mCharController.mTileController.GetGameObjectIndex((int)mCurrentPos[mCurrentPos.Count - 1].x, (int)mCurrentPos[mCurrentPos.Count - 1].y);
            lBombObject.transform.position = lObj.transform.position;
            lObj.GetComponent<csTileInfo>().mBoomItem = lBombObject;
            Invoke("StartBoomEffect", 3f);
            mTempBombCount++;
        }
    }
}
