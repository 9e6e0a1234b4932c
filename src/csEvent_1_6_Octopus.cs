/*
 * Gives the pickaxe once the room is completed. ACTION prompts only when "Map_1_6_Set" is "Y" and
 * "GetItemPickaxe" is empty. The first option of the take or leave choice then grants one pickaxe
 * and sets the flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_6_Octopus : csEventObjectBase {
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ) {
		if( _tag == "ACTION" )
		{
			string aOctopus = mInfoController.GetStringData( "Map_1_6_Set" ) ;
			string aAlrealdyGetItem = mInfoController.GetStringData( "GetItemPickaxe" ) ;
			// Before the room is completed, or after the pickaxe has been taken, the ACTION does
			// nothing.
			if( aOctopus == "Y" && aAlrealdyGetItem == string.Empty )
			{
				AudioController.Play("sound_4_96_Mannequin");
				mPlayController.ShowMessagePopup( LO.String( "text_1_6_17" ) , this , "AskGetItem" ) ;
			}
		}
		else if( _tag == "AskGetItem" )
		{
			List< string> aList = new List< string >( ) ;
			aList.Add( LO.SysString( "sys_event_item_get" ) ) ;
			aList.Add( LO.SysString( "sys_event_nothing" ) ) ;
			mPlayController.ShowActionPopup( aList , this , "GetItem" ) ;
		}
		else if( _tag == "GetItem" )
		{
			if( _info[ "RESULT" ] == "0" )
			{
				mPlayController.ShowMessagePopup( LO.String( "text_1_6_18" ) , this , string.Empty ) ;
				mInfoController.AddItemCount( "item_1_6_pickaxe" , "1" ) ;
				mInfoController.SetStringData( "GetItemPickaxe" , "Y" ) ;
			}
		}
	}
}
