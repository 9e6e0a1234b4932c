/*
 * Acting on this spot plays a fireplace sound and message while UesdItem_2_7_Matches is empty;
 * using item_2_7_matches plays a match sound and sends FireOn to mListener.
 */
using System.Collections.Generic;
using UnityEngine;

public class csEvent_2_7_UsedMatches : csEventObjectBase
{

	public csEventReceiver mListener;

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{

		if (_tag == "ACTION")
		{
			string usedMatches = mInfoController.GetStringData("UesdItem_2_7_Matches");
			if (usedMatches == string.Empty)
			{
				AudioController.Play("sound_1_79_fireplaces");
				mPlayController.ShowMessagePopup(LO.String("text_2_7_5"), this, string.Empty);

			}
		}

		else if (_tag == "ITEMUSE")
		{
			string item = _info["ITEM"];

			if (item == "item_2_7_matches")
			{
				AudioController.Play("sound_1_57_Match");

				// No flag or item count changes here, and mListener must be assigned for this
				// call.
				mListener.Listener("FireOn", null);

			}
	   }

    }

}
