/*
 * Plays the ending scene on map 2-4. After csTileMap_2_4_Contoller wires it up and calls
 * CustomStart_, it spawns the girl and the boy, then alternates BreadThrow and ReTurn every 0.9
 * seconds while the player, girl and boy step right and back. After four throws it fades to black,
 * and the Black tag loads the park map at a fixed position.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_2_4_EndingController : csEventTileMapBase
{
	[Header("Etc")]
	public csMonsterNavAni mBreadNav;

	[Header("EndingSetting")]
	public GameObject mGirlStart;
	public GameObject mBoyStart;
	public GameObject mBreadPos;

	private csCharacterNav mCharNav;
	private csPlayEndingController mEndingController;
	
	private csMonsterNavAni mBoyNav;
	private csMonsterNavAni mGirlNav;
	
	/// <summary>
	/// Counts completed throw-and-return rounds; ReTurn increments it.
	/// </summary>
	private int mIndex = 0;


	 
	public void CustomStart_ ()
	{
				// Cover removed and keypad disabled so the player does not control the character
				// during the scripted scene.
				mPlayController.DisableBlackCoverUnderUI ( this, "" );
		mPlayController.SettingEnableKeyPad(false);

		// GameObject.Find returns null if no object has this name, and GetComponent would then
		// throw.
		mEndingController = GameObject.Find ( "EndingGameController" ).GetComponent<csPlayEndingController>();
		mCharNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav> ();

		// 소녀
		GameObject mGirl = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ( "Character_Girl_Base" );
		mGirl.transform.parent = transform;
		mGirl.transform.position = mGirlStart.transform.position;
		mGirlNav = mGirl.GetComponent<csMonsterNavAni>();
		mGirlNav.mTileController = gameObject.GetComponent<csTileController>();
		mGirlNav.mStartPosition = mGirlStart;
		mGirlNav.SetCharAnimState ( "UP_idle" );
		
		// 남자
		GameObject mBoy = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ( "Character_Subboy_Base" );
		mBoy.transform.parent = transform;
		mBoy.transform.position = mBoyStart.transform.position;
		mBoyNav = mBoy.GetComponent<csMonsterNavAni>();
		mBoyNav.mTileController = gameObject.GetComponent<csTileController>();
		mBoyNav.mStartPosition = mBoyStart;
		mBoyNav.SetCharAnimState ( "UP_idle" );


		Invoke ( "BreadThrow", 1.2f );
	}
	
	
	public override void Listener ( string _tag, Dictionary<string, string> _info = null )
	{
		if ( _tag == "ThrowBread" )
		{
			// The spawned bread destroys itself and flies to mBreadPos; the bread man then hides.
			GameObject mBread = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ( "object_bread_base" );
			mBread.GetComponent<csBreadObject>().mDestroy = true;
			mBread.GetComponent<csBreadObject>().mTargetPos = mBreadPos.transform.position;
			mBread.GetComponent <csMonster> ().mPlayerObject = mPlayController.mPlayerObject;

			mBreadNav.SetCharAnimState ( "Hide" );
		}
		else if ( _tag == "Black" )
		{
			// 공원
			Dictionary<string, string> mTempDic = new Dictionary<string, string>();
			// Position values are strings because mCurrentPlayerInfoDic is a string dictionary.
			mTempDic["NAME"] = "TileWork_1_1_3_generated";
			mTempDic["UserCurrentMapDirection"] = "RIGHT";
			mTempDic["UserCurrentMapPosX"] = "1";
			mTempDic["UserCurrentMapPosY"] = "6";
			mPlayController.mCurrentPlayerInfoDic = mTempDic;
			mPlayController.mIsLoadMode = "currentload";
			mPlayController.CurrentLoadMap();
		}
	}
	
	
	private void BreadThrow ()
	{
		// Timeline: throws at 1.2, 3.0, 4.8 and 6.6 seconds, each followed 0.9 seconds later by a
		// return; the call at 8.4 seconds sees mIndex 4 and starts the fade.
		if ( mIndex < 4 )
		{
			mBreadNav.SetCharAnimState ( "Throw" );

			mCharNav.MoveAndShowDirection ( new Vector2 ( 11, 5 ), "RIGHT", this, "", false );
			mGirlNav.MoveAndShowDirection ( new Vector2 ( 11, 6 ), "RIGHT", this, "" );
			mBoyNav.MoveAndShowDirection ( new Vector2 ( 11, 8 ), "RIGHT", this, "" );

			Invoke ( "ReTurn", 0.9f );
		}
		else
		{
			// Passes the Black tag, whose Listener branch loads the park map.
			mPlayController.EnableBlackCoverUnderUI ( this, "Black" );
		}
	}
	
	
	private void ReTurn ()
	{
		mCharNav.MoveAndShowDirection ( new Vector2 ( 12, 5 ), "UP", this, "", false );
		mGirlNav.MoveAndShowDirection ( new Vector2 ( 12, 6 ), "UP", this, "" );
		mBoyNav.MoveAndShowDirection ( new Vector2 ( 12, 8 ), "UP", this, "" );

		// The next BreadThrow runs 0.9 seconds later, after this increment, so it sees the updated
		// count.
		Invoke ( "BreadThrow", 0.9f );
		mIndex ++;
	}
}
