/*
 * Two uses of the cable item turn the wifi hub on. The first use sets "UsedCable", and the second
 * sets "WifiOn" and hides mOffWifi; each use consumes one cable. ACTION shows one message before
 * "WifiOn" is set and another after.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_7_WifiHub : csEventObjectBase
{
	public GameObject mOffWifi ;
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null )
	{
		if( _tag == "ACTION" )
		{
			AudioController.Play("sound_1_115_egreen_button_click");
			string aWifi = mInfoController.GetStringData( "WifiOn" ) ;
			if( aWifi == string.Empty )
			{
				mPlayController.ShowMessagePopup( LO.String( "text_1_7_2" ) , this , string.Empty ) ;
			}
			else
			{
				mPlayController.ShowMessagePopup( LO.String( "text_1_7_4" ) , this , string.Empty ) ;
			}
		}
		else if( _tag == "ITEMUSE" )
		{
			string aItemKey = _info[ "ITEM" ] ;
			if( aItemKey == "item_1_2_cable" )
			{
				AudioController.Play("sound_1_108_asmith_pickup01");
				// For example, the first cable, with "UsedCable" empty, shows text_1_7_3. The next
				// cable goes to the else branch and turns the wifi on.
				string aCable = mInfoController.GetStringData( "UsedCable" ) ;
				if( aCable == string.Empty )
				{
					mPlayController.ShowMessagePopup( LO.String( "text_1_7_3" ) , this , string.Empty ) ;
					mInfoController.SubItemCount( aItemKey , "1" ) ;
					mInfoController.SetStringData( "UsedCable" , "Y" ) ;
				}
				else
				{
					mPlayController.ShowMessagePopup( LO.String( "text_1_7_4" ) , this , string.Empty ) ;
					mInfoController.SubItemCount( aItemKey , "1" ) ;
					mInfoController.SetStringData( "WifiOn" , "Y" ) ;
					mOffWifi.SetActive( false ) ;
				}
			}
		}
	}
}
