/*
 * Runs the story with a dizzy companion through a chain of popup callback tags. A first ACTION
 * plays a long dialogue and, through "GetItem", gives the refrigerator key. Using the chicken item
 * plays a recovery dialogue. "InputHeroName" then opens name entry, "InitName" greets the hero by
 * the entered name and consumes the chicken, and "SettingGirl" makes the companion follow and sets
 * "FollowGirl".
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_1_8_GirlFriend : csEventObjectBase
{
	public csEventReceiver mListener ;
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null )
	{
		if( _tag == "ACTION" )
		{
			string aGetItem = mInfoController.GetStringData( "GetItemRefrigeratorKey" ) ;
			// Once the key flag is "Y", this ACTION does nothing.
			if( aGetItem == string.Empty )
			{
				List<ConversationData> aList = new List<ConversationData>( ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_8_19" ) , "girl_dizziness" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_8_20" ) , "hero_dismay" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_8_21" ) , "girl_dizziness" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_8_22" ) , "hero_dismay" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_8_23" ) , "girl_dizziness" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_8_24" ) , "hero_dismay" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_8_25" ) , "girl_dizziness" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_8_26" ) , "hero_basic" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_8_27" ) , "girl_dizziness" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_8_28" ) , "hero_basic" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_8_29" ) , "girl_dizziness" ) ) ;
				mPlayController.ShowCharacterUserMessagePopup( aList , this , "GetItem" ) ;
				
			}
		}
		else if( _tag == "GetItem" )
		{
			// There is no result check in this branch, so reaching "GetItem" always grants the
			// key.
			mPlayController.ShowMessagePopup( LO.String( "text_1_8_30" ) , this , string.Empty ) ;
			mInfoController.AddItemCount( "item_1_8_refrigerator_key" , "1" ) ;
			mInfoController.SetStringData( "GetItemRefrigeratorKey" , "Y" ) ;
		}
		else if( _tag == "ITEMUSE" )
		{
			string aItemKey = _info[ "ITEM" ] ;
			// Any other item is ignored. This branch has no flag guard of its own.
			if( aItemKey == "item_1_1_6_chicken_1" )
			{
				List<ConversationData> aList = new List<ConversationData>( ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_8_31" ) , "girl_dizziness" ) ) ;
				aList.Add( ConversationData.CreateData( LO.String( "text_1_8_32" ) , "hero_dismay" ) ) ;
				mPlayController.ShowCharacterUserMessagePopup( aList , this , "InputHeroName") ;
				// The animation state is set on mGirlObject's own csMonsterNavAni. The follow step
				// later looks it up with GetComponentInChildren instead.
				mPlayController.mGirlObject.GetComponent<csMonsterNavAni>().SetCharAnimState( "Recovery" );
				AudioController.Play("sound_0_37_power_up");
			}
		}
		else if( _tag == "InputHeroName" )
		{
			mPlayController.ShowInputName( 5 , this , "InitName" ) ;
		}
		else if( _tag == "InitName" )
		{
			// "Hero_Name" is read right after this, to make the first two lines of the greeting.
			mPlayController.mMessagePopupController.InitPlayInfoContainer() ;
			List<ConversationData> aList = new List<ConversationData>( ) ;
			aList.Add( ConversationData.CreateData( mInfoController.GetStringData( "Hero_Name" ) , "hero_basic" ) ) ;
			aList.Add( ConversationData.CreateData( mInfoController.GetStringData( "Hero_Name" ) + "..." , "girl_smile" ) ) ;
			aList.Add( ConversationData.CreateData( LO.String( "text_1_8_33" ) , "hero_basic" ) ) ;
			aList.Add( ConversationData.CreateData( LO.String( "text_1_8_34" ) , "girl_basic" ) ) ;
			aList.Add( ConversationData.CreateData( LO.String( "text_1_8_35" ) , "hero_basic" ) ) ;
			aList.Add( ConversationData.CreateData( LO.String( "text_1_8_36" ) , "girl_smile" ) ) ;
			mPlayController.ShowCharacterUserMessagePopup( aList , this , "SettingGirl" ) ;
			// The chicken is removed only here, after the name step, not when the item is first
			// used.
			mInfoController.SubItemCount( "item_1_1_6_chicken_1" , "1" ) ;
			mInfoController.SetStringData( "UsedItemChicken" , "Y" ) ;
		}
		else if( _tag == "SettingGirl" )
		{
			// Turns on following and sets the idle animation. "FollowGirl" records that the
			// companion is now following.
			mPlayController.mGirlObject.GetComponent<csCharacterFollow>().mIsPlay = true ;
			mPlayController.mGirlObject.GetComponentInChildren<csMonsterNavAni>().SetCharAnimState( "LEFT_idle" ) ;
			mInfoController.SetStringData( "FollowGirl" , "Y" ) ;
			AudioController.Play("sound_0_31_gkim_retro_bonus_pickup_sfx");
		}
	}
}
