/*
 * Handles one of a pair of candlesticks. Touching an unlit one shows a hint, and using the matches
 * item on it lights it and saves a flag for that candle. After any use of the matches, the flags
 * of candles 0 and 1 are checked together. Once both are lit, the play controller's shadow is
 * turned off, the hiding tile is removed and tile 12_12 becomes walkable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_1_5_Candlestick : csEventObjectBase
{
    #region [CANDLESTICK]
    /// <summary>
    /// Picks this candle's save key; for example, 1 gives "UsedItemMatch1". The pair check reads
    /// indices 0 and 1 only.
    /// </summary>
    public int mCandleIndex;
    public GameObject mCandleOn;
    public GameObject mCandleOff;
    public GameObject mHideTile;
    public csTileInfo mTile_12_12_info;

    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if(_tag == "ACTION") {
            AudioController.Play("sound_4_87_candlestick");
            string candlestick = mInfoController.GetStringData("UsedItemMatch" + mCandleIndex);
            if (candlestick != "Y") {
                mPlayController.ShowMessagePopup(LO.String("text_1_1_5_5"), this);
            }

        }
        else if (_tag == "ITEMUSE")
        {
            string itemName = _info["ITEM"];
            if (itemName == "item_1_1_4_matches1")
            {
                string candlestick = mInfoController.GetStringData("UsedItemMatch" + mCandleIndex);
                // Only an unset flag uses up a match, so using matches on a lit candle costs
                // nothing.
                if (candlestick == string.Empty)
                {
                    mInfoController.SubItemCount(itemName, "1");
                    mInfoController.SetStringData("UsedItemMatch" + mCandleIndex, "Y");

                    mCandleOn.SetActive(true);
                    mCandleOff.SetActive(false);
                }

                // Runs even when this candle was already lit, so lighting the second candle is
                // what completes the pair.
                string candle0 = mInfoController.GetStringData("UsedItemMatch0");
                string candle1 = mInfoController.GetStringData("UsedItemMatch1");
                if (candle0 == "Y" && candle1 == "Y")
                {
                    mInfoController.SetStringData("UsedItemMatch", "Y");

                    mPlayController.SetEnableShadow(false);
                    mHideTile.SetActive(false);
                    mTile_12_12_info.mEnableMove = true;
                }
            }
        }
    }
    #endregion
}
