/*
 * Runs map 2-7, a dark floor that lights up once matches are used, with zombies that are spawned
 * once and then follow the player between maps. Saved string flags restore the state on re-entry.
 * The used-matches flag reapplies the lit state, and a CreateZombie value of exactly "Y" respawns
 * the zombies at the player's start tile one second after entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_2_7_Contoller : csEventTileMapBase 
{
	public GameObject				mSkull_1;
	public GameObject				mSkull_2;
	public GameObject				mFire;
	public GameObject				mBlackTile;
	
	public List<GameObject>			mZombieStartObj = new List<GameObject>();
	public List<csTileInfo>			mBlackTileInfo	= new List<csTileInfo>();

	
	public override void CustomStart()
	{
		csBGMManager.GetInstance().PlayBGM( "BGM_floor2_SampleBand_Weekend_Ft_SampleSinger" );
		string isStart		= mInfoController.GetStringData( "Map_2_7_StartAni" );
		string isMatches	= mInfoController.GetStringData( "UesdItem_2_7_Matches" );
		string createString = mInfoController.GetStringData( "CreateZombie" );

		// The flag is set right after the popup is shown, so the intro plays only on the first
		// visit.
		if( isStart == string.Empty )
		{
			List<ConversationData> say = new List<ConversationData>();

			say.Add(ConversationData.CreateData(LO.String( "text_2_7_1" ), "hero_basic", false ));
			say.Add(ConversationData.CreateData(LO.String( "text_2_7_2" ), "girl_basic", false ));
			say.Add(ConversationData.CreateData(LO.String( "text_2_7_3" ), "hero_basic", false ));
			say.Add(ConversationData.CreateData(LO.String( "text_2_7_4" ), "girl_basic", false ));

			mPlayController.ShowCharacterUserMessagePopup( say, this, string.Empty, 0 ); 

			mInfoController.SetStringData( "Map_2_7_StartAni", "Y" );
		}


		// The room stays dark until matches are used: shadow on and black tiles not walkable.
		// Otherwise the state that FireOn sets is restored, without sound or item use.
		if( isMatches == string.Empty )
		{
			mPlayController.SetEnableShadow( true );

			for( int i = 0; i < mBlackTileInfo.Count; ++i )
				mBlackTileInfo[i].mEnableMove = false;
		}

		else
		{
			mSkull_1.SetActive(false);
			mSkull_2.SetActive(true);
			mFire.SetActive(true);
			mBlackTile.SetActive(false);

			for( int i = 0; i < mBlackTileInfo.Count; ++i )
				mBlackTileInfo[i].mEnableMove = true;
		}


		// Only "Y" matches here; once map 2-8 writes "YY", the zombies are not recreated.
		if( createString == "Y" )
		{
			Invoke("CreateZombie_", 1);
		}
	}


	public override void Listener(string _tag = "", Dictionary<string, string> _info = null) 
	{
		// Lights the room, applying the same state that CustomStart restores later; it also
		// consumes one matches item and saves the used flag.
		if( _tag == "FireOn" )
		{
			mSkull_1.SetActive( false );
			mSkull_2.SetActive( true );
			mFire	.SetActive( true );
			mBlackTile.SetActive( false );
	
			AudioController.Play( "sound_2_127_skull_move2" );

			for( int i = 0; i < mBlackTileInfo.Count; ++i )
				mBlackTileInfo[i].mEnableMove = true;
	
			mPlayController.SetEnableShadow( false );
	
			mInfoController.SubItemCount( "item_2_7_matches", "1" );
			mInfoController.SetStringData( "UesdItem_2_7_Matches", "Y" );
		}

		else if( _tag == "CreateZombie" )
		{
			string createString = mInfoController.GetStringData( "CreateZombie" );

			// Spawns only while the flag is empty, so the zombies are created once. The loop index
			// picks the prefab, so start object i gets monster_zombie_i_Base.
			if( createString == string.Empty )
			{
				for( int i = 0; i < mZombieStartObj.Count; ++i )
				{
					GameObject zombie = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "monster_zombie_" + i.ToString() + "_Base" );
					zombie.transform.parent = mPlayController.mMapContainer.transform;
	
					zombie.transform.position = mZombieStartObj[i].transform.position;
					
	
					csMonsterNav nav = zombie.GetComponent<csMonsterNav>();
					// The zombies navigate using the tile controller on this map's object.
					nav.mTileController  = gameObject.GetComponent<csTileController>();
					nav.mStartPosition   = mZombieStartObj[i];
					
					
					csMonsterDirection controller = zombie.GetComponent<csMonsterDirection>();
					controller.mPlayerObject      = mPlayController.mPlayerObject;
	
					mInfoController.SetStringData( "CreateZombie", "Y" );
				}
			}
		}
	}
	
	
	// =================================================================================================== //
	// Private Func
	// =================================================================================================== //


	void CreateZombie_()
	{
		// Same setup as the CreateZombie tag, except every zombie starts on the player's start
		// tile, so they enter the map where the player did; the flag stays "Y".
		for( int i = 0; i < mZombieStartObj.Count; ++i )
		{
			GameObject zombie = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "monster_zombie_" + i.ToString() + "_Base" );
			zombie.transform.parent = mPlayController.mMapContainer.transform;
			zombie.transform.position = mCharController.mPlayerStartTile.transform.position;
	
			csMonsterNav nav = zombie.GetComponent<csMonsterNav>();
			nav.mTileController  = gameObject.GetComponent<csTileController>();
			nav.mStartPosition   = mCharController.mPlayerStartTile;
			
			
			csMonsterDirection controller = zombie.GetComponent<csMonsterDirection>();
			controller.mPlayerObject      = mPlayController.mPlayerObject;

			mInfoController.SetStringData( "CreateZombie", "Y" );
		}
	}
}
