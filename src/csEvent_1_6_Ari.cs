/*
 * Runs a one-time conversation with a character and hands out a USB item. An ACTION shows a
 * nine-line dialogue only while the "GetItemUSB" flag is empty. The popup's callback tag "GetItem"
 * then grants the item and sets the flag, so later ACTIONs do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_6_Ari : csEventObjectBase {
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ) {
		if( _tag == "ACTION" )
		{
			string aItemUSB = mInfoController.GetStringData( "GetItemUSB" ) ;
			// An empty flag means the USB has not been given yet. Once it is "Y", the ACTION
			// branch ends without showing anything.
			if( aItemUSB == string.Empty )
			{
				List<ConversationData> aList = new List<ConversationData>( ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_6_5" ) , "hero_smile" ) ) ;
				aList.Add( ConversationData.CreateData( LO.SysString( "sys_event_ellipsis" ) , "ari_basic" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_6_6" ) , "hero_smile" ) ) ;
				aList.Add( ConversationData.CreateData( LO.SysString( "sys_event_ellipsis" ) , "ari_basic" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_6_7" ) , "hero_smile" ) ) ;
				aList.Add( ConversationData.CreateData( LO.SysString( "sys_event_ellipsis" ) , "ari_basic" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_6_8" ) , "hero_shy" ) ) ;
				aList.Add( ConversationData.CreateData( LO.SysString( "sys_event_ellipsis" ) , "ari_basic" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_6_9" ) , "hero_smile" ) ) ;
				// The popup is given this object and the tag "GetItem", which is the tag the
				// second branch handles.
				mPlayController.ShowCharacterUserMessagePopup( aList , this , "GetItem" ) ;
			}
		}
		else if( _tag == "GetItem" )
		{
			// There is no result check in this branch, so any "GetItem" call grants one USB and
			// sets the flag.
			mPlayController.ShowMessagePopup( LO.String( "text_1_6_16" ) , this , string.Empty ) ;
			mInfoController.AddItemCount( "item_1_6_usb" , "1" ) ;
			mInfoController.SetStringData( "GetItemUSB" , "Y" ) ;
		}
	}
}
