/*
 * On ACTION, plays the menu sound and shows the three localized lines text_4_8_4 to text_4_8_6 in
 * a user message popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_4_8_Menu : csEventObjectBase 
{
	public override void Listener(string _tag, Dictionary<string, string> _info)
	{
		if(_tag == "ACTION")
		{
			AudioController.Play("sound_1_39_menu");
			List<string> tmpOptionText = new List<string>();
			tmpOptionText.Add(LO.String("text_4_8_4"));
			tmpOptionText.Add(LO.String("text_4_8_5"));
			tmpOptionText.Add(LO.String("text_4_8_6"));

			mPlayController.ShowUserMessagePopup(tmpOptionText, this);
		}
	}
}
