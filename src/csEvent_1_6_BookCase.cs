/*
 * Toggles one of three bookcases on each ACTION by swapping between two child objects. The state
 * is recorded under "SetBookCase" plus the index. Turning a bookcase on also runs the shared
 * eight-flag check, which tells the tile controller "Map_1_6_Set" once every room puzzle flag is
 * "Y".
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_6_BookCase : csEventObjectBase {
	public List<GameObject> mBookCase = new List<GameObject>( ) ;
	public csTileMap_1_6_Controller mTileController ;
	/// <summary>
	/// This index is appended to the flag key, and the check reads only indexes 0, 1 and 2.
	/// </summary>
	public int mIndex_ ;
	
	/// <summary>
	/// The toggle starts false, so the first ACTION turns the bookcase on and writes "Y".
	/// </summary>
	private bool mActionBool ;
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ) {
		if( _tag == "ACTION" )
		{
			AudioController.Play("sound_1_34_bookcase");
			mActionBool = !mActionBool ;
			if( mActionBool )
			{
				mInfoController.SetStringData( "SetBookCase" + mIndex_.ToString() , "Y" ) ;
				mBookCase[0].SetActive( true ) ;
				mBookCase[1].SetActive( false ) ;
				// The check runs only when switching on, because switching off clears one of the
				// required flags.
				EventKeyCheck() ;
			}
			else
			{
				mInfoController.SetStringData( "SetBookCase" + mIndex_.ToString() , string.Empty ) ;
				mBookCase[0].SetActive( false ) ;
				mBookCase[1].SetActive( true ) ;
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
		// All eight flags must be exactly "Y". Any empty flag stops the room completion.
		if( aFish == "Y" && aBook == "Y" && aFlower == "Y" && aUsedBook == "Y" && aBookCase0 == "Y" && aBookCase1 == "Y" && aBookCase2 == "Y" && aPenguinDoll == "Y" )
		{
			mTileController.Listener( "Map_1_6_Set" , null ) ;
		}
	}
}
