/*
 * Two tile events rebuild their scene state from stored flags when they start: a cafe door that
 * becomes a plain door once its key is used, and a note that gives a hint item and then
 * disappears. Each one writes its flag or item state first and then reads it back through a
 * refresh method. Starting the scene therefore shows the state reached in earlier play.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_3_4_CafeDoor : csEventObjectBase {

    public override void CustomStart ()
    {
        RefreshState();
    }
	public override void Listener (string _tag, Dictionary<string, string> _info = null)
	{
        
        if(_tag == "ITEMUSE")
        {
            string _item = _info["ITEM"];
            
            // The door type changes to DOOR at once, and the flag lets RefreshState repeat this on
            // the next start.
            if(_item == "item_3_7_cafe_key")
            {
                mInfoController.SubItemCount("item_3_7_cafe_key", "1");
                gameObject.GetComponent<csItemHaveEvent>().mEventType = "DOOR";
                mInfoController.SetStringData("GetItem_3_7_CafeKey", "Y");
            }
        }
        else if(_tag == "ACTION")
        {
            string _key = mInfoController.GetStringData("GetItem_3_7_CafeKey");
            
            // While the key flag is empty, the door only reports that it is closed; after that,
            // ACTION does nothing here.
            if(_key == string.Empty)
            {
                mPlayController.ShowMessagePopup(LO.SysString("sys_event_close"), this, string.Empty);
            }
        }
            
        
	}
	
	public void RefreshState()
	{
	    string _key = mInfoController.GetStringData("GetItem_3_7_CafeKey");
        // Only switches the type to DOOR; an empty flag leaves whatever type the component already
        // has.
        if(_key== "Y")
        {
            gameObject.GetComponent<csItemHaveEvent>().mEventType = "DOOR";
        }
	}
}
public class csEvent_3_6_message : csEventObjectBase {

    public GameObject mMessageObject = null;
    public override void CustomStart()
    {
        base.CustomStart ();
        // Restores the note's visibility and tile flags on start.
        RefreshItemState();
    }
    public override void Listener (string _tag, Dictionary<string, string> _info)
    {
        base.Listener (_tag, _info);
        
        if(_tag == "ACTION")
        {
            bool _enable_get = mInfoController.ItemEnableGetState("item_3_8_hint");
            
            if(_enable_get == true)
            {
                mPlayController.ShowMessagePopup(LO.String("text_3_6_1"), this, "EVENT_1");
            }
        }
        
        else if(_tag == "EVENT_1")
        {
            List<string> _list = new List<string>();
            _list.Add(LO.SysString("sys_event_item_get"));
            _list.Add(LO.SysString("sys_event_nothing"));
            
            mPlayController.ShowActionPopup(_list, this,"EVENT_2");
        }
        
        else if(_tag == "EVENT_2")
        {
            string _result = _info["RESULT"];
            if(_result == "0")
            {
                 mPlayController.ShowMessagePopup(LO.String("text_3_6_2"), this, "EVENT_3");
                mInfoController.AddItemCount("item_3_8_hint", "1");
                mInfoController.SetItemDisable("item_3_8_hint");
                // Called after SetItemDisable, so the state read inside is already false and the
                // note hides.
                RefreshItemState();
            }

        }
    }
	
	/// <summary>
	/// While the hint can be obtained, the note is visible and its tile blocks movement but carries
	/// the event; afterwards the note hides, and the tile becomes walkable with no event.
	/// </summary>
	public void RefreshItemState()
	{
	    bool _enable = mInfoController.ItemEnableGetState("item_3_8_hint");
	    mMessageObject.SetActive(_enable);
	    
	    csTileInfo tileInfo = gameObject.GetComponent<csTileInfo>();
	    tileInfo.mEnableMove = !_enable;
	    tileInfo.mHaveEvent = _enable;
	}
}
