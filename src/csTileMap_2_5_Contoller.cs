/*
 * Kills the player on a one-way stair: CustomStart picks the allowed vertical direction from the
 * entry tile and records the player's y. Each CustomUpdate then requires y to keep moving that
 * way, and any frame where it does not kills the player.
 */
using UnityEngine;

public class csTileMap_2_5_Contoller : csEventTileMapBase
{
	// 아래층 / 위칭
	public GameObject mDownObject;
	public GameObject mUpObject;

	private float mPos_y;
	private float mCurrentPos_y;
	private bool mIsHeadingDown = true;
	
	
	public override void CustomStart ()
	{
		csBGMManager.GetInstance ().PlayBGM ( "BGM_floor2_class" );
		// The entry tile picks the direction. Arriving on mUpObject means heading down. If neither
		// tile matches, mIsHeadingDown stays true.
		if ( mUpObject.Equals ( mCharController.mCurrentPlayerTile ) )
			mIsHeadingDown = true;
		else if ( mDownObject.Equals ( mCharController.mCurrentPlayerTile ) )
			mIsHeadingDown = false;

		mPos_y = mCharController.gameObject.transform.position.y;
	}
	
	
	public override void CustomUpdate ()
	{
		mCurrentPos_y = mCharController.gameObject.transform.position.y;
		if ( !mIsHeadingDown )
		{
			// Heading up, each new y must exceed the last; for example 2.0 followed by 2.0 fails
			// because of >=, so standing still also kills.
			if ( mPos_y >= mCurrentPos_y )
			{
				mCharController.CharacterDie ( "Default", 0.5f, false );
			}
			else
			{
				mPos_y = mCurrentPos_y;
			}
		}
		else
		{
			if ( mPos_y <= mCurrentPos_y)
			{
				mCharController.CharacterDie ( "Default", 0.5f, false );
			}
			else
			{
				mPos_y = mCurrentPos_y;
			}
		}
	}
}
