/*
 * Chains floor buttons. A PASSTILE only counts while mButtonOk is set. Each press hides
 * mHideObject and arms mNextObject, and the button marked mLastObject records Map_4_5_TileEvent
 * and notifies mListener.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_4_5_ButtonPush : csEventObjectBase 
{
	public GameObject mHideObject = null;
	public bool mButtonOk = false;

	public csEvent_4_5_ButtonPush mNextObject = null;
	public bool mLastObject = false;

	public csEventReceiver mListener = null;

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if(_tag == "PASSTILE" && mButtonOk == true)
		{
			AudioController.Play("sound_4_125_fins_button");

			mHideObject.SetActive(false);
			if(mNextObject != null)
			{
				mNextObject.mButtonOk = true;
			}
			
			if(mLastObject == true)
			{
				mInfoController.SetStringData("Map_4_5_TileEvent", "Y");
				mListener.Listener("Map_4_5_TileEvent", null);
				// Disarms the last button, so passing over it again does not resend the tile
				// event.
				mButtonOk = false;
			}
		}
	}
}
