/*
 * Runs the map 2-3 scripted scene: an intro where the girl and three hooligans walk in, the girl
 * is removed and a conversation plays, then a blocked state that lasts until the hooligans leave.
 * CustomStart picks the state from stored string flags. Listener advances each scene on tags, many
 * of them the tags this class passes to MoveAndShowDirection and the message popup. The private
 * StartAni_n and EscapeHooligan methods send characters one per call, 0.05 seconds apart, stepping
 * through the shared mIndex counter. mHooliganNavAni and mHooliganInfo are paired by index and
 * need at least three entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_2_3_Coltroller : csEventTileMapBase
{
	public GameObject mFightObject;		// 싸우기 활성화
	public csTileInfo mTile_8_1_Info;	// 초롱이 나가면 이동 막기

	// 인트로
	public GameObject mGrilFriendObject;
	public GameObject mFallGirl_8_3;
	/// <summary>
	/// Entry i drives the same hooligan whose tile is mHooliganInfo[i]; loops bounded by
	/// mHooliganInfo.Count index this list too, so it must be at least as long.
	/// </summary>
	public List<csMonsterNavAni> mHooliganNavAni = new List<csMonsterNavAni>();
	public List<csTileInfo> mHooliganInfo = new List<csTileInfo>();
	
	/// <summary>
	/// Step counter shared by StartAni_1, StartAni_2, StartAni_4 and EscapeHooligan; StartAni_1
	/// relies on its initial 0, and the others are reset to 0 before their first Invoke.
	/// </summary>
	private int mIndex = 0;
	
	
	public override void CustomStart()
	{
		// An empty Map_2_3_StartAni means the intro has not finished; MoveStop sets it to "Y".
		string tStartAni = mInfoController.GetStringData ( "Map_2_3_StartAni" );
		string tUnlockGirl = mInfoController.GetStringData ( "Map_2_3_UnlockGirl" );

		if ( tStartAni == string.Empty )
		{
			csBGMManager.GetInstance ().PlayBGM ( "BGM_Volcano_Trap" );

			// Keeps the girl who currently follows the player so the intro can walk her and later
			// destroy her.
			mGrilFriendObject = mPlayController.mGirlObject;
			mPlayController.HideKeyPad ();
			// Invoke calls the private StartAni_1 method after one second, not the Listener branch
			// of the same name.
			Invoke ( "StartAni_1", 1f );
		}
		else
		{
			// Intro already seen but EscapeHooligan still empty until GoWayHooligan_3 runs, so the
			// hooligans stand back on their tiles and those tiles are closed and carry an event.
			string tEscape = mInfoController.GetStringData ( "EscapeHooligan" );
			if ( tEscape == string.Empty )
			{
				csBGMManager.GetInstance ().PlayBGM ( "BGM_Volcano_Trap" );

				for ( int i = 0; i < mHooliganInfo.Count; i++ )
				{
					mHooliganNavAni[i].mStartPosition = mHooliganInfo[i].gameObject;
					mHooliganNavAni[i].gameObject.transform.position = mHooliganInfo[i].gameObject.transform.position;
					mHooliganNavAni[i].SetCharAnimState ( "RIGHT_idle" );
					mHooliganInfo[i].mEnableMove = false;
					mHooliganInfo[i].mHaveEvent = true;
				}
			}
			else
			{
				csBGMManager.GetInstance ().PlayBGM ( "BGM_floor2_class" );

				for ( int i = 0; i < mHooliganInfo.Count; i++ )
				{
					mHooliganInfo[i].mEnableMove = true;
					mHooliganInfo[i].mHaveEvent = false;
					
					// Hooligans have already left: they are hidden, their tiles reopen, and tile
					// 8_1 stays closed just as GoWayHooligan_3 leaves it.
					mHooliganNavAni[i].gameObject.SetActive ( false );
				}
				mTile_8_1_Info.mEnableMove = false;
			}
		}

		// With Map_2_3_UnlockGirl "Y" and the chicken item not yet used, a fresh girl is spawned
		// lying at mFallGirl_8_3, set to follow the bread man, and her tile is closed and marked
		// with an event.
		if ( tUnlockGirl == "Y" ) 
		{
			string tUsedChicken = mInfoController.GetStringData ( "UsedItem_Map_2_3_Chicken" );
			if ( tUsedChicken == string.Empty )
			{
				mPlayController.mGirlObject = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ( "Character_Girl_Base" );
				GameObject mGirls = mPlayController.mGirlObject;
				
				mGirls.GetComponent<csMonsterNavAni>().mTileController = mCharController.mTileController;
				mGirls.GetComponent<csMonsterNavAni>().mStartPosition = mFallGirl_8_3;
				mGirls.GetComponent<csMonsterNavAni>().SetCharAnimState ( "Fall_Left" );
				mGirls.GetComponent<csCharacterFollow>().mFirst = false;
				mGirls.GetComponent<csCharacterFollow>().mTargetFollow = mPlayController.mBreadManObject.GetComponent<csCharacterFollow>();
				mGirls.transform.position = mFallGirl_8_3.transform.position;
				
				mFallGirl_8_3.GetComponent<csTileInfo> ().mEnableMove = false;
				mFallGirl_8_3.GetComponent<csTileInfo> ().mHaveEvent = true;
			}
		}
	}
	
	
	public override void Listener ( string _tag = "", Dictionary<string, string> _info = null )
	{
		if ( _tag == "StartAni_1" )
		{
			// The third hooligan's arrival tag leads here, bringing the girl to (3,12); her
			// arrival continues with StartAni_2.
			mGrilFriendObject.GetComponent<csMonsterNavAni> ().MoveAndShowDirection ( new Vector2 ( 3, 12 ), "LEFT", this, "StartAni_2" );
		}
		else if ( _tag == "StartAni_2" )
		{
			// Raises the girl's speed before the StartAni_2 method moves her, then restarts the
			// counter for that method's four steps.
			mGrilFriendObject.GetComponent<csMonsterNavAni> ().mSpeed = 4f;
			mIndex = 0;
			Invoke ( "StartAni_2", 0.3f );
		}
		else if ( _tag == "StartAni_3" )
		{
			// Girl and player move at once; the girl's arrival (StartAni_4) and the player's
			// two-leg walk that ends in StartAni_5 run in parallel.
			mGrilFriendObject.GetComponent<csMonsterNavAni> ().MoveAndShowDirection ( new Vector2 ( 1, 8 ), "LEFT", this, "StartAni_4" );
			mCharController.GetComponent<csCharacterNav> ().MoveAndShowDirection ( new Vector2 ( 5, 11 ), "UP", this, "StartAni_3_1", false );
		}
		else if ( _tag == "StartAni_3_1" )
		{
			mCharController.GetComponent<csCharacterNav> ().MoveAndShowDirection ( new Vector2 ( 3, 8 ), "LEFT", this, "StartAni_5", false );
		}
		else if ( _tag == "StartAni_4" )
		{
			// mPlayController.mGirlObject is cleared so it does not point at the destroyed girl.
			Destroy ( mGrilFriendObject );
			mPlayController.mGirlObject = null;
			mInfoController.SetStringData ( "FollowGirl", string.Empty );

			AudioController.Play ( "sound_2_114_eddy15_locker_slam" );
			mIndex = 0;
			Invoke ( "StartAni_4", 0.2f );
		}
		else if ( _tag == "StartAni_5" )
		{
			// The popup shows these lines in list order and is given MoveStop, the branch that
			// ends the intro.
			List<ConversationData> mList = new List<ConversationData> ();

			mList.Add ( ConversationData.CreateData ( LO.String ( "text_2_3_1" ), "girl_dizziness", false ) );
			mList.Add ( ConversationData.CreateData ( LO.String ( "text_2_3_2" ), "hero_dismay", false ) );
			mList.Add ( ConversationData.CreateData ( LO.String ( "text_2_3_3" ), "zzang_basic", false ) );
			mList.Add ( ConversationData.CreateData ( LO.String ("text_2_3_4"), "hero_angry", false ) );
			mList.Add ( ConversationData.CreateData ( LO.String ("text_2_3_5"), "zzang_basic", false ) );
			mList.Add ( ConversationData.CreateData ( LO.String ("text_2_3_6"), "hero_dismay", false ) );
			mList.Add ( ConversationData.CreateData ( LO.String ("text_2_3_7"), "zzang_basic", false ) );
			mList.Add ( ConversationData.CreateData ( LO.String ("text_2_3_8"), "zzang_basic", false ) );
			mList.Add ( ConversationData.CreateData ( LO.String ("text_2_3_9"), "hero_angry", false ) );
			mList.Add ( ConversationData.CreateData ( LO.String ("text_2_3_10"), "zzang_basic", false ) );
			// This line is assembled from literal text around the stored Hero_Name instead of a
			// LO.String key.
			mList.Add ( ConversationData.CreateData ( "T_T …" + mInfoController.GetStringData("Hero_Name") + "아…. 흑흑…", "girl_cry", false ) );
			mList.Add ( ConversationData.CreateData ( LO.String ("text_2_3_11"), "hero_angry", false ) );
			mPlayController.ShowCharacterUserMessagePopup ( mList, this, "MoveStop", 0 );
		}
		else if ( _tag == "MoveStop" )
		{
			// Hooligan tiles are closed and flagged with events, the same blocked state
			// CustomStart restores on later visits.
			for ( int i = 0; i < mHooliganInfo.Count; i++ )
			{
				mHooliganInfo[i].mEnableMove = false;
				mHooliganInfo[i].mHaveEvent = true;
			}

			// Marks the intro done, so CustomStart skips it from now on.
			mInfoController.SetStringData ( "Map_2_3_StartAni", "Y" );
			mInfoController.SetStringData ( "FollowGirl", string.Empty );
			mPlayController.mGirlObject = null;
		}
		// 싸우러 탈출
		else if ( _tag == "FightStart" )
		{
			for ( int i = 0; i < mHooliganNavAni.Count; i++ )
			{
				mHooliganNavAni[i].gameObject.SetActive ( false );
			}
			mFightObject.SetActive ( true );
		}
		else if ( _tag == "FightEnd" )
		{
			// FightEnd kills the player and saves no flag, so the map state stays as it was.
			mCharController.CharacterDie ( "Default", 0.5f, false );
		}
		else if ( _tag == "EscapeZzang" )
		{
			// Stores EscapeZzang, which also stops map 2-4 from spawning the bread man, hides the
			// keypad for the cutscene and sends the hooligans off one by one.
			mInfoController.SetStringData ( "EscapeZzang", "Y" );
			mPlayController.HideKeyPad ();
			mIndex = 0;
			Invoke ( "EscapeHooligan", 0.1f );
		}
		else if ( _tag == "GoWayHooligan_1" )
		{
			AudioController.Play ( "sound_2_51_broken_glass" );
			// Only the first departure plays the glass sound.
			mHooliganNavAni[0].SetCharAnimState ( "Out" );
		}
		else if ( _tag == "GoWayHooligan_2" )
		{
			mHooliganNavAni[1].SetCharAnimState ( "Out" );
		}
		else if ( _tag == "GoWayHooligan_3" )
		{
			mHooliganNavAni[2].SetCharAnimState ( "Out" );
			// The third hooligan's arrival finishes the escape: the flag makes CustomStart hide
			// the hooligans on later visits, their tiles reopen and the keypad returns.
			mInfoController.SetStringData ( "EscapeHooligan", "Y" );
			for ( int i = 0; i < mHooliganInfo.Count; i++ )
			{
				mHooliganInfo[i].mEnableMove = true;
				mHooliganInfo[i].mHaveEvent = false;
			}
			mTile_8_1_Info.mEnableMove = false;
			mPlayController.ShowKeyPad ();
		}
	}
	
	
	private void EscapeHooligan ()
	{
		if ( mIndex == 0 )
		{
			// All three head to (3,4) with no facing direction; each arrival tag drives one
			// GoWayHooligan branch.
			mHooliganNavAni[0].MoveAndShowDirection ( new Vector2 ( 3, 4 ), "", this, "GoWayHooligan_1" );
		}
		else if ( mIndex == 1 )
		{
			mHooliganNavAni[1].MoveAndShowDirection ( new Vector2 ( 3, 4 ), "", this, "GoWayHooligan_2" );
		}
		else if ( mIndex == 2 )
		{
			mHooliganNavAni[2].MoveAndShowDirection ( new Vector2 ( 3, 4 ), "", this, "GoWayHooligan_3" );
		}
		
		// Example: calls at mIndex 0, 1 and 2 dispatch one hooligan each; after the third, mIndex
		// is 3 and no further Invoke is scheduled.
		mIndex ++;
		if ( mIndex < 3 )
			Invoke ( "EscapeHooligan", 0.05f );
	}
	
	
	private void StartAni_1 ()
	{
		if ( mIndex == 0 )
		{
			// Only the last hooligan carries a tag, so the intro continues when hooligan 2
			// arrives, whether or not the others are still moving.
			mHooliganNavAni[0].MoveAndShowDirection ( new Vector2 ( 2, 12 ), "LEFT", this, "" );
		}
		else if ( mIndex == 1 )
		{
			mHooliganNavAni[1].MoveAndShowDirection ( new Vector2 ( 4, 12 ), "LEFT", this, "" );
		}
		else if ( mIndex == 2 )
		{
			mHooliganNavAni[2].MoveAndShowDirection ( new Vector2 ( 5, 12 ), "LEFT", this, "StartAni_1" );
		}
		
		mIndex ++;
		if ( mIndex < 3 )
			Invoke ( "StartAni_1", 0.05f );
	}
	
	
	private void StartAni_2 ()
	{
		if ( mIndex == 0 )
		{
			// Four steps interleave hooligan 0, the girl, hooligan 1 and hooligan 2; only the last
			// arrival continues with StartAni_3.
			mHooliganNavAni[0].MoveAndShowDirection ( new Vector2 ( 2, 7 ), "RIGHT", this, "" );
		}
		else if ( mIndex == 1 )
		{
			mGrilFriendObject.GetComponent<csMonsterNavAni> ().MoveAndShowDirection ( new Vector2 ( 2, 8 ), "LEFT", this, "" );
		}
		else if ( mIndex == 2 )
		{
			mHooliganNavAni[1].MoveAndShowDirection ( new Vector2 ( 2, 9 ), "UP", this, "" );
		}
		else if ( mIndex == 3 )
		{
			mHooliganNavAni[2].MoveAndShowDirection ( new Vector2 ( 2, 10 ), "UP", this, "StartAni_3" );
		}
		
		mIndex ++;
		if ( mIndex < 4 )
			Invoke ( "StartAni_2", 0.05f );
	}
	
	
	private void StartAni_4 ()
	{
		// Only two steps, so the counter stops at 2; neither move carries a tag, so nothing
		// continues from here.
		if ( mIndex == 0 )
		{
			mHooliganNavAni[1].MoveAndShowDirection ( new Vector2 ( 2, 8 ), "RIGHT", this, "" );
		}
		else if ( mIndex == 1 )
		{
			mHooliganNavAni[2].MoveAndShowDirection ( new Vector2 ( 2, 9 ), "RIGHT", this, "" );
		}
		
		mIndex ++;
		if ( mIndex < 2 )
			Invoke ( "StartAni_4", 0.05f );
	}
}
