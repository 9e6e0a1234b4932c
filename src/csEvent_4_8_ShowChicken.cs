/*
 * Opens the chicken popup with a sound on each ACTION until GetEndingChicken is set.
 */
using UnityEngine;
using System.Collections.Generic;


public class csEvent_4_8_ShowChicken : csEventObjectBase 
{
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if(_tag == "ACTION")
		{
			string strCheck = mInfoController.GetStringData("GetEndingChicken");
			if(strCheck == string.Empty)
			{
				AudioController.Play("sound_0_10_inventory_on");
				mPlayController.mChickenPopup.ShowChicken();
			}

		}
	}
}
