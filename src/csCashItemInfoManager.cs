/*
 * Keeps per-key item counts and the current player speed as strings in csPlayerSecure, behind a
 * lazily created singleton that survives scene loads. Reads turn a missing value into a default,
 * and writes parse the stored and given values as integers, so a non-numeric string makes
 * int.Parse throw.
 */
using UnityEngine;
using NCMB;
using Parse;
using IG2;

public class csCashItemInfoManager : MonoBehaviour
{
    public static csCashItemInfoManager _instance = null;

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    #region SINGLETON PATTERN
    /// <summary>
    /// Creates the host GameObject and component on first call. Awake then marks the object
    /// DontDestroyOnLoad.
    /// </summary>
    public static csCashItemInfoManager GetInstance()
    {
        if (_instance == null)
        {
            GameObject container = new GameObject("CashItemInfoManager");
            container.AddComponent<csCashItemInfoManager>();
            _instance = container.GetComponent<csCashItemInfoManager>();
            _instance.CustomInit();
        }

        return _instance;
    }
    #endregion

    public csCashItemInfoManager()
    {
    }

    public void CustomInit()
    {
 
    }

    /// <summary>
    /// A missing key reads as "0" but is not written back.
    /// </summary>
    public string GetItemCount(string _key)
    {
        string strCount = csPlayerSecure.GetInstance().GetString(_key);

        if(strCount == string.Empty)
        {
            strCount = "0";
        }

        return strCount;
    }

    /// <summary>
    /// With nothing stored yet, _count is saved exactly as given, unparsed. Otherwise both values
    /// are summed: stored "3" plus "2" saves and returns "5".
    /// </summary>
    public string AddItemCount(string _key,string _count)
    {
        string strCount = csPlayerSecure.GetInstance().GetString(_key);

        if (strCount == string.Empty)
        {
            csPlayerSecure.GetInstance().SetString(_key, _count);
            return _count;
        }


        int addedCount = int.Parse(strCount);

        addedCount += int.Parse(_count);

        csPlayerSecure.GetInstance().SetString(_key, addedCount.ToString());

        return addedCount.ToString();
    }

    /// <summary>
    /// Returns null when the key was never stored and leaves it unset. Otherwise it clamps at zero:
    /// stored "3" minus "5" saves "0".
    /// </summary>
    public string SubItemCount(string _key, string _count)
    {
        string strCount = csPlayerSecure.GetInstance().GetString(_key);

        if (strCount == string.Empty)
        {

            return null;
        }


        int remainingCount = int.Parse(strCount);

        remainingCount -= int.Parse(_count);

        if(remainingCount < 0)
        {
            remainingCount = 0;
        }

        csPlayerSecure.GetInstance().SetString(_key, remainingCount.ToString());

        return remainingCount.ToString();
    }

    /// <summary>
    /// The first read stores and returns a default speed of "15".
    /// </summary>
    public string GetCurrentPlayerSpeed()
    {
        string returnValue = csPlayerSecure.GetInstance().GetString("CURRENT_PLAYER_SPEED");

        if (returnValue == string.Empty)
        {
            csPlayerSecure.GetInstance().SetString("CURRENT_PLAYER_SPEED", "15");
            returnValue = "15";
        }

        return returnValue;
    }

    public void SetCurrentPlayerSpeed(string _speed)
    {
        csPlayerSecure.GetInstance().SetString("CURRENT_PLAYER_SPEED",_speed);
    }
}
