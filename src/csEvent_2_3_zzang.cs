/*
 * Handles talking to a character and giving it items. The first three ACTIONs show successive
 * lines; the third ends in "CharDie", which tells mListener "FightStart". Using the choco-milk or
 * hopang item records it and consumes one. Once both have been used, a three-way menu appears:
 * options 0 and 2 lead to the fight, and option 1 plays a conversation that ends by sending
 * "EscapeZzang" to mListener.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csEvent_2_3_zzang : csEventObjectBase
{

    /// <summary>
    /// Counts ACTIONs on this instance only. It is not saved through mInfoController, so it starts
    /// from 0 again whenever the object is created.
    /// </summary>
    private int mCount = 0;
    public csEventReceiver mListener;
    
    public csEvent_2_3_zzang()
	{

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
            if (mCount == 0)
            {
                mPlayController.ShowCharacterMessagePopup( LO.String("text_2_3_12"), "zzang_basic", this, string.Empty);
            }
            else if (mCount == 1)
            {
                mPlayController.ShowCharacterMessagePopup(LO.String("text_2_3_13"), "zzang_basic", this, string.Empty);
            }
            else if (mCount == 2)
            {
                mPlayController.ShowCharacterMessagePopup(LO.String("text_2_3_14"), "zzang_basic", this, "CharDie");
            }
            // It keeps climbing past 2, so the fourth action onward matches no branch and shows
            // nothing.
            mCount++;
		}
        else if(_tag == "CharDie")
        {
            // Despite the tag name, this step hands control to mListener's fight start and does
            // not kill the character here.
            mListener.Listener("FightStart");
        }
        else if (_tag == "ITEMUSE")
        {
            string mItem = _info["ITEM"];
            // Other items skip this bookkeeping but still reach KeyCheck, so any item use after
            // both flags are set reopens the menu.
            if (mItem == "item_2_4_choco_milk" || mItem == "item_2_4_hopang")
            {
                // The flag key is "UsedItem_" plus the item id, e.g. "UsedItem_item_2_4_hopang",
                // which is what KeyCheck reads.
                mInfoController.SetStringData("UsedItem_" + mItem, "Y");
                mInfoController.SubItemCount(mItem, "1");
            }

            if (KeyCheck())
            {
                List<string> mList = new List<string>();
                mList.Add(LO.String("text_2_3_53"));
                mList.Add(LO.String("text_2_3_54"));
                mList.Add(LO.String("text_2_3_55"));
                mPlayController.ShowActionPopup(mList, this, "SelectMenu");
            }
        }
        else if (_tag == "SelectMenu")
        {
            string mResult = _info["RESULT"];
            if (mResult == "0")
            {
                mPlayController.ShowCharacterMessagePopup(LO.String("text_2_3_28"), "zzang_basic", this, "CharDie");
            }
            else if (mResult == "1")
            {
                List<ConversationData> mConvers = new List<ConversationData>();
                mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_29"), "hero_blush", false));
                mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_30"), "zzang_basic", false));
                mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_31"), "hero_blush", false));
                mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_32"), "zzang_basic", false));
                mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_33"), "hero_smile", false));
                mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_34"), "zzang_basic", false));
                mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_35"), "hero_blush", false));
                mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_36"), "zzang_basic", false));
                mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_37"), "zzang_basic", false));
                mPlayController.ShowCharacterUserMessagePopup(mConvers, this, "EscapeZzang");
            }
            else if (mResult == "2")
            {
                mPlayController.ShowCharacterMessagePopup(LO.String("text_2_3_38"), "zzang_basic", this, "CharDie");
            }
        }
        else if (_tag == "EscapeZzang")
        {
            mListener.Listener("EscapeZzang");
        }
	}

    /// <summary>
    /// True only when both items' UsedItem flags equal "Y"; the order of use does not matter.
    /// </summary>
    private bool KeyCheck()
    {
        string mChoco = mInfoController.GetStringData("UsedItem_item_2_4_choco_milk");
        string mhopang = mInfoController.GetStringData("UsedItem_item_2_4_hopang");

        if (mhopang == "Y" && mChoco == "Y")
        {
            return true;
        }
        return false;
    }
}
