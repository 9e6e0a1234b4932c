/*
 * Acting on the tile plays a creak sound and shows quiz sprite "2" through the play controller;
 * nothing is stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_2_3_Blackboard : csEventObjectBase
{

	public csEvent_2_3_Blackboard()
	{

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
            AudioController.Play("sound_2_116_creatorthree_sfx_creaks2");
			mPlayController.ShowQuizSprite("2");
		}
	}
}
