/*
 * Starts floor 3 music and takes one "item_2_9_3page_key" from the stored item count on every
 * CustomStart. When Listener receives "SettingDoneListener" and the stored floor 3 follow-mode
 * flag is "Y", it spawns the shuttle ghost after one second. The ghost sits on the player's start
 * tile, faces the player, and moves at a speed set by an item flag.
 */
using UnityEngine;
using Mathfx;
using System.Collections.Generic;

public class csTileMap_3_4_Controller : csEventTileMapBase
{
	public GameObject mMonster = null;
	
	public override void CustomStart()
	{
		csBGMManager.GetInstance().PlayBGM ( "BGM_3floor" );
	
		base.CustomStart();	
		
		// The subtraction runs after base.CustomStart, on every start of this map, with the amount
		// passed as the string "1".
		mInfoController.SubItemCount( "item_2_9_3page_key", "1" );
	}
	
	public override void Listener( string _tag, Dictionary<string , string> _info )
	{
		base.Listener( _tag,_info );

		// The base has already handled the tag, and only "SettingDoneListener" adds work here.
		if( _tag == "SettingDoneListener" )
		{
			CheckMonsterFollowMode();
		}
	}
	
	//몬스터 팔로우모드 체크
	public void CheckMonsterFollowMode()
	{
		string followMode = mInfoController.GetStringData( "MonsterFollowMode_Floor3" );
		// Only "Y" spawns; an empty or other stored value leaves the map without a ghost.
		if( followMode == "Y" )
		{
			Invoke( "CreateMonsterShuttle", 1.0f );
		}
	}
	
	public void CreateMonsterShuttle()
	{
		
		// Stopping the whisper first makes Play start it again rather than leaving an older play
		// running.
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
		GameObject startTile = pCtrl.mPlayerStartTile;
		// The spawn point is the tile where the player entered this map.
		monsterNav.mStartPosition = startTile;
		
		mMonster.transform.position = monsterNav.mStartPosition.transform.position;
		
		csMonsterDirection monsterDir = mMonster.GetComponent<csMonsterDirection>();
		monsterDir.mPlayerObject = ch;
		
		string goggleUsed = mInfoController.GetStringData("Event_Item_Goosle_Used_Floor_3");
		// Stored "Y" slows the ghost to 0.3 from the usual 1.2, four times slower.
		if(goggleUsed == "Y"){
			monsterNav.mSpeed = 0.3f;
		} else {
			monsterNav.mSpeed = 1.2f;
		}
	}
}
