/*
 * Accepts the book item on this empty bookcase. It shows the filled bookcase, uses up one book and
 * records "UsedItem_1_6_Book". It then runs the same eight-flag room check as the other 1-6 event
 * objects, which signals "Map_1_6_Set" to the tile controller once every flag is "Y".
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_6_EmptyBookCase : csEventObjectBase {
	public GameObject mFullBookCase ;
	public csTileMap_1_6_Controller mTileController ;
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ) {
		if( _tag == "ITEMUSE" )
		{
			// The ITEMUSE caller must supply an "ITEM" entry. Any item other than the book is
			// ignored.
			string aItemKey = _info[ "ITEM" ] ;
			if( aItemKey == "item_1_6_book" )
			{
				mFullBookCase.SetActive( true ) ;
				mInfoController.SubItemCount( aItemKey , "1" ) ;
				mInfoController.SetStringData( "UsedItem_1_6_Book" , "Y" ) ;
				EventKeyCheck() ;
			}
		}
	}
	
	/// <summary>
	/// This is the same flag set the other 1-6 objects check. The book used here supplies
	/// "UsedItem_1_6_Book".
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
