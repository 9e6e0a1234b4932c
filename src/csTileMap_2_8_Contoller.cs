/*
 * Runs map 2-8, where the zombies that followed the player from 2-7 are dealt with using a drink
 * item. Using the drink searches outward from the player for a zombie in a straight, walkable
 * line; if one is found, the zombies freeze and a two-choice popup appears. One choice leads to a
 * fight and the player's death. The other leads to the girl's throw, a drink object and the
 * zombies' recovery, which drops the key on the zombie's tile and saves CreateZombie as "YY".
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_2_8_Contoller : csEventTileMapBase 
{
	public GameObject							mMap_2_8_Key;
	public GameObject							mFightObject;
	public csItemHaveEvent						mTile_21_18_Event;

	public List<GameObject>						mZombieStart            = new List<GameObject>();

	private List<GameObject>					mZombieObject           = new List<GameObject>();
	
	// drink
	private bool								mUseDrinkCheck			= false;
	/// <summary>
	/// Direction from the player toward the zombie that was found, such as "UP"; it is used to
	/// build the girl's throw trigger.
	/// </summary>
	private string								mDrinkDirection			= string.Empty;
	/// <summary>
	/// Tile where the zombie was found; the drink flies there and the key is placed on it.
	/// </summary>
	private GameObject							mShowKeyObject;


	public override void CustomStart()
	{
		csBGMManager.GetInstance().PlayBGM( "BGM_floor2_SampleBand_Weekend_Ft_SampleSinger" );

		string zombieCheck = mInfoController.GetStringData( "CreateZombie" );	
		string unLockCheck = mInfoController.GetStringData( "UnLockDoor_2_8" );
	
		// Restores the unlocked state by turning the tile's event into a door.
		if( unLockCheck == "Y" )
			mTile_21_18_Event.mEventType = "DOOR";

		// Only "Y" respawns the zombies; "YY", saved after they recover, leaves the map without
		// them.
		if( zombieCheck == "Y" )
			Invoke("CreateZombie_", 3 );
	}


	public override void Listener(string _tag = "", Dictionary<string, string> _info = null) 
	{
		if( _tag == "DrinkItemUsed" )
		{
			// Searches up to 5 tiles in each direction from the player's tile, setting
			// mUseDrinkCheck, mShowKeyObject and mDrinkDirection when a zombie is found.
			CheckUsedItem(mCharController.mCurrentPlayerTile, string.Empty, 0, 5 );
			
			
			// Nothing here resets this flag, so after one find, later uses skip the search and go
			// straight to the popup.
			if( mUseDrinkCheck == true )
			{
				for( int i = 0; i < mZombieObject.Count; ++i )
				{
					csMonsterNav nav = mZombieObject[i].GetComponent<csMonsterNav>();
					mZombieObject[i].GetComponentInChildren<Animator>().SetTrigger(nav.mCurrentDirection + "_idle");
				
					nav.mSpeed = 0;
					nav.mCharFollowStop = true;
				}
				
				List<string> btnStrList = new List<string> ();
				
				btnStrList.Add ( LO.String("text_2_8_6") );
				btnStrList.Add ( LO.String("text_2_8_7") );
				
				mPlayController.ShowActionPopup(  btnStrList, this, "SelectDrink" );
			}
		}

		else if( _tag == "SelectDrink" )
		{
			mPlayController.HideKeyPad();

			// RESULT holds the chosen button index as a string: "0" for the first button, "1" for
			// the second.
			string tResult = _info[ "RESULT" ];
			
			if( tResult == "0" )
			{
				mCharController.SetCharAnimStateCompulsionDirection( mCharController.mCurrCharDirection + "_recovery" );

				AudioController.Play("sound_0_37_power_up");
						
				Listener("GirlDie");
			}

			else if( tResult == "1" )
			{
				AudioController.Play( "sound_2_126_sampleuser_cartoon_throw" );
				
				// Makes the girl's fight component report to this controller.
				mPlayController.mGirlObject.GetComponentInChildren<csEvent_2_4_Fight>().mListener = this;

				// For example, a zombie found above the player gives the trigger "UP_throw".
				mPlayController.mGirlObject.GetComponentInChildren<Animator>().SetTrigger( mDrinkDirection + "_throw" );
			}
		}

		else if( _tag == "ZombieDie" )
		{
			GameObject drink = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "Drink_Base" );
			drink.transform.position = mPlayController.mGirlObject.transform.position;
			
			csDrinkMove move	= drink.GetComponent<csDrinkMove>();
			// The drink flies from the girl to the zombie's tile and reports back through
			// mListener.
			move.mTargetPos		= mShowKeyObject.transform.position;
			move.mListener		= this;
			move.mIsPlay		= true;
		}

		else if( _tag == "ZombieRecovery" )
		{
			mInfoController.SubItemCount( "item_2_4_hot_six", "1" );
			mInfoController.SetStringData("UsedItemHotSix" , "Y");

			for( int i = 0; i < mZombieObject.Count; ++i )
			{
				csMonsterNav nav = mZombieObject[i].GetComponent<csMonsterNav>();			
				mZombieObject[i].GetComponentInChildren<Animator>().SetTrigger(nav.mCurrentDirection + "_recovery");

				// Plays once for each zombie.
				AudioController.Play("sound_0_37_power_up");
			}
			
			mMap_2_8_Key.transform.position = mShowKeyObject.transform.position;
			mMap_2_8_Key.SetActive( true );

			// Turns the zombie's tile into a non-walkable event tile that holds the key.
			mShowKeyObject.AddComponent<csEvent_2_8_GetKey>().mKeyObject = mMap_2_8_Key;
			mShowKeyObject.AddComponent<csItemHaveEvent>().mEventType = "EVENT";
			mShowKeyObject.GetComponent<csTileInfo>().mHaveEvent = true;
			mShowKeyObject.GetComponent<csTileInfo>().mEnableMove = false;
			
			AudioController.Play("sound_8_23_watch_drop");

			Listener("ZombieSucces");
		}

		else if( _tag == "GirlDie" )
		{
			for( int i = 0; i < mZombieObject.Count; ++i )
				mZombieObject[i].SetActive( false );

			mFightObject.gameObject.transform.position = mCharController.gameObject.transform.position;
			mFightObject.SetActive( true );
		}

		else if( _tag == "FightEnd" )
		{
			Destroy( mFightObject );
			

			// The girl plays her death state, then the conversation's "Die" callback kills the
			// player.
			csMonsterNavAni controller = mPlayController.mGirlObject.GetComponent<csMonsterNavAni>();
			controller.SetCharAnimState("Die");

			
			List<ConversationData> say = new List<ConversationData>();
			
			
			say.Add( ConversationData.CreateData( LO.String( "text_2_8_5" ), "hero_dismay", false ));
			say.Add( ConversationData.CreateData( LO.String( "text_2_8_1" ), "hero_angry", false ));


			mPlayController.ShowCharacterUserMessagePopup(say, this, "Die", 0 );
		}

		else if( _tag == "Die" )
		{
			mCharController.CharacterDie("Default" , 0.5f );
		}

		else if( _tag == "ZombieSucces" )
		{

			List<ConversationData> say = new List<ConversationData>();

			say.Add( ConversationData.CreateData( LO.String( "text_2_8_2" ), "hero_dismay", false ));
			say.Add( ConversationData.CreateData( LO.String( "text_2_8_3" ), "girl_basic", false ));

			mPlayController.ShowCharacterUserMessagePopup(say, this, string.Empty, 0 );

			// Marks the zombies as resolved; the 2-7 CreateZombie tag also requires an empty flag,
			// so it cannot spawn them again either.
			mInfoController.SetStringData( "CreateZombie", "YY" );
		}
	}
	
	
	// =================================================================================================== //
	// Event Func
	// =================================================================================================== //
	void CheckUsedItem( GameObject csTileInfoObj , string Direction = "" ,
	                    int _Count = 0 , int _maxCount = 5 )
	{
		// Recursive straight-line search. With no direction, it fans out from the start tile at
		// count 1 in the order UP, DOWN, LEFT, RIGHT. With a direction, it checks one walkable
		// tile against every zombie's mCurrentIndex, then moves on to the next tile in the same
		// direction. Trace: tiles at counts 1 to 5 are checked, and the call at count 6 returns. A
		// non-walkable tile ends that line, and once a zombie is found every remaining call
		// returns, so the first hit in that order wins.
		if( mUseDrinkCheck == false && _Count <= _maxCount )
		{
			if( Direction == string.Empty )
			{
				csTileInfo tile = csTileInfoObj.GetComponent<csTileInfo>();
				
				CheckUsedItem( tile.mFriendTiles[ "UP" ]   , "UP"   , _Count + 1 , _maxCount );
				CheckUsedItem( tile.mFriendTiles[ "DOWN" ] , "DOWN" , _Count + 1 , _maxCount );
				CheckUsedItem( tile.mFriendTiles[ "LEFT" ] , "LEFT" , _Count + 1 , _maxCount );
				CheckUsedItem( tile.mFriendTiles[ "RIGHT" ], "RIGHT", _Count + 1 , _maxCount );
			}
			
			else
			{
				csTileInfo tile = csTileInfoObj.GetComponent<csTileInfo>();
				
				if( tile.mEnableMove == true )
				{
					for( int i = 0; i < mZombieObject.Count; ++i )
					{
						Vector2 zPos = mZombieObject[i].GetComponent<csMonsterNav>().mCurrentIndex;
						
						if( zPos.x == tile.mTileIndexX && zPos.y == tile.mTileIndexY )
						{
							mUseDrinkCheck = true;
							
							mShowKeyObject = csTileInfoObj;
							
							mDrinkDirection = Direction;
						}
					}
				
					GameObject nextTile = tile.mFriendTiles[Direction];
				
					CheckUsedItem( nextTile , Direction , _Count + 1 , 5 );
				}
			}
		}
	}
	
	
		void CreateZombie_()
	{
		// Always creates three zombies, prefabs 0 to 2, on the player's start tile, and keeps them
		// in mZombieObject for the drink search and the later steps.
		for( int i = 0; i < 3; ++i )
		{
			mZombieObject.Add( csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "monster_zombie_" + i.ToString() + "_Base" ) );
			mZombieObject[i].transform.parent = mPlayController.mMapContainer.transform;
			mZombieObject[i].transform.position = mCharController.mPlayerStartTile.transform.position;
	
			csMonsterNav nav = mZombieObject[i].GetComponent<csMonsterNav>();
			nav.mTileController  = gameObject.GetComponent<csTileController>();
			nav.mStartPosition   = mCharController.mPlayerStartTile;
			
			
			csMonsterDirection controller = mZombieObject[i].GetComponent<csMonsterDirection>();
			controller.mPlayerObject      = mPlayController.mPlayerObject;

			mInfoController.SetStringData( "CreateZombie", "Y" );
		}
	}
}
