using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The house-ad dialog (mid): the ad's title, text, icon and picture. Reports the showing, and
/// on a click reports the click and then opens the ad's link.
/// </summary>
public class csPopupSolrofenADDialog : MonoBehaviour
{
	public UILabel mTitleLabel;
	public UILabel mDescLabel;
	// There is no image loader here: the sprites carry the images' addresses.
	public UISprite mIconSprite;
	public UISprite mAdImage;

	private Dictionary<string, string> mInfo;

	public void SettingData(Dictionary<string, string> _info)
	{
		mInfo = _info;
		mTitleLabel.text = _info["title"];
		mDescLabel.text = _info["desc"];
		mIconSprite.spriteName = _info["icon_path"];
		mAdImage.spriteName = _info["mid_ad_path"];

		csSolrofenLibManager.GetInstance().CheckStatusServer_Call(_info["pid"], "mid");
	}

	// UI Event 처리.
	public void ButtonActionClick()
	{
		string _link = mInfo["link_path"];
		csSolrofenLibManager.GetInstance().CheckStatusServer_Click(mInfo["pid"], "mid",
			() => csAndroidPlugInManager.GetInstance().MoveOtherProcess(_link));
		Destroy(gameObject);
	}

	public void ButtonActionClose()
	{
		Destroy(gameObject);
	}
}
