/*
 * Runs the ending scene on the floor 5 data set. CustomStart_ spawns four producer characters at
 * marker objects under this map and starts a chain of steps. Each step names a string tag that the
 * next callback hands back to Listener. The chain walks two producers, plays a conversation and a
 * message, covers the screen in black, and 1.5 seconds later LoadTile loads "SceneMain". Only
 * producers 1 and 4 are kept in fields, because Listener moves them after setup.
 */
using UnityEngine;
using Mathfx;
using System.Collections.Generic;
using System;

public class csTileMap_3_10_EndingController : csEventTileMapBase
{
	/// <summary>
	/// Marker objects whose positions become the producers' spawn points and start positions. All
	/// four must be assigned, since CustomStart_ reads each transform.
	/// </summary>
	public GameObject mPro_1Start = null;
	public GameObject mPro_2Start = null;
	public GameObject mPro_3Start = null;
	public GameObject mPro_4Start = null;
	
	public GameObject mCeo = null;
	
	/// <summary>
	/// Set in CustomStart_ and used later by the "EndingAni_1" step. Producers 2 and 3 only take a
	/// pose, so they stay local.
	/// </summary>
	private csMonsterNavAni mPro_1_nav = null;
	private csMonsterNavAni mPro_4_nav = null;
	
	public void CustomStart_()
	{
		// Runs first, ahead of the LO.String lookups that the conversation steps make later.
		LO.InitData( LO.DATA_TYPE.FLOOR_5 );
		
		mCeo.SetActive( true );
		
		//producer_1
		GameObject proPrefab_1 = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "character_producer1_Base" );
		proPrefab_1.transform.position = mPro_1Start.transform.position;
		proPrefab_1.transform.parent = transform;
		// Each producer gets this object's csTileController and its own marker as start position
		// before its pose is set.
		mPro_1_nav = proPrefab_1.GetComponent<csMonsterNavAni>();
		mPro_1_nav.mTileController = gameObject.GetComponent<csTileController>();
		mPro_1_nav.mStartPosition = mPro_1Start;
		mPro_1_nav.SetCharAnimState( "LEFT_idle" );
		
		//producer_2
		GameObject proPrefab_2 = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "character_producer2_Base" );
		proPrefab_2.transform.position = mPro_2Start.transform.position;
		proPrefab_2.transform.parent = transform;
		csMonsterNavAni nav_2 = proPrefab_2.GetComponent<csMonsterNavAni>();
		nav_2.mTileController = gameObject.GetComponent<csTileController>();
		nav_2.mStartPosition = mPro_2Start;
		nav_2.SetCharAnimState( "Sit" );
		
		//producer_3
		GameObject proPrefab_3 = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "character_producer3_Base" );
		proPrefab_3.transform.position = mPro_3Start.transform.position;
		proPrefab_3.transform.parent = transform;
		csMonsterNavAni nav_3 = proPrefab_3.GetComponent<csMonsterNavAni>();
		nav_3.mTileController = gameObject.GetComponent<csTileController>();
		nav_3.mStartPosition = mPro_3Start;
		nav_3.SetCharAnimState( "RIGHT_idle" );
		
		//producer_4
		GameObject proPrefab_4 = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "character_producer4_Base" );
		proPrefab_4.transform.position = mPro_4Start.transform.position;
		proPrefab_4.transform.parent = transform;
		mPro_4_nav = proPrefab_4.GetComponent<csMonsterNavAni>();
		mPro_4_nav.mTileController = gameObject.GetComponent<csTileController>();
		mPro_4_nav.mStartPosition = mPro_4Start;
		mPro_4_nav.SetCharAnimState( "LEFT_idle" );
		
		// Starts the tag chain directly instead of waiting for a callback.
		Listener( "EndingAni_1" );
	}
	
	public override void Listener( string _tag, Dictionary<string , string> _info = null )
	{
		if(_tag == "EndingAni_1")
		{
			// Both walks start together. Producer 1 passes an empty tag, so only producer 4's move
			// hands back "EndingAni_2" and advances the scene.
			mPro_1_nav.MoveAndShowDirection( new Vector2( 5, 11 ), "LEFT", this, string.Empty );
			mPro_4_nav.MoveAndShowDirection( new Vector2( 2, 11 ), "RIGHT", this, "EndingAni_2" );
		}
		else if(_tag == "EndingAni_2")
		{
			// Seventeen entries in display order. The key "text_5_8_7" is shown under three
			// portraits in a row, and "text_5_8_14" under two.
			List<ConversationData> _list = new List<ConversationData>();
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_1" ), "je_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_2" ), "so_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_3" ), "je_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_4" ), "wonbin_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_5" ), "so_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_6" ), "wonbin_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_7" ), "hye_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_7" ), "je_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_7" ), "so_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_8" ), "wonbin_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_9" ), "so_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_10" ), "hye_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_11" ), "je_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_12" ), "wonbin_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_13" ), "hye_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_14" ), "so_basic", false ) );
			_list.Add( ConversationData.CreateData( LO.String( "text_5_8_14" ), "je_basic", false ) );
			
			// Closing the whole conversation calls back with "EndingAni_3", which shows one more
			// message.
			mPlayController.ShowCharacterUserMessagePopup( _list, this, "EndingAni_3", 0 );
		}
		else if(_tag == "EndingAni_3")
		{
			mPlayController.ShowMessagePopup( LO.String( "text_5_8_15" ), this, "EndingAni_4" );
		}
		else if(_tag == "EndingAni_4")
		{
			// Once the cover is on it reports "Black", and that step delays the scene change by
			// 1.5 seconds.
			mPlayController.EnableBlackCoverUnderUI( this, "Black" );
		}
		else if(_tag == "Black")
		{
			// Invoke finds LoadTile by its name string, so renaming the method silently stops the
			// scene change.
			Invoke( "LoadTile", 1.5f );
		}
	}
	
	private void LoadTile()
	{
		// After requesting "SceneMain", the cover is switched off with no listener and an empty
		// tag.
		Application.LoadLevel( "SceneMain" );
		mPlayController.DisableBlackCoverUnderUI( null, string.Empty );
	}
}
