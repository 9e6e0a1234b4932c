/*
 * Three scene objects react to tags passed to Listener: a locked door that opens when a four-digit
 * code is entered after the barcode item is used, and two water sources that kill the player if
 * drunk or turn a glass into a tears item. Each handler opens a popup and hands it the next tag,
 * and that tag is then handled by a later branch. Choices made in popups arrive in
 * _info["RESULT"]. Progress is kept in mInfoController string flags and item counts, and the door
 * reads its flag again on start to restore its lock state.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Door whose csItemHaveEvent state switches from LOCK/EVENT to UNLOCK/EVENTDOOR once the correct
/// code is entered.
/// </summary>
public class csEvent_3_1_LockDoor : csEventObjectBase {

    /// <summary>
    /// Optional monster whose mSpeed is set to 0 while the code popup is open and back to 1
    /// afterwards; when it is null, those steps are skipped.
    /// </summary>
    public csMonsterNav mMonster = null;
    public override void CustomStart()
    {
        base.CustomStart ();
        // Restores the lock state from the stored Event_3_1_LockDoorOpened flag when the object
        // starts.
        RefreshState();
    }
	public override void Listener (string _tag, Dictionary<string, string> _info)
	{
        base.Listener (_tag, _info);
        
        if(_tag == "ACTION")
        {
            // The EVENT_1 branch below is empty, so this message ends the interaction.
            mPlayController.ShowMessagePopup(LO.String("text_3_1_2"), this, "EVENT_1");  
        }
        else if(_tag == "ITEMUSE")
        {
            string _item = _info["ITEM"];
            // Any other item is ignored.
            if(_item == "item_3_6_room_barcode")
            {
                if(mMonster != null)
                    mMonster.mSpeed = 0;
                    
                // The entry comes back under the EVENT_ACTOIN_1 tag, with the typed digits in
                // RESULT.
                mPlayController.ShowPasswordPopup (4, this, "EVENT_ACTOIN_1", 0);  
                // MonsterBreadStop is "Y" only while the popup is open; the result branch clears
                // it to an empty string.
                mInfoController.SetStringData ("MonsterBreadStop", "Y");
            }
        }
        
        else if(_tag == "EVENT_1")
        {
            
        }
        
        else if(_tag == "EVENT_ACTOIN_1")
        {
            // Runs for right and wrong entries alike, so the monster always resumes at speed 1,
            // whatever its speed was before.
            if(mMonster != null)
            mMonster.mSpeed = 1;
            mInfoController.SetStringData ("MonsterBreadStop", string.Empty);
            string _result = _info["RESULT"];
            // Only an exact string match opens the door; any other entry plays the denied sound
            // and shakes the screen, and the barcode is kept for another try.
            if(_result == "7942")
            {
                 AudioController.Play("sound_0_08_start_enter");
                mInfoController.SetStringData ("MonsterFollowMode_Floor3", "N");
                mInfoController.SetStringData ("Event_3_1_LockDoorOpened", "Y");
                // Both the hint and the barcode are spent, and the hint is disabled so the note in
                // the 3_6 event no longer offers it.
                mInfoController.SubItemCount ("item_3_8_hint", "1");
                mInfoController.SetItemDisable ("item_3_8_hint");
                mInfoController.SubItemCount ("item_3_6_room_barcode", "1");
                
                // Must follow the SetStringData call above, because RefreshState reads that flag
                // to unlock.
                RefreshState();
            }
            else
            {
                AudioController.Play("sound_0_33_suntemple_access_denied");
                mPlayController.ShakeScreen(false);
            }
        }
	}
	
	public void RefreshState()
	{
	    string _is_opened = mInfoController.GetStringData ("Event_3_1_LockDoorOpened");
        // Requires a csItemHaveEvent on the same GameObject.
        csItemHaveEvent _component = gameObject.GetComponent<csItemHaveEvent>();
       
	    // Any value other than "Y", including the empty string of a fresh game, counts as locked.
	    if(_is_opened == "Y")
	    {
	        _component.mEventState = "UNLOCK";
	        _component.mEventType = "EVENTDOOR"; 
	    }
	    else
	    {
	        _component.mEventState = "LOCK";
	        _component.mEventType = "EVENT"; 
	    }
	}
}
/// <summary>
/// Water that kills the player if drunk and, when a glass is used on it, trades the glass for tears
/// in two steps.
/// </summary>
public class csEvent_3_1_Water : csEventObjectBase 
{
    public override void CustomStart()
    {
        base.CustomStart ();
    }
	public override void Listener (string _tag = "", Dictionary<string, string> _info = null)
	{
        base.Listener (_tag, _info);
        
        if(_tag == "ACTION")
        {
            mPlayController.ShowMessagePopup(LO.String("text_3_3_1"), this, "EVENT_1");
        }
        
        else if(_tag == "EVENT_1")
        {
            List<string> _list = new List<string>();
            _list.Add(LO.SysString("sys_event_drink"));
            _list.Add(LO.SysString("sys_event_nothing"));
            // The order of the options sets the RESULT index: "0" is drink and "1" is nothing.
            mPlayController.ShowActionPopup(_list, this, "EVENT_2");
        }
        
         else if(_tag == "EVENT_2")
        {
            string _result = _info["RESULT"];
            // Any result other than "0" shows the nothing message.
            if(_result == "0")
            {
                csCharacterController characterController = mPlayController.mPlayerObject.GetComponent<csCharacterController>();
                characterController.CharacterDie("Default",0.5f, false);
            }
            else
            {
                mPlayController.ShowMessagePopup(LO.String("text_3_3_3"), this, "EVENT_NOTHING");
            }
        }
        else if(_tag == "ITEMUSE")
        {
            string _item = _info["ITEM"];
            
            if(_item == "item_3_10_glass")
            {
                 mPlayController.ShowMessagePopup(LO.String("text_3_3_4"), this, "EVENT_3");
                 // The glass is removed now; the tears are added only in the EVENT_3 step that
                 // follows this message.
                 mInfoController.SubItemCount("item_3_10_glass", "1");
            }
        }
        
        else if(_tag == "EVENT_3")
        {
            mPlayController.ShowMessagePopup(LO.String("text_3_3_5"), this, "EVENT_4");
            mInfoController.AddItemCount("item_3_3_tears", "1");
            mInfoController.SetItemDisable("item_3_3_tears");
        }
        
	}
}
/// <summary>
/// Variant of the water with a third menu option that fills the glass; using the glass from the
/// item menu does nothing here.
/// </summary>
public class csEvent_3_3_water : csEventObjectBase {

    public override void CustomStart()
    {
        base.CustomStart ();
    }
    public override void Listener (string _tag, Dictionary<string, string> _info)
    {
        base.Listener (_tag, _info);
        
        if(_tag == "ACTION")
        {
            AudioController.Play("sound_6_31_in_water");
            mPlayController.ShowMessagePopup(LO.String("text_3_3_1"), this, "EVENT_1");
        }
        
        else if(_tag == "ITEMUSE")
        {
            string _item = _info["ITEM"];
            
            if(_item == "item_3_10_glass")
            {
            
            }
        }
        
        else if(_tag == "EVENT_1")
        {
            string _count = mInfoController.ItemCount("item_3_10_glass");
            
            if(int.Parse(_count) > 0)
            {
                
            }
            // The options are indexed in RESULT as "0" drink, "1" nothing and "2" fill the glass.
            List<string> _list = new List<string>();
            _list.Add(LO.SysString("sys_event_drink"));
            _list.Add(LO.SysString("sys_event_nothing"));
            _list.Add(LO.String("text_3_3_10"));
            mPlayController.ShowActionPopup(_list, this, "EVENT_2");
        }
        
         else if(_tag == "EVENT_2")
        {
            string _result = _info["RESULT"];
            if(_result == "0")
            {
                // Drinking shows this message first, then EVENT_4 plays the poison sound and kills
                // the player.
                mPlayController.ShowMessagePopup(LO.String("text_3_3_2"), this, "EVENT_4");
                
            }
            
            else if(_result == "1")
            {
                mPlayController.ShowMessagePopup(LO.String("text_3_3_3"), this, "EVENT_NOTHING");
            }
            
            else if(_result == "2" && mInfoController.ItemCount("item_3_10_glass") != "0")
            {
                // Reached only when RESULT is "2" and the glass count text is not exactly "0";
                // without a glass, choice "2" does nothing.
                mPlayController.ShowMessagePopup(LO.String("text_3_3_4"), this, "EVENT_5");
            }
        }
        
        else if(_tag == "EVENT_4")
        {
            AudioController.Play("sound_3_42_poison");
            csCharacterController characterController = mPlayController.mPlayerObject.GetComponent<csCharacterController>();
            characterController.CharacterDie("Default",0.5f, false);
        }
        
        else if(_tag == "EVENT_5")
        {
            // The empty follow-up tag ends the chain; the glass is swapped for tears straight
            // away.
            mPlayController.ShowMessagePopup(LO.String("text_3_3_5"), this, string.Empty);
            AudioController.Play("sound_3_44_honey_get");
            mInfoController.SubItemCount("item_3_10_glass", "1");
            mInfoController.AddItemCount("item_3_3_tears", "1");
            mInfoController.SetItemDisable("item_3_3_tears");
        }
    }
}
