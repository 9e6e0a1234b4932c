/*
 * Plays a box-opening sound and shows a two-line user message from text_2_4_8 and text_2_4_9 on
 * every action; nothing is stored.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csEvent_2_4_TableMsg : csEventObjectBase
{

	public csEvent_2_4_TableMsg()
	{

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
            AudioController.Play("sound_2_120_creatorfour_pocky_box_and_pack_open");
            List<string> mList = new List<string>();
            mList.Add(LO.String("text_2_4_8"));
            mList.Add(LO.String("text_2_4_9"));
            mPlayController.ShowUserMessagePopup(mList, this, string.Empty);
		}
	}
}
