/*
 * Offers a three-way choice when the player acts on this tile, but only once the text counter in
 * the info store reads "7" and the girl has not yet been spawned. Choosing the third option
 * (result "2") spawns the girl on mGirlTile, hands her to the play controller and sets
 * "GirlFriendOn". Any other choice shows a message whose callback tag kills the player character.
 * Each popup reports back into Listener under the tag passed to it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csEvent_1_8_SelectText : csEventObjectBase
{

    public GameObject mGirlFriend;
    public csTileInfo mGirlTile;

	public csEvent_1_8_SelectText()
	{

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
			// Flags are strings, and string.Empty is treated as not yet set.
			string mShowCount = mInfoController.GetStringData("ShowTextCount");
            string mGirlFriendOn = mInfoController.GetStringData("GirlFriendOn");
            if (mShowCount == "7" && mGirlFriendOn == string.Empty)
            {
                List<string> tTextList = new List<string>();
                tTextList.Add(LO.String("text_1_8_15"));
                tTextList.Add(LO.String("text_1_8_16"));
                tTextList.Add(LO.String("text_1_8_17"));
                mPlayController.ShowActionPopup(tTextList, this, "AskSelect");
			}
		}
		else if (_tag == "AskSelect")
		{
            string tResult = _info["RESULT"];
            if (tResult == "2")
            {
                mGirlFriend = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");

                mGirlFriend.GetComponent<csMonsterNavAni>().mStartPosition = mGirlTile.gameObject;
                mGirlFriend.GetComponent<csMonsterNavAni>().mTileController = mCharController.mTileController;
                // The follow index is fixed at (11, 23) and is not taken from mGirlTile, so moving
                // that tile in the scene leaves this value unchanged.
                mGirlFriend.GetComponent<csCharacterFollow>().mCurrentIndex = new Vector2(11, 23);
                mGirlFriend.GetComponent<csMonsterNavAni>().SetCharAnimState("Fall_Left");

                mPlayController.mGirlObject = mGirlFriend;
                mGirlFriend.transform.position = mGirlTile.gameObject.transform.position;

                // Once "GirlFriendOn" is set, the ACTION check fails, so the choice is offered
                // only until the girl appears.
                mInfoController.SetStringData("GirlFriendOn", "Y");

                // The girl's tile becomes unwalkable and is marked as holding an event.
                mGirlTile.mEnableMove = false;
                mGirlTile.mHaveEvent = true;

                AudioController.Play("sound_8_15_body_fall");
            }
            else
            {
                mPlayController.ShowMessagePopup(LO.String("text_1_8_18"), this, "CharDie");
            }
		}
        else if (_tag == "CharDie")
        {
            mCharController.CharacterDie("Default", 0.5f, false);
        }
	}
}
