/*
 * Drives the locked-girl sequence as a chain of popup callbacks, each tag naming the next step's
 * branch in Listener. While "Map_2_3_UnlockGirl" is unset, ACTION shows a message and then a
 * 4-digit password popup. A matching entry brings up a black cover; behind it the hero walks to a
 * tile, the girl is spawned at mGirlStart, and the cover is removed. A conversation follows. The
 * hero then walks away, and on arrival the map "TileWork_2_2_generated" is reloaded with a fixed
 * player position and the unlock flag is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csEvent_2_3_GrilLock : csEventObjectBase
{

    public GameObject mGirlStart;
	public csEvent_2_3_GrilLock()
	{

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
            string mGirlUnlock = mInfoController.GetStringData("Map_2_3_UnlockGirl");
            if (mGirlUnlock == string.Empty)
            {
                 AudioController.Play("sound_2_115_creatorthree_sfx_creaks1");
                mPlayController.ShowMessagePopup(LO.String("text_2_3_39"), this, "ShowLock");
            }
		}
        else if(_tag == "ShowLock")
        {
            mPlayController.ShowPasswordPopup(4, this, "UnLock", 2);
        }
        else if (_tag == "UnLock")
        {
            string mPassword = _info["RESULT"];
            string mMatch = "9728";
            // A wrong entry only plays the denied sound, and the chain goes no further.
            if (PasswordCheck(mMatch, mPassword))
            {
                 AudioController.Play("sound_0_08_start_enter");
                // The cover reports back with "ShowGirl", where the spawning is done.
                mPlayController.EnableBlackCoverUnderUI(this, "ShowGirl");
            }
            else
            {
                AudioController.Play("sound_0_33_creatorsix_access_denied");
            }
			
        }
        else if (_tag == "ShowGirl")
        {
            csCharacterNav mCharScr = mCharController.GetComponent<csCharacterNav>();
            // The callback tag is empty, so nothing continues from the walk to (3, 9). The chain
            // resumes from the cover's "DisableBlack" callback instead.
            mCharScr.MoveAndShowDirection(new Vector2(3, 9), "UP", this, string.Empty);

            // The spawned girl is stored on the play controller so later events, such as
            // csEvent_2_3_FallGirl, can reach her.
            mPlayController.mGirlObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
            GameObject mGirlObj = mPlayController.mGirlObject;
            mGirlObj.GetComponent<csMonsterNavAni>().mTileController = mCharController.mTileController;
            mGirlObj.GetComponent<csMonsterNavAni>().mStartPosition = mGirlStart;
            mGirlObj.GetComponent<csMonsterNavAni>().SetCharAnimState("Fall_Left");
            mGirlObj.transform.position = mGirlStart.transform.position;
            mPlayController.DisableBlackCoverUnderUI(this, "DisableBlack");
        }
        else if (_tag == "DisableBlack")
        {
            mPlayController.HideKeyPad();
            List<ConversationData> mConvers = new List<ConversationData>();
            mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_40"), "hero_smile", false));
            mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_41"), "girl_dizziness", false));
            mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_42"), "hero_smile", false));
            mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_43"), "girl_dizziness", false));
            mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_44"), "hero_basic", false));
            mPlayController.ShowCharacterUserMessagePopup(mConvers, this, "GetOut");
        }
        else if (_tag == "GetOut")
        {
            mPlayController.HideKeyPad();
            csCharacterNav mCharScr = mCharController.GetComponent<csCharacterNav>();
            mCharScr.MoveAndShowDirection(new Vector2(3, 13), "DOWN", this, "Arrivar");
        }
        else if (_tag == "Arrivar")
        {
            // These keys, together with mIsLoadMode "currentload", set the map, tile and facing
            // used by CurrentLoadMap; here the player lands at (2, 4) facing down.
            Dictionary<string, string> mDic = new Dictionary<string, string>();
            mDic["NAME"] = "TileWork_2_2_generated";
            mDic["UserCurrentMapDirection"] = "DOWN_idle";
            mDic["UserCurrentMapPosX"] = "2";
            mDic["UserCurrentMapPosY"] = "4";
            mPlayController.mCurrentPlayerInfoDic = mDic;
            mPlayController.mIsLoadMode = "currentload";
            mPlayController.CurrentLoadMap();
            // ACTION checks this flag, so after it is set the whole sequence is skipped.
            mInfoController.SetStringData("Map_2_3_UnlockGirl", "Y");
        }
	}

    /// <summary>
    /// Each character of _code counts once if it appears anywhere in _input; the break keeps
    /// several matches in _input from counting the same code character twice. For example, an input
    /// equal to the code counts 4 and passes.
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
        // The target is a fixed 4, matching the 4-digit popup, and not _code.Length.
        if (count == 4)
        {
            return true;
        }
        return false;
    }
}
