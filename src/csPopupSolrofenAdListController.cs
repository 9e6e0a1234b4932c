using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The house-ad list (applist), inside the list popup. Row i shows ad i; its button is a
/// csDefaultButtonListener with mIndex i, whose click reports the click and opens that ad's link.
/// Rows without an ad are hidden.
/// </summary>
public class csPopupSolrofenAdListController : csEventReceiver
{
	public List<GameObject> mItemObject = new List<GameObject>();
	public List<UILabel> mTitleLabel = new List<UILabel>();
	public List<UILabel> mDescLabel = new List<UILabel>();
	// There is no image loader here: the sprites carry the icons' addresses.
	public List<UISprite> mIconSprite = new List<UISprite>();

	private List<Dictionary<string, string>> mInfoList;

	public void SettingData(List<Dictionary<string, string>> _infoList)
	{
		mInfoList = _infoList;
		for(int i = 0; i < mItemObject.Count; i++)
		{
			mItemObject[i].SetActive(i < _infoList.Count);
			if(i < _infoList.Count)
			{
				mTitleLabel[i].text = _infoList[i]["title"];
				mDescLabel[i].text = _infoList[i]["desc"];
				mIconSprite[i].spriteName = _infoList[i]["icon_path"];
				csSolrofenLibManager.GetInstance().CheckStatusServer_Call(_infoList[i]["pid"], "applist");
			}
		}
	}

	// A row's button: "TRYBUY<i>" with RESULT i.
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		Dictionary<string, string> _ad = mInfoList[int.Parse(_info["RESULT"])];
		string _link = _ad["link_path"];
		csSolrofenLibManager.GetInstance().CheckStatusServer_Click(_ad["pid"], "applist",
			() => csAndroidPlugInManager.GetInstance().MoveOtherProcess(_link));
	}

	// UI Event 처리: closes the whole popup this list sits in.
	public void ButtonActionClose()
	{
		Transform _root = transform;
		while(_root.parent != null)
		{
			_root = _root.parent;
		}
		Destroy(_root.gameObject);
	}
}
