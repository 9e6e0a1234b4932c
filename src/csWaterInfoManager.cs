using UnityEngine;

/// <summary>
/// The player's water, bought with gems, saved under CURRENT_PLAYER_WATER.
/// </summary>
public class csWaterInfoManager
{
	public static csWaterInfoManager _instance = null;

	public int mMaxCount = 5;

	public static csWaterInfoManager GetInstance()
	{
		if(_instance == null)
		{
			_instance = new csWaterInfoManager();
		}
		return _instance;
	}

	public int GetCurrentWaterCount()
	{
		string _count = csPlayerSecure.GetInstance().GetString("CURRENT_PLAYER_WATER");
		if(_count == string.Empty)
		{
			return 0;
		}
		return int.Parse(_count);
	}

	/// <summary>
	/// Adds _count units, one when _count is empty. Returns false, adding nothing, when that would
	/// go over mMaxCount.
	/// </summary>
	public bool AddWaterCount(string _count)
	{
		int _add = 1;
		if(_count != string.Empty)
		{
			_add = int.Parse(_count);
		}

		int _total = GetCurrentWaterCount() + _add;
		if(_total > mMaxCount)
		{
			return false;
		}

		csPlayerSecure.GetInstance().SetString("CURRENT_PLAYER_WATER", _total.ToString());
		return true;
	}
}
