/*
 * Offers the penguin doll once. ACTION prompts while "GetItemPenguinDoll" is empty, and
 * "AskGetItem" shows a take or leave choice. The first option hides the doll, grants
 * item_1_8_penguin_toy, which csEvent_1_6_PenguinDoll accepts, and sets the flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_8_GetDoll : csEventObjectBase
{
	public GameObject mDollObject ;
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null )
	{
		if( _tag == "ACTION" )
		{
			string aItemGet = mInfoController.GetStringData( "GetItemPenguinDoll" ) ;
			if( aItemGet == string.Empty )
			{
				AudioController.Play("sound_1_45_Penguin");
				mPlayController.ShowMessagePopup( LO.String( "text_1_8_1" ) , this , "AskGetItem" ) ;
			}
		}
		else if( _tag == "AskGetItem" )
		{
			List< string > aList = new List< string >( ) ;
			aList.Add( LO.SysString( "sys_event_item_get" ) ) ;
			aList.Add( LO.SysString( "sys_event_nothing" ) ) ;
			mPlayController.ShowActionPopup( aList , this , "GetItem" ) ;
		}
		else if( _tag == "GetItem" )
		{
			string aResult = _info[ "RESULT" ] ;
			// Only result "0" acts, so choosing to leave keeps the offer open for the next ACTION.
			if( aResult == "0" )
			{
				// The tile becomes walkable and loses its event, so the doll spot no longer
				// reacts.
				gameObject.GetComponent<csTileInfo>().mEnableMove = true ;
				gameObject.GetComponent<csTileInfo>().mHaveEvent = false ;
				mDollObject.SetActive( false ) ;
				mPlayController.ShowMessagePopup( LO.String( "text_1_8_2" ) , this , string.Empty ) ;
				mInfoController.AddItemCount( "item_1_8_penguin_toy" , "1" ) ;
				mInfoController.SetStringData( "GetItemPenguinDoll" , "Y" );
				AudioController.Play("sound_0_22_item_get");
			}
		}
	}
}
