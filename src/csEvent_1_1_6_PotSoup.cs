/*
 * Drives the soup pot. A touch first offers the warm soup item, and afterwards the pot serves as a
 * cooking station. Fryers, oil and raw chicken must be used in that order. Each accepted item is
 * used up and marked with a "Used"+item key, and items used out of order are ignored without being
 * used up. When all three marks are "Y", they are reset to "N" and a character line plays whose
 * close triggers the chicken animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEvent_1_1_6_PotSoup : csEventObjectBase
{
    public GameObject mPotSoup;
    /// <summary>
    /// The chicken-in-pot object: the fryers make it visible, the oil sets its Animator trigger
    /// "Normal", and the end of the sequence sets "default".
    /// </summary>
    public GameObject mChicken;
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if (_tag == "ACTION")
        {
            string str = mInfoController.GetStringData("GetItemPotSoup");
            if(str == string.Empty)
            {
                AudioController.Play("sound_1_87_soup_pot");
                mPlayController.ShowMessagePopup(LO.String("text_1_1_6_1"), this, "AskPotSoup");
            }
        }
        else if(_tag == "AskPotSoup")
        {
            List<string> list = new List<string>();
            list.Add(LO.SysString("sys_event_item_get"));
            list.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(list, this, "GetPotSoup");
        }
        else if(_tag == "GetPotSoup")
        {
            string result = _info["RESULT"];
            if(result == "0")
            {
                mPotSoup.SetActive(false);
                mInfoController.AddItemCount("item_1_1_6_warm_soup", "1");
                mPlayController.ShowMessagePopup(LO.String("text_1_1_6_2"), this, string.Empty);
                mInfoController.SetStringData("GetItemPotSoup", "Y");
            }
        }else if(_tag == "ITEMUSE") {
            string itemName = _info["ITEM"];
            if (itemName == "item_1_1_6_fryers") {
                // Builds "Useditem_1_1_6_fryers", the exact key that the later branches and
                // ItemKeyCheck read.
                mInfoController.SetStringData("Used" + itemName, "Y");
                mInfoController.SubItemCount(itemName, "1");
                mChicken.SetActive(true);
            } else {
                // Oil is accepted only after the fryers, and chicken only after the oil. For
                // example, using the chicken first leaves all flags empty and keeps the item in
                // the bag.
                string usedFryers = mInfoController.GetStringData("Useditem_1_1_6_fryers");
                if (usedFryers == "Y") {
                    if (itemName == "item_1_1_5_oil") {
                        mInfoController.SetStringData("Used" + itemName, "Y");
                        mInfoController.SubItemCount(itemName, "1");
                        mChicken.GetComponent<Animator>().SetTrigger("Normal");
                    } else {
                        string usedOil = mInfoController.GetStringData("Useditem_1_1_5_oil");
                        if (usedOil == "Y" && itemName == "item_1_1_6_raw_chicken") {
                            mInfoController.SetStringData("Used" + itemName, "Y");
                            mInfoController.SubItemCount(itemName, "1");
                        }
                    }
                }
            }
            //닭볶음탕 확인

            if (ItemKeyCheck()) {
                // Setting "N" makes ItemKeyCheck false again, so the completion line plays once
                // per full set. A new round would need the fryers again before oil is accepted.
                mInfoController.SetStringData("Useditem_1_1_6_fryers", "N");
                mInfoController.SetStringData("Useditem_1_1_5_oil", "N");
                mInfoController.SetStringData("Useditem_1_1_6_raw_chicken", "N");
                mPlayController.ShowCharacterMessagePopup(LO.String("text_1_1_6_10"), "hero_basic", this, "ChickenAni");
            }
        }else if(_tag =="ChickenAni") {
            mChicken.GetComponent<Animator>().SetTrigger("default");
        }
    }

    /// <summary>
    /// Reads the three flags fresh from the save store and returns true only when every one is "Y",
    /// so both "N" and empty count as not done.
    /// </summary>
    bool ItemKeyCheck() {
        string usedFryers = mInfoController.GetStringData("Useditem_1_1_6_fryers");
        string usedOil = mInfoController.GetStringData("Useditem_1_1_5_oil");
        string usedChicken = mInfoController.GetStringData("Useditem_1_1_6_raw_chicken");

         if (usedFryers == "Y" &
            usedOil == "Y" &&
        usedChicken == "Y") {
            return true;
        }
        return false;
    }
}
