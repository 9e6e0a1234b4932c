/*
 * Offers a doll item through a three-step popup chain. ACTION asks, "AskGetItem" shows a take or
 * leave choice, and "GetItem" handles the answer. The offer appears only once "Map_4_4_StartAni"
 * is "Y" and while the doll's own flag is empty. Taking the doll is followed by a dialogue or a
 * single line, depending on whether the toy_10 doll, whose flag csEvent_1_6_PenguinDoll sets, has
 * also been taken.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_6_GetDoll : csEventObjectBase {
	public GameObject mHideObject ;
	
	public override void Listener( string _tag , Dictionary<string, string> _info ) {
		if( _tag == "ACTION" )
		{
			string aAni = mInfoController.GetStringData( "Map_4_4_StartAni" ) ;
			if( aAni == "Y" )
			{
				string aItemGet = mInfoController.GetStringData( "GetItem_item_1_6_toy_9" ) ;
				if( aItemGet == string.Empty )
				{
					AudioController.Play("sound_1_45_Penguin");
					mPlayController.ShowMessagePopup( LO.String( "text_1_6_25" ) , this , "AskGetItem" ) ;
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
			// A RESULT of "0" is the first choice, take the item. Any other value leaves
			// everything unchanged.
			string aResult = _info[ "RESULT" ] ;
			if( aResult == "0" )
			{
				mInfoController.SetStringData( "GetItem_item_1_6_toy_9" , "Y" ) ;
				mPlayController.ShowMessagePopup( LO.String( "text_1_6_21" ) , this , string.Empty ) ;
				mInfoController.AddItemCount( "item_1_6_toy_9" , "1" ) ;
				mHideObject.SetActive( false ) ;
			}
			if( aResult == "0" )
			{
				// keyCheck is read after this doll's flag was just set. It is true only while
				// toy_10 is still missing, which gives the two-line dialogue; otherwise the
				// ellipsis line shows.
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
	/// Returns false only when both doll flags are "Y". For example, toy_9 at "Y" with toy_10 empty
	/// returns true.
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
}
