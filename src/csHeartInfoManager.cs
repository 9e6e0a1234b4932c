/*
 * Keeps a heart count capped at mMaxCount and refills one heart each time a countdown of
 * mCoolDelayHP one-second ticks runs out. CustomInit is called once by GetInstance; it restores
 * the countdown and starts UpdateLoopFunc every second. The countdown is also saved under QuitTime
 * on pause or quit and read back on first focus. DataRefreshFromServer grants hearts for the
 * server time passed since the stored server time, then rebases that time and the countdown. All
 * values are kept as strings in csPlayerSecure.
 */
using System;
using UnityEngine;
using System.Collections;

public class csHeartInfoManager : MonoBehaviour
{
    public static csHeartInfoManager _instance = null;

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    #region SINGLETON PATTERN
    public static csHeartInfoManager GetInstance()
    {
        if(_instance == null)
        {
            GameObject container = new GameObject("HeartInfoManager");
            container.AddComponent<csHeartInfoManager>();
            _instance = container.GetComponent<csHeartInfoManager>();
            _instance.CustomInit();
        }

        return _instance;
    }
    #endregion

    /// <summary>
    /// Ticks per heart, and also the span of server time that earns one heart.
    /// </summary>
    private int mCoolDelayHP = 600;

    /// <summary>
    /// Ticks left until the next heart.
    /// </summary>
    private int mCount = 600;
    public int mMaxCount = 5;
    private bool mIsFocusRestored = false;

    /// <summary>
    /// Restores the countdown saved on the last pause or quit as the program first gets the focus;
    /// later focus changes keep the live countdown. An unsaved value reads as 0, which triggers a
    /// refill on the next tick.
    /// </summary>
    private void OnApplicationFocus()
    {
        if(mIsFocusRestored)
        {
            return;
        }
        mIsFocusRestored = true;

        string countString = csPlayerSecure.GetInstance().GetString("QuitTime");

        if(countString == string.Empty)
        {
            countString = "0";
        }

        mCount = int.Parse(countString);
    }

    private void OnApplicationPause()
    {
        string count = mCount.ToString();
        csPlayerSecure.GetInstance().SetString("QuitTime", count);
    }

    private void OnApplicationQuit()
    {
        string count = mCount.ToString();
        csPlayerSecure.GetInstance().SetString("QuitTime", count);
    }

    public void CustomInit()
    {
        // Restores the value UpdateLoopFunc saves on each tick. If nothing is saved, the countdown
        // starts full.
        string currentCheckTimerCount = csPlayerSecure.GetInstance().GetString("CurrentCheckTimerCount");

        if(currentCheckTimerCount == string.Empty)
        {
            mCount = mCoolDelayHP;
        }
        else
        {
            mCount = int.Parse(currentCheckTimerCount);
        }

        // Starts the one-second tick immediately. This runs only from GetInstance, so the loop is
        // started once.
        InvokeRepeating("UpdateLoopFunc", 0.0f, 1.0f);
    }

    // Update is called once per frame
    void Update ()
    {
	
	}

    public string GetHeartCount()
    {
         // A missing count is stored as mMaxCount, so a new player starts full.
         string currentUserHeartCount = csPlayerSecure.GetInstance().GetString("CurrentUserHeartCount");

        if(currentUserHeartCount == string.Empty)
        {
            csPlayerSecure.GetInstance().SetString("CurrentUserHeartCount", mMaxCount.ToString());
            currentUserHeartCount = mMaxCount.ToString();
        }

        return currentUserHeartCount;
    }

    public void AddHeartCount(string _count)
    {
        Debug.Log("Dana AddHeartCount" + _count);

        string currentUserHeartCount = GetHeartCount();

        int nAddCount = int.Parse(_count) + int.Parse(currentUserHeartCount);

        SetHeartCount(nAddCount.ToString());
    }

    private void SetHeartCount(string _count)
    {
        csPlayerSecure.GetInstance().SetString("CurrentUserHeartCount",_count);
    }
    
    /// <summary>
    /// Clamps at zero: 2 hearts minus "3" saves "0".
    /// </summary>
    public void SubHeartCount(string _count)
    {
        string currentUserHeartCount = GetHeartCount();

        int nCount = int.Parse(currentUserHeartCount);

        nCount -= int.Parse(_count);

        if(nCount < 0)
        {
            nCount = 0;
        }

        SetHeartCount(nCount.ToString());
    }

