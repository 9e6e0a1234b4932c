/*
 * Reveals the next text object in a chain of tiles. On ACTION it shows a fixed message while
 * "WifiOn" is unset. Otherwise, if "UsedItemChicken" is unset and mNextText is still hidden, it
 * plays a sound, activates mNextText, records mIndex as "ShowTextCount" and blocks every tile in
 * mTextTileInfo. The "ShowText" tag does the same reveal without these checks or the sound.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csEvent_1_8_ShowText : csEventObjectBase
{
    /// <summary>
    /// Written as the "ShowTextCount" string; csEvent_1_8_SelectText waits for the value "7".
    /// </summary>
    public string mIndex = string.Empty;
    public GameObject mNextText;
    public List<csTileInfo> mTextTileInfo = new List<csTileInfo>();

    public csEvent_1_8_ShowText()
    {

    }

    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if (_tag == "ACTION")
        {
            string mWifiOn = mInfoController.GetStringData("WifiOn");
            if (mWifiOn == string.Empty)
            {
                mPlayController.ShowMessagePopup(LO.String("text_1_8_4"), this, string.Empty);
            }
            else
            {
                string mUsedChicken = mInfoController.GetStringData("UsedItemChicken");
                // The activeSelf test makes repeated actions do nothing once the text is shown.
                if (mUsedChicken == string.Empty && mNextText.activeSelf == false)
                {
                    AudioController.Play("sound_1_107_creatorone_newmessage");
                    mNextText.SetActive(true);
                    mInfoController.SetStringData("ShowTextCount", mIndex);
                    for (int i = 0; i < mTextTileInfo.Count; i++)
                    {
                        mTextTileInfo[i].mEnableMove = false;
                        mTextTileInfo[i].mHaveEvent = true;
                    }
                }
            }
        }
        else if (_tag == "ShowText")
        {
            mNextText.SetActive(true);
            mInfoController.SetStringData("ShowTextCount", mIndex);
            for (int i = 0; i < mTextTileInfo.Count; i++)
            {
                mTextTileInfo[i].mEnableMove = false;
                mTextTileInfo[i].mHaveEvent = true;
            }
        }
    }
}
