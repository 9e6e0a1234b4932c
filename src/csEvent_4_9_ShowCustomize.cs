/*
 * On ACTION, opens the customize popup held by mPlayController.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_4_9_ShowCustomize : csEventObjectBase 
{

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if(_tag == "ACTION")
		{
			mPlayController.mCustomize.ShowPopup();
		}
	}
}
