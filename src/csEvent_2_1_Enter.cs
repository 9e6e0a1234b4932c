/*
 * Shows an entry message the first time this tile is acted on. Its "Next" callback opens the tile
 * for walking, clears its event flag and sets "Map_2_1_Enter" so the message does not repeat.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csEvent_2_1_Enter : csEventObjectBase
{

	public csEvent_2_1_Enter()
	{

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
			string mIsChecked = mInfoController.GetStringData("Map_2_1_Enter");
			if (mIsChecked == string.Empty)
			{
				mPlayController.ShowMessagePopup(LO.String("text_2_1_1"), this, "Next");
			}
		}
        else if (_tag == "Next")
        {
            gameObject.GetComponent<csTileInfo>().mEnableMove = true;
            gameObject.GetComponent<csTileInfo>().mHaveEvent = false;

            mInfoController.SetStringData("Map_2_1_Enter", "Y");
        }
	}
}
