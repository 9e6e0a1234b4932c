/*
 * Handles the penguin doll slot in two phases. Using the penguin toy item places the doll, sets
 * "SetPenguinDoll" and runs the shared eight-flag room check. Later, once "Map_4_4_StartAni" is
 * "Y", ACTION offers the doll as item toy_10 through the same ask, choose and take chain as
 * csEvent_1_6_GetDoll, hiding the doll when it is taken. keyCheck then picks which line follows
 * the pickup.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_6_PenguinDoll : csEventObjectBase {
	public GameObject mPenguinDoll ;
	public csTileMap_1_6_Controller mTileController ;
	
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ) {
		if( _tag == "ITEMUSE" )
		{
			string aItemKey = _info[ "ITEM" ] ;
			if( aItemKey == "item_1_8_penguin_toy" )
			{
				// Using the toy removes one from the inventory and makes the doll object appear.
				mInfoController.SubItemCount( aItemKey , "1" ) ;
				mInfoController.SetStringData( "SetPenguinDoll" , "Y" ) ;
				mPenguinDoll.SetActive( true ) ;
				EventKeyCheck() ;
			}
		}
		else if( _tag == "ACTION" )
		{
			// Placing the doll and offering it back are gated separately, so an ACTION before the
			// animation flag does nothing.
			string aAni = mInfoController.GetStringData( "Map_4_4_StartAni" ) ;
			if( aAni == "Y" )
			{
				string aItemGet = mInfoController.GetStringData( "GetItem_item_1_6_toy_10" ) ;
				if( aItemGet == string.Empty )
				{
					mPlayController.ShowMessagePopup( LO.String( "text_1_6_26" ) , this , "AskGetItem" ) ;
				}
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
			// Only result "0" acts. Both blocks below test it, so choosing to leave changes
			// nothing.
			string aResult = _info[ "RESULT" ] ;
			if( aResult == "0" )
			{
				mPlayController.ShowMessagePopup( LO.String( "text_1_6_22" ) , this , string.Empty ) ;
				mInfoController.AddItemCount( "item_1_6_toy_10" , "1" ) ;
				mInfoController.SetStringData( "GetItem_item_1_6_toy_10" , "Y" ) ;
				mPenguinDoll.SetActive( false ) ;
			}
			if( aResult == "0" )
			{
				// For example, if toy_9 was taken first, both flags are now "Y", keyCheck is false
				// and the ellipsis line shows. Taking this doll first gives the two-line dialogue
				// instead.
				if( keyCheck() )
				{
					List<ConversationData> aList = new List<ConversationData>( ) ;
					aList.Add( ConversationData.CreateData( LO.String( "text_1_6_23" ) , "ari_basic" ) ) ;
					aList.Add( ConversationData.CreateData( LO.String( "text_1_6_24" ) , "hero_smile" ) ) ;
					mPlayController.ShowCharacterUserMessagePopup( aList , this , string.Empty ) ;
				}
				else
				{
					mPlayController.ShowCharacterMessagePopup( LO.SysString( "sys_event_ellipsis" ) , "ari_basic" , this , string.Empty ) ;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns true unless both toy flags are "Y".
	/// </summary>
	public bool keyCheck( )
	{
		string aDoll1 = mInfoController.GetStringData( "GetItem_item_1_6_toy_9" ) ;
		string aDoll2 = mInfoController.GetStringData( "GetItem_item_1_6_toy_10" ) ;
		if( aDoll1 == "Y" && aDoll2 == "Y" )
		{
			 return false ;
		}
		return true ;
	}
	
	/// <summary>
	/// A copy of the room check. Placing the doll supplies its "SetPenguinDoll" flag.
	/// </summary>
	void EventKeyCheck( )
	{
		string aFish = mInfoController.GetStringData( "UsedItemFish" ) ;
		string aBook = mInfoController.GetStringData( "Getitem_1_6_book" ) ;
		string aFlower = mInfoController.GetStringData( "SetItemFlower" ) ;
		string aUsedBook = mInfoController.GetStringData( "UsedItem_1_6_Book" ) ;
		string aBookCase0 = mInfoController.GetStringData( "SetBookCase0" ) ;
		string aBookCase1 = mInfoController.GetStringData( "SetBookCase1" ) ;
		string aBookCase2 = mInfoController.GetStringData( "SetBookCase2" ) ;
		string aPenguinDoll = mInfoController.GetStringData( "SetPenguinDoll" ) ;
		if( aFish == "Y" && aBook == "Y" && aFlower == "Y" && aUsedBook == "Y" && aBookCase0 == "Y" && aBookCase1 == "Y" && aBookCase2 == "Y" && aPenguinDoll == "Y" )
		{
			mTileController.Listener( "Map_1_6_Set" , null ) ;
		}
	}
}
