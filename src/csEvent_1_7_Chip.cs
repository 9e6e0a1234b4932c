/*
 * Accepts memory chips into one of four slots, each marking "UsedItemChip_" plus its index. After
 * every item use it counts all four slot flags. When the count reaches four, it tells mListener
 * "KeybordSet" and sets "RoomMoveKeybordOn", which the button event reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_7_Chip : csEventObjectBase {
	public GameObject mShowChipObject ;
	public int mChipIndex ;
	public csEventReceiver mListener ;
	private int mCount ;
	
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ) {
		if( _tag == "ITEMUSE" )
		{
			// The count is rebuilt from the stored flags on each use, so slot order does not
			// matter. For example, slots 0, 2 and 3 filled give 3.
			mCount = 0 ;
			string aUsed = mInfoController.GetStringData( "UsedItemChip_" + mChipIndex.ToString() ) ;
			if( aUsed == string.Empty )
			{
				AudioController.Play("sound_1_112_fblack_button");
				string aItemKey = _info[ "ITEM" ] ;
				if( aItemKey == "item_1_2_memory_chip" )
				{
					mShowChipObject.SetActive( true ) ;
					mInfoController.SubItemCount( aItemKey , "1" ) ;
					mInfoController.SetStringData( "UsedItemChip_" + mChipIndex.ToString() , "Y" ) ;
				}
			}
			
			// Only indexes 0 to 3 are counted, so mChipIndex values outside that range never add
			// to the total.
			for( int i = 0; i < 4; i++ )
			{
				string aChip = mInfoController.GetStringData( "UsedItemChip_" + i.ToString() ) ;
				if( aChip == "Y" )
				{
					mCount ++ ;
				}
			}
			
			if( mCount == 4 )
			{
				mListener.Listener( "KeybordSet" , null ) ;
				mInfoController.SetStringData( "RoomMoveKeybordOn" , "Y" ) ;
			}
		}
	}
}