    private void UpdateLoopFunc()
    {
        string currentUserCount = GetHeartCount();

        int nHeartCount = int.Parse(currentUserCount);

        // While hearts are full, the countdown is held at its full value and is not saved.
        if(nHeartCount >= mMaxCount)
        {
            mCount = mCoolDelayHP;
            return;
        }
        mCount--;

        // Saved each tick under CurrentCheckTimerCount, which CustomInit reads back on the next
        // start.
        csPlayerSecure.GetInstance().SetString("CurrentCheckTimerCount", mCount.ToString());


        if (mCount <= 0)
        {
         
            mCount = mCoolDelayHP;

            string currentTimeFromServer = csPlayerSecure.GetInstance().GetString("CurrentTimerFromServer");

            // Moves the stored server time forward by one heart's span only when one is stored, so
            // the next DataRefreshFromServer measures from after this heart and does not grant it
            // again.
            if (!currentTimeFromServer.Equals(string.Empty))
            {
                double nTimes = double.Parse(currentTimeFromServer);

                nTimes += mCoolDelayHP;

                csPlayerSecure.GetInstance().SetString("CurrentTimerFromServer", nTimes.ToString());
            }


            // Uses the count read at the start of this tick.
            int nCheckCount = int.Parse(currentUserCount);
            

            if (nCheckCount < mMaxCount)
            {
                csHeartInfoManager.GetInstance().AddHeartCount("1"); 
            }
        }
    }


    public void ServerTimeRefresh()
    {
        StartCoroutine("DataRefreshFromServer");
    }
    
    public IEnumerator DataRefreshFromServer()
    {
        WWW connect = new WWW("http://timer.example/project/princess/timer.php");

        // The coroutine resumes here once the request finishes.
        yield return connect;

        string resultString = connect.text;

        string prevTime = csPlayerSecure.GetInstance().GetString("CurrentTimerFromServer");


        if (prevTime.Equals(string.Empty))
        {
            prevTime = "0";
        }

        // An empty response ends the refresh before any state changes.
        if(resultString == string.Empty)
        {
            yield break;
        }

        mCount = mCoolDelayHP;

        double nPrevTime = double.Parse(prevTime);
        double nCurrentTime = double.Parse(resultString);

        // Example: with a stored time of 1000 and a server time of 2500, the difference is 1500.
        // That gives nAddValue 2 and a remainder of 300.
        double dDifferenceValue = nCurrentTime - nPrevTime;

        double addValue = dDifferenceValue / mCoolDelayHP;

        int remainderValue = (int)(dDifferenceValue % mCoolDelayHP);

        // Manage heart count
        string heartCount = csHeartInfoManager.GetInstance().GetHeartCount();

        int nAddValue = (int)addValue;

        int nHeartCount = int.Parse(heartCount);
        
        // With 2 hearts, 2+2 does not exceed 5, so 2 hearts are added, the stored time becomes
        // 2200 and the countdown becomes 300. With 4 hearts, 2+4 exceeds 5, so only 1 heart is
        // added, the stored time becomes 2500 and the countdown becomes full.
        if (nHeartCount < mMaxCount)
        {           
            if (nAddValue > 0)
            {
                if (nAddValue + nHeartCount > mMaxCount)
                {
                    csHeartInfoManager.GetInstance().AddHeartCount((mMaxCount - nHeartCount).ToString());
                    // The hearts reach the cap, so the leftover time is dropped and the baseline
                    // moves to the current time.
                    csPlayerSecure.GetInstance().SetString("CurrentTimerFromServer", resultString);
                    mCount = mCoolDelayHP;
                }
                else
                {
                    csHeartInfoManager.GetInstance().AddHeartCount(nAddValue.ToString());
                    // Keeps the leftover 300 out of the baseline, so the partial interval still
                    // counts toward the next heart.
                    csPlayerSecure.GetInstance().SetString("CurrentTimerFromServer", (nCurrentTime - remainderValue).ToString());
                    mCount = mCoolDelayHP - remainderValue;

                    if(mCount <= 0)
                    {
                        mCount = 0;
                    }
                }
            }
            else
            {
                // Less than one span has passed, so the baseline stays put and only the countdown
                // is shortened by the time already elapsed.
                mCount = mCoolDelayHP - remainderValue;

                if (mCount <= 0)
                {
                    mCount = 0;
                }
            }
        }
        else
        {
            // With hearts full, no time accrues, so the baseline jumps to now.
            csPlayerSecure.GetInstance().SetString("CurrentTimerFromServer",resultString);
            mCount = mCoolDelayHP;

        }
    }


    public string GetChargeCount ()
    {
        return mCount.ToString();
    }
}
