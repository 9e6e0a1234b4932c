/*
 * Decides how the shuttle ghost appears on this floor 3 map, based on a barcode item and the
 * stored follow-mode flag. On the first visit, when the flag is empty, CreateMonsterBegin places a
 * frozen ghost at mStartTile and turns the player left. It then runs a four-popup exchange through
 * the EVENT_1 to EVENT_4 tags and sets the flag to "Y". EVENT_4 re-enables the ghost's
 * csMonsterNav so it can move. On later visits with "Y", CreateMonsterShuttle spawns the ghost on
 * the player's start tile after one second, without a dialogue.
 */
using UnityEngine;
using Mathfx;
using System.Collections.Generic;
using System;

public class csTileMap_3_5_Controller : csEventTileMapBase
{
	public GameObject mMonster = null;
	
	/// <summary>
	/// Fixed spawn point used only for the first appearance; later spawns use the player's start
	/// tile.
	/// </summary>
	public GameObject mStartTile = null;
	
	public override void CustomStart()
	{
		csBGMManager.GetInstance().PlayBGM ( "BGM_3floor" );
		base.CustomStart();	
	}
	
	public override void Listener( string _tag, Dictionary<string , string> _info )
	{
		base.Listener( _tag,_info );

		if( _tag == "SettingDoneListener" )
		{
			CheckMonsterFollowMode();
		}
		else if( _tag == "EVENT_1" )
		{
			// EVENT_1 to EVENT_3 alternate ghost and hero lines, each popup naming the next tag.
			// The exchange starts from the hero popup in CreateMonsterBegin.
			mPlayController.ShowCharacterMessagePopup
			(
				LO.String( "text_3_3_7" ), "shuttle_ghost", this, "EVENT_2", 0
			);
		}
		else if( _tag == "EVENT_2" )
		{
			mPlayController.ShowCharacterMessagePopup
			(
				LO.String( "text_3_3_8" ), "hero_dismay", this, "EVENT_3", 0
			);
		}
		else if( _tag == "EVENT_3" )
		{
			mPlayController.ShowCharacterMessagePopup
			(
				LO.String( "text_3_3_9" ), "shuttle_ghost", this, "EVENT_4", 0
			);
		}
		else if( _tag == "EVENT_4" )
		{
			// Reads mMonster, so this step relies on CreateMonsterBegin having set it. Turning the
			// navigation back on lets the ghost move at the speed set earlier.
			csMonsterNav monsterNav = mMonster.GetComponent<csMonsterNav>();
			monsterNav.enabled = true;
		}
	}
	
	//몬스터 팔로우모드 체크
	public void CheckMonsterFollowMode()
	{
		// While "item_3_6_room_barcode" reports an enabled state, no ghost is created at all,
		// whatever the flag holds.
		bool equipBarcode = mInfoController.ItemEnableGetState( "item_3_6_room_barcode" );
		if( equipBarcode == false )
		{
			string followMode = mInfoController.GetStringData( "MonsterFollowMode_Floor3" );
			// An empty flag marks the first visit. Storing "Y" right after the setup makes every
			// later visit take the delayed plain spawn instead.
			if( followMode == string.Empty )
			{
				CreateMonsterBegin();
				mInfoController.SetStringData( "MonsterFollowMode_Floor3", "Y" );
			}
			else if( followMode == "Y" )
			{
				Invoke( "CreateMonsterShuttle", 1.0f );
			}
		}
	}
	
	public void CreateMonsterBegin()
	{
		
		if(AudioController.IsPlaying("sound_3_138_litruv_ghost_whispers")){
			AudioController.Stop("sound_3_138_litruv_ghost_whispers");	
		}
		AudioController.Play("sound_3_138_litruv_ghost_whispers");		
		
		csBGMManager.GetInstance().PlayBGM("BGM_guest_keffystay_8bit_drum_loop");
		GameObject playGameController = GameObject.Find( "PlayGameController" );
		csPlayGameController pgc = playGameController.GetComponent<csPlayGameController>();
		
		GameObject ch = pgc.mPlayerObject;
		mMonster = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "monster_shuttle_ghost_Base" );
		mMonster.transform.parent = pgc.mMapContainer.transform ;
		
		csCharacterController pCtrl = ch.GetComponent<csCharacterController>() ;
		
		csMonsterNav monsterNav = mMonster.GetComponent<csMonsterNav>();
		monsterNav.mTileController = gameObject.GetComponent<csTileController>();
		// Unlike the plain spawn, the first appearance uses the mStartTile marker.
		GameObject startTile = mStartTile ;
		monsterNav.mStartPosition = startTile;
		
		mMonster.transform.position = monsterNav.mStartPosition.transform.position;
		
		csMonsterDirection monsterDir = mMonster.GetComponent<csMonsterDirection>();
		monsterDir.mPlayerObject = ch;
		
		monsterDir.SetTrigger( "RIGHT_idle" );
		
		// Disabled so the ghost stands still, facing right, until the EVENT_4 step turns it back
		// on.
		monsterNav.enabled = false ;
		
		mPlayController.ShowCharacterMessagePopup
		(
			LO.String( "text_3_3_6" ), "hero_dismay", this, "EVENT_1", 0
		);					
		
		// The speed is set now although navigation is off. "Y" gives 0.3 and anything else gives
		// 1.2, and it applies once EVENT_4 enables the component.
		string goggleUsed = mInfoController.GetStringData("Event_Item_Goosle_Used_Floor_3");

		if(goggleUsed == "Y"){
			monsterNav.mSpeed = 0.3f;
		} else {
			monsterNav.mSpeed = 1.2f;
		}

		// Both direction fields are set to "LEFT" before SetCharAnimStateDirection, which turns
		// the player's pose to face the ghost placed at its right.
		pCtrl.mCharacterDirection = "LEFT";
		pCtrl.mCurrCharDirection = "LEFT";
		pCtrl.SetCharAnimStateDirection();
	}
	
	/// <summary>
	/// Restarts the whisper but leaves the current music unchanged, unlike CreateMonsterBegin.
	/// </summary>
	public void CreateMonsterShuttle()
	{
		if(AudioController.IsPlaying("sound_3_138_litruv_ghost_whispers")){
			AudioController.Stop("sound_3_138_litruv_ghost_whispers");	
		}
		AudioController.Play("sound_3_138_litruv_ghost_whispers");		
		
		GameObject playGameController = GameObject.Find( "PlayGameController" );
		csPlayGameController pgc = playGameController.GetComponent<csPlayGameController>();
		
		GameObject ch = pgc.mPlayerObject;
		mMonster = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "monster_shuttle_ghost_Base" );
		mMonster.transform.parent = pgc.mMapContainer.transform ;
		
		csCharacterController pCtrl = ch.GetComponent<csCharacterController>() ;
	
		csMonsterNav monsterNav = mMonster.GetComponent<csMonsterNav>();
		monsterNav.mTileController = gameObject.GetComponent<csTileController>();
		GameObject startTile = pCtrl.mPlayerStartTile;
		monsterNav.mStartPosition = startTile;
		
		mMonster.transform.position = monsterNav.mStartPosition.transform.position;
		
		csMonsterDirection monsterDir = mMonster.GetComponent<csMonsterDirection>();
		monsterDir.mPlayerObject = ch;
		
		string goggleUsed = mInfoController.GetStringData("Event_Item_Goosle_Used_Floor_3");
		if(goggleUsed == "Y"){
			monsterNav.mSpeed = 0.3f;
		} else {
			monsterNav.mSpeed = 1.2f;
		}
	}
}
