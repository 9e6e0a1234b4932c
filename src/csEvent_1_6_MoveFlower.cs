/*
 * Watches a movable flower each frame. When it reaches grid index (1, 9), it disables the mover,
 * sets "SetItemFlower", blocks the tile in mTile_9_1_info and runs the shared eight-flag room
 * check.
 */
using UnityEngine;

public class csEvent_1_6_MoveFlower : csEventObjectBase {
	csMoveableObject mMoveCom ;
	public csTileMap_1_6_Controller mTileController ;
	public csTileInfo mTile_9_1_info ;
	/// <summary>
	/// The target is compared with mMoveCom.mCurrentIndex using Equals, so both components must
	/// match exactly.
	/// </summary>
	private Vector2 mEndPos = new Vector2( 1 , 9 ) ;
	public override void CustomStart( ) {
		// CustomUpdate reads this cached component, so CustomStart must run first.
		mMoveCom = gameObject.GetComponent<csMoveableObject>( ) ;
	}
	
	public override void CustomUpdate( ) {
		if( mMoveCom.mCurrentIndex.Equals( mEndPos ) )
		{
			// Disabling the mover stops any further moves once the target is reached.
			mMoveCom.enabled = false ;
			mInfoController.SetStringData( "SetItemFlower" , "Y" ) ;
			mTile_9_1_info.mEnableMove = false ;
			EventKeyCheck() ;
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
