/*
 * Using the flower item here shows the flower, makes this tile walkable, sets "UsedItemFlower" and
 * removes one flower from the inventory.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_6_FlowerSet : csEventObjectBase {
	public GameObject mShowFlower ;
	
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ) {
		if( _tag == "ITEMUSE" )
		{
			string aItemKey = _info[ "ITEM" ] ;
			if( aItemKey == "item_1_6_flower" )
			{
				mShowFlower.SetActive( true ) ;
				gameObject.GetComponent<csTileInfo>().mEnableMove = true ;
				mInfoController.SetStringData( "UsedItemFlower" , "Y" ) ;
				mInfoController.SubItemCount( aItemKey , "1" ) ;
			}
		}
	}
}
