/*
 * Fills one of two fishbowls with the fish item. The first time a fish is used on a bowl, that
 * bowl records "UsedItemFish" plus its index and shows its filled object. Only when both bowl
 * flags are "Y" is one fish removed and the combined "UsedItemFish" flag set, after which the
 * shared eight-flag room check runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_6_Fishbowl : csEventObjectBase {
	public GameObject mFullFish ;
	public csTileMap_1_6_Controller mTileController ;
	
	/// <summary>
	/// Only indexes 0 and 1 are read back when testing whether both bowls are filled.
	/// </summary>
	public int mIndex_ ;
	
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ) {
		if( _tag == "ITEMUSE" )
		{
			string aItemKey = _info[ "ITEM" ] ;
			if( aItemKey == "item_1_6_fish"  )
			{
				// A bowl that is already filled is skipped here, but the both-bowls test below
				// still runs.
				string aFilled = mInfoController.GetStringData( "UsedItemFish" + mIndex_.ToString() ) ;
				if( aFilled == string.Empty )
				{
					mInfoController.SetStringData( "UsedItemFish" + mIndex_.ToString() , "Y" ) ;
					mFullFish.SetActive( true ) ;
				}
				
				string aFilled0 = mInfoController.GetStringData( "UsedItemFish0" ) ;
				string aFilled1 = mInfoController.GetStringData( "UsedItemFish1" ) ;
				if( aFilled0 == "Y" && aFilled1 == "Y" )
				{
					// The item count drops only here. For example, using the fish on bowl 0 fills
					// it but keeps the fish, and using it on bowl 1 then fills that bowl, removes
					// the fish and sets "UsedItemFish".
					mInfoController.SubItemCount( aItemKey , "1" ) ;
					mInfoController.SetStringData( "UsedItemFish" , "Y" ) ;
					EventKeyCheck() ;
				}
			}
		}
	}
	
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
