/*
 * Puts a chicken pickup behind a 4-digit password. While "Map_2_4_UnLock" is unset, ACTION shows a
 * message and then the password popup. A match shows a message and a get/nothing choice, and
 * result "0" adds one item_2_4_chicken and sets the unlock flag. A wrong password, or choosing
 * nothing, leaves the flag unset, so the whole sequence, including the password, repeats next
 * time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csEvent_2_4_Lock : csEventObjectBase
{

	public csEvent_2_4_Lock()
	{

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
            string mUnLock = mInfoController.GetStringData("Map_2_4_UnLock");
            if (mUnLock == string.Empty)
            {
                AudioController.Play("sound_2_119_creatorfive_metal_cabinet_closed");
                mPlayController.ShowMessagePopup(LO.String("text_2_4_5"), this, "ShowPassword");
            }
		}
        else if (_tag == "ShowPassword")
        {
            mPlayController.ShowPasswordPopup(4, this, "PasswordCheck", 2);
        }
        else if (_tag == "PasswordCheck")
        {
            string mResult = _info["RESULT"];
            string mMatch = "5483";
            // Uses the same matching logic as csEvent_2_3_GrilLock.PasswordCheck, so a change to
            // one should be made to both.
            if (PasswordCheck(mMatch, mResult))
            {
                AudioController.Play("sound_0_08_start_enter");
                mPlayController.ShowMessagePopup(LO.String("text_2_4_25"), this, "AskChicken");
            }
            else
            {
                AudioController.Play("sound_0_33_creatorsix_access_denied");
            }
        }
        else if (_tag == "AskChicken")
        {
            List<string> mSelectString = new List<string>();
            mSelectString.Add(LO.SysString("sys_event_item_get"));
            mSelectString.Add(LO.SysString("sys_event_nothing"));

            mPlayController.ShowActionPopup(mSelectString, this, "GetChicken");
        }
        else if (_tag == "GetChicken")
        {
            string mResult = _info["RESULT"];
            if (mResult == "0")
            {
                AudioController.Play("sound_0_34_creatorseven_eating");
                mPlayController.ShowMessagePopup(LO.String("text_2_4_26"), this, string.Empty);
                // This chicken is the item that csEvent_2_3_FallGirl consumes to revive the girl.
                mInfoController.AddItemCount("item_2_4_chicken", "1");

                mInfoController.SetStringData("Map_2_4_UnLock", "Y");
            }
        }
	}

    /// <summary>
    /// Counts the characters of _code that occur anywhere in _input, each at most once because of
    /// the break, and passes only at a count of 4; an input equal to the code gives 4.
    /// </summary>
    bool PasswordCheck(string _code, string _input)
    {
        int count = 0;
        for (int i = 0; i < _code.Length; i++)
        {
            for (int j = 0; j < _input.Length; j++)
            {
                if (_code[i] == _input[j])
                {
                    count++;
                    break;
                }
            }
        }
        if (count == 4)
        {
            return true;
        }
        return false;
    }
}
