/*
 * Sets up map 2-4 either for ending type 8 or for the normal bread event. In the ending case it
 * spawns the hidden bread man and hands him, the Hopang tile and the play controller to
 * csTileMap_2_4_EndingController on the same GameObject, then starts it. Otherwise the bread man
 * is spawned only while EscapeZzang is unset, and his throw is routed to this Listener, which
 * makes the bread fall onto the Hopang tile in CustomUpdate. Stored ThrowBread and GetItemHopang
 * flags restore the bread on later visits.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_2_4_Contoller : csEventTileMapBase
{
	[Header("BreadMan Event")]
	public GameObject mBreadManStartPos;

	// 빵
	public GameObject mBreadObject;
	public csTileInfo mHopang_Info;

	/// <summary>
	/// Spawned in CustomStart; stays null outside the ending when EscapeZzang is already stored.
	/// </summary>
	private GameObject mBreadMan;
	/// <summary>
	/// Set by the first ThrowBread call and cleared when the bread reaches the Hopang tile.
	/// </summary>
	private bool mBreadThrow = false;
	
	
	public override void CustomStart()
	{
		string tState = mInfoController.GetStringData ("CURRENT_ENDING_STATE_LEVEL");
		if (tState == "ENDING_TYPE_8") {
						mBreadMan = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ("Monster_BreadMan_Base");
						mBreadMan.transform.parent = gameObject.transform;
						csMonsterNavAni mNavAni = mBreadMan.GetComponent<csMonsterNavAni> ();
						mNavAni.mTileController = gameObject.GetComponent<csTileController> ();
						mNavAni.mStartPosition = mBreadManStartPos;
						mNavAni.SetCharAnimState ("Hide");

						csTileMap_2_4_EndingController mController = gameObject.GetComponent<csTileMap_2_4_EndingController> ();
						// In this branch the bread throw reports to the ending controller instead
						// of this class.
						mBreadMan.GetComponentInChildren<csEvent_2_4_BreadThrow> ().mListener = mController;

						mController.mBreadNav = mNavAni;
						mController.mBreadPos = mHopang_Info.gameObject;
						mController.mPlayController = mPlayController;
						mController.mPlayController = mPlayController;
						// CustomStart_ uses mBreadNav, mBreadPos and mPlayController, so it is
						// called after they are set.
						mController.CustomStart_ ();
				}
				else {

						csBGMManager.GetInstance ().PlayBGM ( "BGM_floor2_class" );
						string tEscapeZzang = mInfoController.GetStringData ("EscapeZzang");
						string tThrowBread = mInfoController.GetStringData ("ThrowBread");

						if (tEscapeZzang == string.Empty) {
								mBreadMan = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ("Monster_BreadMan_Base");
								mBreadMan.transform.parent = gameObject.transform;
								csMonsterNavAni mNavAni = mBreadMan.GetComponent<csMonsterNavAni> ();
								mNavAni.mTileController = gameObject.GetComponent<csTileController> ();
								mNavAni.mStartPosition = mBreadManStartPos;
								mNavAni.SetCharAnimState ("Hide");

								// csEvent_2_4_BreadMan on the start tile receives the spawned
								// bread man and the Hopang tile position.
								mBreadManStartPos.GetComponentInChildren<csEvent_2_4_BreadMan> ().mBreadMan = mBreadMan;
								mBreadManStartPos.GetComponentInChildren<csEvent_2_4_BreadMan> ().mBreadTargetPos = mHopang_Info.gameObject.transform.position;

								mBreadMan.GetComponentInChildren<csEvent_2_4_BreadThrow> ().mListener = this;
						}
						// Bread already thrown but not picked up: it is put back on the Hopang
						// tile and that tile is closed with an event.
						if (tThrowBread == "Y") {
								string tGotHopang = mInfoController.GetStringData ("GetItemHopang");
								if (tGotHopang == string.Empty) {
										mBreadObject.SetActive (true);
										mBreadObject.transform.position = mHopang_Info.gameObject.transform.position;
										mHopang_Info.mEnableMove = false;
										mHopang_Info.mHaveEvent = true;
								}
						}
				}
	}
	
	
	public override void CustomUpdate ()
	{
		if ( mBreadThrow )
		{
			// Vector2 drops z, so the bread's z becomes 0 when written back.
			Vector2 mBreadPos = mBreadObject.transform.position;
			// Falls 0.1 units per frame; example: starting 1.0 above the tile on the same x, after
			// nine frames it is 0.1 away, within 0.15, and stops there.
			mBreadPos.y -= 0.1f;
			mBreadObject.transform.position = mBreadPos;			// 빵 떨군다 맞으면 얻자료 보냄
			float mDis = 0.15f;
			if ( Vector2.Distance ( mBreadObject.transform.position, mHopang_Info.gameObject.transform.position ) <= mDis )
			{
				string tThrowBread = mInfoController.GetStringData ( "ThrowBread" );
				// The flag check makes the landing take effect only once.
				if ( tThrowBread == string.Empty )
				{
					mInfoController.SetStringData ( "ThrowBread", "Y" );
					mBreadThrow = false;
					mHopang_Info.mEnableMove = false;
					mHopang_Info.mHaveEvent = true;
				}
			}
		}
	}
	
	
	public override void Listener ( string _tag = "", Dictionary<string, string> _info = null )
	{
		if ( _tag == "ThrowBread" )		// 맞음 ...
		{
			string tThrowBread = mInfoController.GetStringData ( "ThrowBread" );
			
			if ( tThrowBread == string.Empty )
			{
				mBreadObject.SetActive ( true );
				mBreadObject.GetComponent <csMonster> ().mPlayerObject = mPlayController.mPlayerObject;
				mBreadThrow = true;
			}
			else
			{
				// Later throws spawn a self-destroying bread aimed at the Hopang tile instead of
				// reusing mBreadObject, and the bread man's direction goes back to Hide.
				GameObject mBread = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ( "object_bread_base" );
				mBread.GetComponent<csBreadObject>().mDestroy = true;
				mBread.GetComponent<csBreadObject>().mTargetPos = mHopang_Info.gameObject.transform.position;
				mBread.GetComponent <csMonster> ().mPlayerObject = mPlayController.mPlayerObject;
				mBreadMan.GetComponent <csMonsterNavAni> ().mCurrentDirection = "Hide";
			}
		}
	}
}
