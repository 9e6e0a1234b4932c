using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The cash store popup. Its pages (hearts, gold charge, speed, water) are tabs; tab "1" is the
/// gold page that the "not enough gold" answers open. Closing tells the listener "Close".
/// </summary>
public class csCashStorePopupController : MonoBehaviour
{
	/// <summary>
	/// One page per tab, indexed by the tab string: page 1 must be the gold charge page.
	/// </summary>
	public List<GameObject> mTabPage = new List<GameObject>();

	/// <summary>
	/// Lives outside the store, since the message also shows while the store is closed.
	/// </summary>
	public csCashShopSecondLayerController mMessageControllerLayer;

	private csEventReceiver mListener;

	/// <summary>
	/// Opens the store on a page; while it is open, it keeps the listener that opened it (one of its
	/// own pages only turns it to another page).
	/// </summary>
	public void ShowStorePopup(string _tab, csEventReceiver _listener)
	{
		if(!this.gameObject.activeSelf)
			mListener = _listener;
		this.gameObject.SetActive(true);
		ShowTab(_tab);
	}

	// UI Event 처리: a tab button shows its page and hides the others.
	public void ShowTab(string _tab)
	{
		for(int i = 0; i < mTabPage.Count; i++)
		{
			mTabPage[i].SetActive(i.ToString() == _tab);
		}
	}

	// The tab buttons, one a page: 0 hearts, 1 gold, 2 speed, 3 water.
	public void ButtonActionTab0()
	{
		ShowTab("0");
	}

	public void ButtonActionTab1()
	{
		ShowTab("1");
	}

	public void ButtonActionTab2()
	{
		ShowTab("2");
	}

	public void ButtonActionTab3()
	{
		ShowTab("3");
	}

	/// <summary>
	/// The message popup for _type ("Store", "Chicken", "Battery"); its OK answers the listener
	/// with "OK", whatever _tag is.
	/// </summary>
	public void ShowMessagePopup(csEventReceiver _listener, string _tag, string _type)
	{
		mMessageControllerLayer.ShowMessageSelect(_listener, _tag, _type);
	}

	public void ButtonActionClose()
	{
		AudioController.Play("sound_0_09_ui_click");
		this.gameObject.SetActive(false);
		if(mListener != null)
		{
			// Cleared before the callback, so a listener that reopens the store keeps its new one.
			csEventReceiver _listener = mListener;
			mListener = null;
			_listener.Listener("Close", null);
		}
	}
}
