/*
 * Plays ending type 11 as one chain of tag callbacks through Listener. CustomStart_ clears the
 * black cover, opens the mHideObject spot, hides the player object and shows mHeroObject. It also
 * spawns the boy at mBoyStartPos and calls Talk_. The steps then run in order: the boy walks with
 * a footstep-style sound, a second talk follows, and the screen fades to black while the
 * "yarn_fin" ending image is set. The cover lifts, and after 3 seconds ENDGAME re-enters Listener
 * with "FO". That fades out again, and 1.5 seconds later LoadTile loads "SceneMain".
 */
using UnityEngine;
using Mathfx;
using System.Collections.Generic;
using System;

public class csTileMap_3_10_EndingType_11 : csEventTileMapBase
{
	public GameObject mBoyStartPos = null;
	
	public GameObject mHeroObject = null;
	
	/// <summary>
	/// Hidden at start while its csTileInfo, mHideInfo, is made walkable and stripped of its event.
	/// </summary>
	public GameObject mHideObject = null;
	
	public csTileInfo mHideInfo = null;
	
	private csMonsterNavAni mBoyNav = null;
	
	private csCharacterNav mCharNav = null;
	
	private csPlayEndingController mEndingController = null;
	
	public void CustomStart_()
	{
		// Clears any cover left on when this map starts; no follow-up tag is requested.
		mPlayController.DisableBlackCoverUnderUI( this, string.Empty );
		mHideObject.SetActive( false );
		mHideInfo.mEnableMove = true;
		mHideInfo.mHaveEvent = false;
		
		// GameObject.Find returns null when no active object has this name. The scene must hold an
		// active "EndingGameController", or GetComponent throws here.
		mEndingController = GameObject.Find("EndingGameController").GetComponent<csPlayEndingController>();
		
		// The player object is switched off and mHeroObject on. The csCharacterNav below is still
		// read from the now inactive player object.
		mPlayController.mPlayerObject.SetActive( false );
		mHeroObject.SetActive( true );
		
		mCharNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
		
		GameObject boyPrefab = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "Character_boy_2_blood_Base" );
		boyPrefab.transform.parent = gameObject.transform;
		mBoyNav = boyPrefab.GetComponent<csMonsterNavAni>();
		mBoyNav.mStartPosition = mBoyStartPos;
		// The boy shares mCharController's tile controller and starts facing down at its marker.
		mBoyNav.mTileController = mCharController.mTileController;
		boyPrefab.transform.position = mBoyStartPos.transform.position;
		mBoyNav.SetCharAnimState( "DOWN_idle" );
		
