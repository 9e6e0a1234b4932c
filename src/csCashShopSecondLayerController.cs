/*
 * Shows a confirmation message picked by _type and keeps one listener and tag. OK hides the layer
 * and sends the listener the tag "OK" once, while No only hides it and leaves the listener set.
 */
using UnityEngine;

public class csCashShopSecondLayerController : MonoBehaviour
{
	public UILabel mMessageaLabel;

	
	public csEventReceiver mListener;
	public string mTag = string.Empty;

	// Use this for initialization
	void Start ()
	{

	}


	// 코인을 사용할 때 보여짐.
	public void ShowMessageSelect(csEventReceiver _listener = null, string _tag = "", string _type = "Store")
	{
		// Any other _type value keeps the old label text.
		if (_type == "Store")
		{
			mMessageaLabel.text = LO.SysString ("ui_coin_1");
		}
		else if (_type == "Chicken")
		{
			mMessageaLabel.text = LO.SysString ("ui_coin_2");
		}
		else if (_type == "Battery")
		{
			mMessageaLabel.text = LO.SysString ("ui_battery");
		}

		
		mListener = _listener;
		mTag = _tag;
		this.gameObject.SetActive (true);


	}

	public void ButtonActionNo()
	{
		AudioController.Play ("sound_0_09_ui_click");
		this.gameObject.SetActive (false);
	}

	public void ButtonActionOk()
	{
		AudioController.Play ("sound_0_09_ui_click");
		this.gameObject.SetActive (false);
		if(mListener != null)
		{
			// The listener is cleared before it is called, so a callback that opens this layer
			// again keeps its new listener.
			csEventReceiver _listener = mListener;
			string _tag = "OK";
			mListener = null;
			mTag = string.Empty;
			_listener.Listener (_tag, null);	
			
		}
	}



	public void StartAnimationDone()
	{

	}

}
