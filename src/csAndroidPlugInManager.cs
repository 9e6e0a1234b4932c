using UnityEngine;

/// <summary>
/// Calls that went to the device plug-in: opening another app or page, and the ad banner.
/// </summary>
public class csAndroidPlugInManager
{
	public static csAndroidPlugInManager _instance = null;

	public static csAndroidPlugInManager GetInstance()
	{
		if(_instance == null)
		{
			_instance = new csAndroidPlugInManager();
		}
		return _instance;
	}

	public void MoveOtherProcess(string _url)
	{
		Application.OpenURL(_url);
	}

	public void HideAd_ADMOB()
	{
		Debug.Log("HideAd_ADMOB: no ad network here, no banner to hide");
	}
}
