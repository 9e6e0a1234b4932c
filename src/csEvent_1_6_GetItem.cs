/*
 * A generic pickup, configured per object by mItemKey and two message keys. ACTION shows
 * mMessageStr while "Get" plus the item key is empty. "AskGetItem" offers a take or leave choice,
 * and the first option grants one item, sets the flag and hides the shadow object.
 */
using UnityEngine;
using System.Collections.Generic;
public class csEvent_1_6_GetItem : csEventObjectBase {
	public GameObject mShadowObject ;
	/// <summary>
	/// This is the localization key for the prompt. mGetMessageStr is the key shown after the item
	/// is taken.
	/// </summary>
	public string mMessageStr = string.Empty ;
	public string mGetMessageStr = string.Empty ;
	public string mItemKey = string.Empty ;
	
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ) {
		if( _tag == "ACTION" )
		{
			// For example, item_1_6_book gives "Getitem_1_6_book", which is the same key the room
			// check reads.
			string aItemGet = mInfoController.GetStringData( "Get" + mItemKey ) ;
			if( aItemGet == string.Empty )
			{
				if( mItemKey == "item_1_6_fish" )
				{
					AudioController.Play("sound_2_80_wa_1");
				}
				else if( mItemKey == "item_1_6_flower" )
				{
					AudioController.Play("sound_5_72_flower");
				}
				mPlayController.ShowMessagePopup( LO.String( mMessageStr ) , this , "AskGetItem" ) ;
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
			string aResult = _info[ "RESULT" ] ;
			if( aResult == "0" )
			{
				mPlayController.ShowMessagePopup( LO.String( mGetMessageStr ) , this , string.Empty ) ;
				mInfoController.AddItemCount( mItemKey , "1" ) ;
				mInfoController.SetStringData( "Get" + mItemKey , "Y" ) ;
				
				// Once picked up, the book's tile becomes walkable and no longer has an event.
				if( mItemKey == "item_1_6_book" )
				{
					gameObject.GetComponent<csTileInfo>().mEnableMove = true ;
					gameObject.GetComponent<csTileInfo>().mHaveEvent = false ;
				}
				mShadowObject.SetActive( false ) ;
			}
		}
	}
}