		// Talk_ opens the sequence, and its popup ends by handing "EndingAni_1" to Listener.
		Talk_();
	}
	
	/// <summary>
	/// Tag order: EndingAni_1 to EndingAni_5, then ENDGAME after 3 seconds, then FO, Black, and
	/// LoadTile after 1.5 seconds. Each step except the two Invoke delays is started by the
	/// callback of the one before.
	/// </summary>
	public override void Listener( string _tag = "", Dictionary<string , string> _info = null )
	{
		if(_tag == "EndingAni_1")
		{
			// This sound keeps playing through the walk and is stopped when the boy arrives and
			// "EndingAni_2" comes back.
			AudioController.Play( "sound_5_121_ashioto2" );
			mBoyNav.MoveAndShowDirection( new Vector2( 9, 8 ), "LEFT", this, "EndingAni_2" );
		}
		else if(_tag == "EndingAni_2")
		{
			AudioController.Stop( "sound_5_121_ashioto2" );
			List<ConversationData> _list = new List<ConversationData>();
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_28" ), "boy_scary3", false ) );
			// The hero answers only with the "sys_event_ellipsis" system string, never with a text
			// line.
			_list.Add( ConversationData.CreateData( LO.SysString( "sys_event_ellipsis" ), "hero_angry", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_29" ), "boy_scary3", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_30" ), "boy_scary3", false ) );
			_list.Add( ConversationData.CreateData( LO.SysString( "sys_event_ellipsis" ), "hero_angry", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_31" ), "boy_scary3", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_32" ), "boy_scary3", false ) );
			
			mPlayController.ShowCharacterUserMessagePopup( _list, this, "EndingAni_3", 0 );
		}
		else if(_tag == "EndingAni_3")
		{
			mPlayController.EnableBlackCoverUnderUI( this, "EndingAni_4" );
		}
		else if(_tag == "EndingAni_4")
		{
			AudioController.Play( "sound_5_122_kishimi" );
			// The image is switched on and given its sprite while the screen is covered. Lifting
			// the cover then reveals it and reports "EndingAni_5".
			mEndingController.mEndingImage.gameObject.SetActive( true );
			mEndingController.mEndingImage.spriteName = "yarn_fin";
			mPlayController.DisableBlackCoverUnderUI( this, "EndingAni_5" );
		}
		else if(_tag == "EndingAni_5")
		{
			// ENDGAME is reached by name through Invoke and only re-enters Listener with "FO".
			Invoke( "ENDGAME", 3.0f );
		}
		else if(_tag == "FO")
		{
			mPlayController.EnableBlackCoverUnderUI( this, "Black" );
		}
		else if(_tag == "Black")
		{
			// Like "ENDGAME", LoadTile is found by name, so both method names must stay as
			// written.
			Invoke( "LoadTile", 1.5f );
		}
	}
	
	private void LoadTile()
	{
		Application.LoadLevel( "SceneMain" );
		mPlayController.DisableBlackCoverUnderUI( null, string.Empty );
	}
	
	private void ENDGAME()
	{
		Listener( "FO" );
	}
	
	/// <summary>
	/// Builds the opening exchange of seventeen entries: the boy's lines with the hero's ellipsis
	/// replies between them.
	/// </summary>
	private void Talk_()
	{
		List<ConversationData> _list = new List<ConversationData>();
		_list.Add( ConversationData.CreateData( LO.String( "text_5_8_16" ), "boy_scary3", false ) );
		_list.Add( ConversationData.CreateData( LO.SysString( "sys_event_ellipsis" ), "hero_angry", false ) );
		_list.Add( ConversationData.CreateData( LO.String( "text_5_8_17" ), "boy_scary3", false ) );
		_list.Add( ConversationData.CreateData( LO.SysString( "sys_event_ellipsis" ), "hero_angry", false ) );
		_list.Add( ConversationData.CreateData( LO.String( "text_5_8_18" ), "boy_scary3", false ) );
		_list.Add( ConversationData.CreateData( LO.SysString( "sys_event_ellipsis" ), "hero_angry", false ) );
		_list.Add( ConversationData.CreateData( LO.String( "text_5_8_19" ), "boy_scary3", false ) );
		_list.Add( ConversationData.CreateData( LO.String( "text_5_8_20" ), "boy_scary3", false ) );
		_list.Add( ConversationData.CreateData( LO.String( "text_5_8_21" ), "boy_scary3", false ) );
		_list.Add( ConversationData.CreateData( LO.String( "text_5_8_22" ), "boy_scary3", false ) );
		_list.Add( ConversationData.CreateData( LO.String( "text_5_8_23" ), "boy_scary3", false ) );
		_list.Add( ConversationData.CreateData( LO.String( "text_5_8_24" ), "boy_scary3", false ) );
		_list.Add( ConversationData.CreateData( LO.SysString( "sys_event_ellipsis" ), "hero_angry", false ) );
		_list.Add( ConversationData.CreateData( LO.String( "text_5_8_25" ), "boy_scary3", false ) );
		_list.Add( ConversationData.CreateData( LO.String( "text_5_8_26" ), "boy_scary3", false ) );
		_list.Add( ConversationData.CreateData( LO.SysString( "sys_event_ellipsis" ), "hero_angry", false ) );
		_list.Add( ConversationData.CreateData( LO.String( "text_5_8_27" ), "boy_scary3", false ) );
		
		mPlayController.ShowCharacterUserMessagePopup( _list, this, "EndingAni_1", 0 );
	}
}
