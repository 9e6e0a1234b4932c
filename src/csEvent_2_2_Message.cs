/*
 * Runs a configurable read-or-ignore prompt. ACTION shows mFirstMessage, its callback offers a
 * two-option choice, and the choice shows either the mSecondMessage keys or mThirdMessage. All
 * message fields hold localization keys passed through LO.String. No state is stored, so the
 * sequence restarts on every action.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csEvent_2_2_Message : csEventObjectBase
{
    public string mFirstMessage = string.Empty;
    /// <summary>
    /// Must hold at least one key when "read" is chosen, because the single-message path reads
    /// element 0.
    /// </summary>
    public List<string> mSecondMessage = new List<string>();
    public string mThirdMessage = string.Empty;

	public csEvent_2_2_Message()
	{

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
            mPlayController.ShowMessagePopup(LO.String(mFirstMessage), this, "AskRead");
		}
        else if (_tag == "AskRead")
        {
            List<string> mSelectString = new List<string>();
            mSelectString.Add(LO.SysString("sys_event_read"));
            mSelectString.Add(LO.SysString("sys_event_nothing"));

			mPlayController.ShowActionPopup(mSelectString, this, "Select");
        }
		else if (_tag == "Select")
		{
			string mResult = _info["RESULT"];
            // Result "0" is the first option (read) and "1" is the second (nothing).
            if (mResult == "0")
            {
                AudioController.Play("sound_3_104_window2");
                // Several keys are shown as one multi-page user message, e.g. three keys give a
                // three-entry list; a single key uses the plain message popup.
                if (mSecondMessage.Count > 1)
                {
                    List<string> mMessageList = new List<string>();
                    for (int i = 0; i < mSecondMessage.Count; i++)
                    {
                        mMessageList.Add(LO.String(mSecondMessage[i]));
                    }
                    mPlayController.ShowUserMessagePopup(mMessageList, this, string.Empty);
                }
                else
                {
                    mPlayController.ShowMessagePopup(LO.String(mSecondMessage[0]), this, string.Empty);
                }
            }
            else if (mResult == "1")
            {
                mPlayController.ShowMessagePopup(LO.String(mThirdMessage), this, string.Empty);
            }
		}
	}
}
