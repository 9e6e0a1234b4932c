/*
 * Plays a locker-door sound and shows a one-line user message each time the tile is acted on; no
 * state is recorded, so it repeats on every action.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csEvent_2_2_HydrantDoor : csEventObjectBase
{

	public csEvent_2_2_HydrantDoor()
	{

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
			AudioController.Play("sound_2_105_creatortwo_locker_doors");

            List<string> mTextList = new List<string>();
            mTextList.Add(LO.String("text_2_2_12"));
            mPlayController.ShowUserMessagePopup(mTextList, this, string.Empty);
		}
	}
}
