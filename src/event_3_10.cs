/*
 * Item pickups and a small puzzle in one room, each driven by chained popups. A doll and a chip
 * hand out toy items once the companion flag SubboyJoin is "Y", a bottle and some cheese give a
 * glass and cheese, and a counter reveals a boy after three knocks, who gives a ball bag in
 * exchange for tears. Each Listener branches on the tag and gives the popup it opens the next tag,
 * so each later step arrives as another Listener call. One-time pickups are recorded as "GetItem_"
 * plus an item key set to "Y" in mInfoController. The counter also keeps its knock count in a
 * field of its own.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Configurable pickup: before the companion joins it only shows mBasicMsg; afterwards it offers
/// mItemKey once and hides mHideObject when the item is taken.
/// </summary>
public class csEvent_3_10_ChairDoll : csEventObjectBase
{
    public GameObject mHideObject = null;
    
    /// <summary>
    /// mFirstMsg, mSecondMsg and mBasicMsg are localization keys passed to LO.String, not display
    /// text.
    /// </summary>
    public string mFirstMsg = string.Empty;
    public string mSecondMsg = string.Empty;
    
    /// <summary>
    /// Used both as the item id and inside the "GetItem_" flag key, so two dolls with the same key
    /// share one pickup.
    /// </summary>
    public string mItemKey = string.Empty;
    public string mBasicMsg = string.Empty;
    
    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        if(_tag == "ACTION")
        {
            string subboy__join = mInfoController.GetStringData ("SubboyJoin");
            if(subboy__join == "Y")
            {
                string _get_item = mInfoController.GetStringData ("GetItem_"+mItemKey);
                // Once the flag is "Y", ACTION does nothing at all, so the item is given at most
                // once.
                if(_get_item == string.Empty)
                {
                    mPlayController.ShowMessagePopup(LO.String(mFirstMsg), this, "AskGetItem");
                }             
            }
            else
                mPlayController.ShowMessagePopup(LO.String(mBasicMsg), this, string.Empty);
        }
        
        else if(_tag == "AskGetItem")
        {
            List<string> _list = new List<string>();
            _list.Add(LO.SysString("sys_event_item_get"));
            _list.Add(LO.SysString("sys_event_nothing"));
            
            // RESULT "0" is the get option and "1" is nothing.
            mPlayController.ShowActionPopup(_list, this,"GetItem");
        }
        
        else if(_tag == "GetItem")
        {
            string _result = _info["RESULT"];
            if(_result == "0")
            {
                mPlayController.ShowMessagePopup(LO.String(mSecondMsg), this, string.Empty);
                // The flag written here is the one the ACTION branch checks, and hiding
                // mHideObject removes the visible item.
                mInfoController.AddItemCount(mItemKey, "1");
                mInfoController.SetStringData ("GetItem_"+mItemKey, "Y");
                mHideObject.SetActive(false);
            }
        }
    }
    
}
/// <summary>
/// Bottle that gives one glass while the glass can still be obtained.
/// </summary>
public class csEvent_3_10_bottle : csEventObjectBase 
{
    public override void CustomStart()
    {
        base.CustomStart ();
    }
    public override void Listener (string _tag, Dictionary<string, string> _info)
    {
        base.Listener (_tag, _info);
        
        if(_tag == "ACTION")
        {
            mPlayController.ShowMessagePopup(LO.String("text_3_10_1"), this, "EVENT_1");
        }
        
        else if(_tag == "EVENT_1")
        {
            bool _enable_get = mInfoController.ItemEnableGetState("item_3_10_glass");
            
            if(_enable_get == true)
            {
                mPlayController.ShowMessagePopup(LO.String("text_3_10_2"), this, "EVENT_2");
            }
        }
        
        else if(_tag == "EVENT_2")
        {
            // After this, ItemEnableGetState for the glass is false, so later visits end at the
            // first message.
            mInfoController.SetItemDisable("item_3_10_glass");
            mInfoController.AddItemCount("item_3_10_glass", "1");
        }
    }
}
/// <summary>
/// Cheese source that offers cheese only when none is held.
/// </summary>
public class csEvent_3_10_cheese : csEventObjectBase
{
    public override void CustomStart()
    {
        base.CustomStart ();
    }
    public override void Listener (string _tag, Dictionary<string, string> _info)
    {
        base.Listener (_tag, _info);
        
        if(_tag == "ACTION")
        {
            mPlayController.ShowMessagePopup(LO.String("text_3_10_3"), this, "EVENT_1");
        }
        
        else if(_tag == "EVENT_1")
        {
            string cheese = mInfoController.ItemCount("item_3_10_cheese");
            // The count comes back as text and must parse as an integer. With "0" the offer
            // appears and with "1" it does not, so at most one cheese is held from here. Feeding
            // cheese to the 3_7 monster brings the count back to 0 and reopens the offer.
            int counting = int.Parse(cheese);
            if(counting <= 0)
            mPlayController.ShowMessagePopup(LO.String("text_3_10_4"), this, "EVENT_2");
        }
        
        else if(_tag == "EVENT_2")
        {
            // The item is not disabled here, so the pickup can repeat after the cheese is used.
            mInfoController.AddItemCount("item_3_10_cheese", "1");
        }
    }
}
/// <summary>
/// One tile with two pickups, chosen by SubboyJoin: toy_5 once the companion has joined, otherwise
/// the memory chip while it can still be obtained.
/// </summary>
public class csEvent_3_10_chip : csEventObjectBase
{
    public GameObject mHideObject = null;
    public override void CustomStart()
    {
        base.CustomStart ();
    }
    public override void Listener (string _tag, Dictionary<string, string> _info)
    {
        base.Listener (_tag, _info);
        
        if(_tag == "ACTION")
        {
           
           string subboy__join = mInfoController.GetStringData ("SubboyJoin");
            if(subboy__join == "Y")
            {
                // The flag key here is fixed and not built from a field, unlike the doll.
                string _get_item = mInfoController.GetStringData ("GetItem_item_3_10_toy_5");
                if(_get_item == string.Empty)
                {
                    mPlayController.ShowMessagePopup(LO.String("text_3_10_55"), this, "AskGetItem");
                }             
            }
            else
            {
                // This branch is the only route to the memory chip here, and it is taken only
                // while the companion has not joined.
                bool _enable_get = mInfoController.ItemEnableGetState("item_1_2_memory_chip");
            
                if(_enable_get == true)
                {
                    mPlayController.ShowMessagePopup(LO.String("text_3_10_8"), this, "EVENT_1");
                }
            }
            
        }
        
        else if(_tag == "EVENT_1")
        {
            mPlayController.ShowMessagePopup(LO.String("text_3_10_9"), this, "EVENT_2");
        }
        
        else if(_tag == "EVENT_2")
        {
            mInfoController.SetItemDisable("item_1_2_memory_chip");
            mInfoController.AddItemCount("item_1_2_memory_chip", "1");
        }
        else if(_tag == "AskGetItem")
        {
            List<string> _list = new List<string>();
            _list.Add(LO.SysString("sys_event_item_get"));
            _list.Add(LO.SysString("sys_event_nothing"));
            
            mPlayController.ShowActionPopup(_list, this,"GetItem");
        }
        
        else if(_tag == "GetItem")
        {
            string _result = _info["RESULT"];
            if(_result == "0")
            {
                mPlayController.ShowMessagePopup(LO.String("text_3_10_63"), this, string.Empty);
                mInfoController.AddItemCount("item_3_10_toy_5", "1");
                mInfoController.SetStringData ("GetItem_item_3_10_toy_5", "Y");
                // Hides the toy's visible object; the memory chip branch leaves mHideObject alone.
                mHideObject.SetActive(false);
            }
        }
    }
}
/// <summary>
/// Counter puzzle: knocking three times reveals a boy, and giving him tears starts a dialogue that
/// ends with the ball bag.
/// </summary>
public class csEvent_3_10_counter : csEventObjectBase
{
    /// <summary>
    /// Counts "0" choices across visits and is never reset, so the knocks need not be in a row.
    /// </summary>
    public int mKnockCount = 0;
    public csTileMap_3_10_Controller mTileController = null;

    public override void CustomStart()
    {
        base.CustomStart ();
    }
    public override void Listener (string _tag, Dictionary<string, string> _info)
    {
        base.Listener (_tag, _info);
        
        if(_tag == "ACTION")
        {
            string _get_ball_bag = mInfoController.GetStringData("GetItem_item_3_10_ball_bag");
            // After the ball bag is taken, the counter ignores actions.
            if(_get_ball_bag != "Y")
            {
                // Once the boy is shown, ACTION replays his crying conversation instead of the
                // knock prompt.
                if(mTileController.IsLittleBoyVisible() == true)
                {
                    List<ConversationData> _conversation = new List<ConversationData>();
                    _conversation.Add(ConversationData.CreateData(LO.String
                    ("text_3_10_27"), "boy_cry", false));
                    _conversation.Add(ConversationData.CreateData(LO.SysString("sys_event_question"), "hero_basic", false));
                    _conversation.Add(ConversationData.CreateData(LO.String
                    ("text_3_10_29"), "boy_cry", false));
                    _conversation.Add(ConversationData.CreateData(LO.SysString("sys_event_question"), "hero_basic", false));
                    _conversation.Add(ConversationData.CreateData(LO.String
                    ("text_3_10_30"), "boy_cry", false));
            
                    // Lines are shown in list order, and each entry pairs its text with a portrait
                    // key.
                    mPlayController.ShowCharacterUserMessagePopup(_conversation, this, "EVENT_NOTHIGN");
                }
                else
                {
                    mPlayController.ShowMessagePopup(LO.String("text_3_10_14"), this, "EVENT_1");
                }
            }
        }
        
        else if(_tag == "EVENT_1")
        {
            string _item_used = mInfoController.GetStringData("UsedItem_3_3_tears");
            // Knocking is offered only until the tears have been given.
            if(_item_used == string.Empty)
            {
                List<string> _list = new List<string>();
                _list.Add(LO.SysString("sys_event_do"));
                _list.Add(LO.SysString("sys_event_nothing"));
                mPlayController.ShowActionPopup(_list, this, "EVENT_2");          
            }
        }
        else if(_tag == "EVENT_2")
        {
            string _result = _info["RESULT"];
            
            if(_result == "0")
            {
               // Only the "0" choice adds to the count; "1" leaves it unchanged, but the check
               // below still runs.
               mKnockCount++;
            }
            
            // For the answers 0, 1, 0, 0 the count goes 1, 1, 2, 3, and the black cover starts on
            // the fourth answer; the cover calls back with EVENT_3.
            if(mKnockCount >= 3)
            mPlayController.EnableBlackCoverUnderUI(this, "EVENT_3");
        }
        
        else if(_tag == "EVENT_3")
        {
            // The boy is shown while the screen is covered, then the cover is removed; EVENT_4
            // does nothing.
            mTileController.ShowLittleBoy();
            mPlayController.DisableBlackCoverUnderUI(this, "EVENT_4");
            

        }
        
        else if(_tag == "EVENT_4")
        {
            
        }
        
        else if(_tag == "ITEMUSE")
        {
            string _item = _info["ITEM"];
            
            // Tears are taken only while the boy is visible; if they are used earlier, they stay
            // in the inventory.
            if(mTileController.IsLittleBoyVisible() == true && _item == "item_3_3_tears")
            {
                mInfoController.SubItemCount("item_3_3_tears", "1");
                // This flag stops EVENT_1 from offering the knock again.
                mInfoController.SetStringData("UsedItem_3_3_tears", "Y");
                StartSecondConversation();     
            }
        }
        else if(_tag == "EVENT_5")
        {
            // Reached when the second conversation closes; the GetItem flag makes later ACTION
            // calls silent.
            mPlayController.ShowMessagePopup(LO.String("text_3_10_48"), this, "EVENT_6");
            mInfoController.AddItemCount("item_3_10_ball_bag", "1");
            mInfoController.SetStringData("GetItem_item_3_10_ball_bag", "Y");
        }
        
    }
    

    /// <summary>
    /// Builds the second dialogue in display order and shows it; its closing tag EVENT_5 hands over
    /// the ball bag.
    /// </summary>
    public void StartSecondConversation()
    {
        List<ConversationData> _conversation = new List<ConversationData>();
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_31"), "boy_basic", false));
            _conversation.Add(ConversationData.CreateData(LO.SysString("sys_event_question"), "hero_basic", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_32"), "boy_basic", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_33"), "hero_basic", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_34"), "boy_basic", false));
            _conversation.Add(ConversationData.CreateData(LO.SysString("sys_event_question"), "hero_basic", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_35"), "boy_basic", false));
            _conversation.Add(ConversationData.CreateData(LO.SysString("sys_event_question"), "hero_basic", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_36"), "boy_basic", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_37"), "hero_basic", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_38"), "boy_lovely", false));
            _conversation.Add(ConversationData.CreateData(LO.SysString("sys_event_question"), "hero_basic", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_39"), "boy_basic", false));
            _conversation.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_shy", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_40"), "boy_lovely", false));
            _conversation.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_shy", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_41"), "boy_lovely", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_42"), "hero_blush", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_43"), "boy_lovely", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_44"), "hero_blush", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_45"), "boy_lovely", false));
            _conversation.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_shy", false));
            _conversation.Add(ConversationData.CreateData(LO.String
            ("text_3_10_46"), "boy_basic", false));
            
            mPlayController.ShowCharacterUserMessagePopup(_conversation, this, "EVENT_5");
    }
}
