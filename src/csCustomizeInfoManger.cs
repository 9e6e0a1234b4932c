using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's costumes as saved: owned items (PlayerClothes_&lt;index&gt;) and the worn clothes
/// and accessory (PlayerCurrentClothes, PlayerCurrentAcc).
/// </summary>
public class csCustomizeInfoManger
{
	public static csCustomizeInfoManger _instance = null;

	/// <summary>
	/// "PlayerClothes_&lt;index&gt;" to the index, for items 0 to 9 that are owned.
	/// </summary>
	public Dictionary<string, string> mClothesInfo = new Dictionary<string, string>();
	public string mCurrentClothesKey = string.Empty;
	public string mCurrentAccKey = string.Empty;

	public static csCustomizeInfoManger GetInstance()
	{
		if(_instance == null)
		{
			_instance = new csCustomizeInfoManger();
			_instance.CustomInit();
		}
		return _instance;
	}

	/// <summary>
	/// Re-reads the saved costumes. Nothing worn is clothes "10" and accessory "11", the values
	/// the message popup and the ending checks read as the plain outfit; they are saved on first use.
	/// </summary>
	public void CustomInit()
	{
		mClothesInfo.Clear();
		for(int i = 0; i < 10; i++)
		{
			string _value = csPlayerSecure.GetInstance().GetString("PlayerClothes_" + i.ToString());
			if(_value != string.Empty)
			{
				mClothesInfo.Add("PlayerClothes_" + i.ToString(), _value);
			}
		}

		mCurrentClothesKey = csPlayerSecure.GetInstance().GetString("PlayerCurrentClothes");
		if(mCurrentClothesKey == string.Empty)
		{
			mCurrentClothesKey = "10";
			csPlayerSecure.GetInstance().SetString("PlayerCurrentClothes", mCurrentClothesKey);
		}

		mCurrentAccKey = csPlayerSecure.GetInstance().GetString("PlayerCurrentAcc");
		if(mCurrentAccKey == string.Empty)
		{
			mCurrentAccKey = "11";
			csPlayerSecure.GetInstance().SetString("PlayerCurrentAcc", mCurrentAccKey);
		}
	}
}
