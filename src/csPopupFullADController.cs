using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The full-screen house ad (cpm). Shows the ad it is given, reports the showing, and on a click
/// reports the click and then opens the ad's link.
/// </summary>
public class csPopupFullADController : MonoBehaviour
{
	// There is no image loader here: the sprite carries the image's address.
	public UISprite mAdImage;

	private Dictionary<string, string> mInfo;

	public void SettingData(Dictionary<string, string> _info)
	{
		mInfo = _info;
		// The portrait image on a tall screen, the landscape one otherwise, as the prefab is chosen.
		if(Screen.height > Screen.width)
			mAdImage.spriteName = _info["port_full_ad_path"];
		else
			mAdImage.spriteName = _info["land_full_ad_path"];

		csSolrofenLibManager.GetInstance().CheckStatusServer_Call(_info["pid"], "cpm");
	}

	// UI Event 처리.
	public void ButtonActionClick()
	{
		string _link = mInfo["link_path"];
		csSolrofenLibManager.GetInstance().CheckStatusServer_Click(mInfo["pid"], "cpm",
			() => csAndroidPlugInManager.GetInstance().MoveOtherProcess(_link));
		Destroy(gameObject);
	}

	public void ButtonActionClose()
	{
		Destroy(gameObject);
	}
}
