/*
 * Keypad lock. ACTION opens a four-digit password popup while Map_4_7_UpDoorLock is unset, and the
 * SuccesPassword reply is compared with a fixed code.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_4_7_PasswordDoor : csEventObjectBase 
{
	public override void Listener(string _tag, Dictionary<string, string> _info)
	{
		if(_tag == "ACTION")
		{
			string strDoorLock = mInfoController.GetStringData("Map_4_7_UpDoorLock");
			if(strDoorLock == string.Empty)
			{
				mPlayController.ShowPasswordPopup(4, this, "SuccesPassword");
			}
		}
		else if(_tag == "SuccesPassword")
		{
			string strInfo = _info["RESULT"];
			string strPass = "0123";
			
			if(strPass.Equals(strInfo) == true)
			{
				AudioController.Play("sound_0_08_start_enter");
				// A match switches the csItemHaveEvent type to DOOR and stores the unlock flag, so
				// later ACTIONs skip the popup.
				gameObject.GetComponent<csItemHaveEvent>().mEventType = "DOOR";
				mInfoController.SetStringData("Map_4_7_UpDoorLock", "Y");
			}
			else
			{
				AudioController.Play("sound_0_33_suntemple_access_denied");
			}
		}
	}
}
