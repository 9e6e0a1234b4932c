/*
 * Drives a door that needs the barcode item. Each frame, CustomUpdate picks the event type:
 * "EVENT" on floor "4" before the barcode is used, otherwise "EVENTDOOR". Using the barcode sets
 * "UsedItem_4page_barcode" and removes the item. ACTION without the barcode shows a message.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_7_UsedKey : csEventObjectBase
{
	public override void CustomStart( )
	{
	}
	
	public override void Listener( string _tag , Dictionary<string, string> _info = null )
	{
		if( _tag == "ITEMUSE" )
		{
			string aItemKey = _info["ITEM"];
			if( aItemKey == "item_1_8_4page_barcode" )
			{
				AudioController.Play("sound_3_142_dwhite_barcode_reader");
				mInfoController.SetStringData( "UsedItem_4page_barcode" , "Y" );
				gameObject.GetComponent<csItemHaveEvent>().mEventType = "EVENTDOOR";
				mInfoController.SubItemCount("item_1_8_4page_barcode", "1");
			}
		}
		else if (_tag == "ACTION")
		{
			string aItem = mInfoController.GetStringData("UsedItem_4page_barcode");
			if (aItem != "Y" )
			{
				mPlayController.ShowMessagePopup(LO.String("text_1_1_3_1"), null, string.Empty);				
			}			
		}
	}
	
	public override void CustomUpdate( )
	{
		// The type is recomputed every frame, so a change of "Current_1_7_Floor" updates it. Once
		// the barcode flag is "Y", the type stays "EVENTDOOR".
		string aItem = mInfoController.GetStringData( "UsedItem_4page_barcode" );
		if( aItem != "Y" )
		{
			string aFloor = mInfoController.GetStringData( "Current_1_7_Floor" );
			if( aFloor == "4" )
				gameObject.GetComponent<csItemHaveEvent>().mEventType = "EVENT";
			else
				gameObject.GetComponent<csItemHaveEvent>().mEventType = "EVENTDOOR";
		}
		else
		{
			gameObject.GetComponent<csItemHaveEvent>().mEventType = "EVENTDOOR";
		}			
	}
}
