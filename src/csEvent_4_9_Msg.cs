/*
 * On ACTION, shows the same three text_4_8 lines as the menu event in a user message popup,
 * without a sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_4_9_Msg : csEventObjectBase 
{
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if(_tag == "ACTION")
		{
			List<string> tmpOptionText = new List<string>();
			tmpOptionText.Add(LO.String("text_4_8_4"));
			tmpOptionText.Add(LO.String("text_4_8_5"));
			tmpOptionText.Add(LO.String("text_4_8_6"));
			
			mPlayController.ShowUserMessagePopup(tmpOptionText, this);
		}
	}
}
