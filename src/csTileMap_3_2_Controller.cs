/*
 * Starts floor 3 music on this map. When Listener receives "SettingDoneListener" and the stored
 * floor 3 follow-mode flag is "Y", it spawns the shuttle ghost one second later. The ghost starts
 * on the player's start tile, faces the player, and its speed depends on a stored item flag.
 */
using UnityEngine;
using Mathfx;
using System.Collections.Generic;

public class csTileMap_3_2_Controller : csEventTileMapBase
{
	public GameObject mMonster = null;
	
	public override void CustomStart()
	{
		// Music is set before base.CustomStart runs.
		csBGMManager.GetInstance().PlayBGM ( "BGM_3floor" );
		base.CustomStart();	
	}
	
	public override void Listener( string _tag, Dictionary<string , string> _info )
	{
		// The base handles every tag first, and this class only adds the "SettingDoneListener"
		// reaction.
		base.Listener( _tag,_info );

		if( _tag == "SettingDoneListener" )
		{
			CheckMonsterFollowMode();
		}
	}
	
	//몬스터 팔로우모드 체크
	public void CheckMonsterFollowMode()
	{
		string followMode = mInfoController.GetStringData( "MonsterFollowMode_Floor3" );
		// Only "Y" leads to a spawn; an empty or any other stored value leaves the map without a
		// ghost.
		if( followMode == "Y" )
		{
			Invoke( "CreateMonsterShuttle", 1.0f );
		}
	}
	
	public void CreateMonsterShuttle()
	{
		
		// Any whisper still playing is stopped first, so Play starts the clip again.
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
		// The ghost appears on the tile where the player entered this map.
		monsterNav.mStartPosition = startTile;
		
		mMonster.transform.position = monsterNav.mStartPosition.transform.position;
		
		csMonsterDirection monsterDir = mMonster.GetComponent<csMonsterDirection>();
		monsterDir.mPlayerObject = ch;
		
		string goggleUsed = mInfoController.GetStringData("Event_Item_Goosle_Used_Floor_3");
		// With "Y" stored the ghost moves at 0.3, a quarter of the usual 1.2.
		if(goggleUsed == "Y"){
			monsterNav.mSpeed = 0.3f;
		} else {
			monsterNav.mSpeed = 1.2f;
		}
	}
}
