/*
 * Plays the 2-6 ending cutscene after csTileMap_2_6_Contoller sets mPlayController and
 * mCharController and calls CustomStart_. A conversation leads to the first girl's Move trigger.
 * The public girl methods drive the middle of the scene, and GirlHide starts a chain of camera,
 * zoom and black-cover callbacks that ends in ENDGAME.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_2_6_EndingController : csEventTileMapBase 
{
	public GameObject			mTargetCam;

	/// <summary>
	/// Expects three animators: index 0 is the girl who moves on, while 1 and 2 are shown and
	/// destroyed together.
	/// </summary>
	public List<Animator>		mGirlAnim = new List<Animator>(); 
	/// <summary>
	/// Expects two animators, which always receive the same triggers.
	/// </summary>
	public List<Animator>		mMonster  = new List<Animator>(); 


	public void CustomStart_()
	{
		mMonster[0].SetTrigger( "Shake" );
		mMonster[1].SetTrigger( "Shake" );

		List<ConversationData> say = new List<ConversationData>();

		say.Add(ConversationData.CreateData(LO.String( "text_5_13_1" ), "girl_smile", false ));
		say.Add(ConversationData.CreateData(LO.String( "text_5_13_2" ), "girl_angry", false ));

		mPlayController.ShowCharacterUserMessagePopup( say, this, "EndingAni_1", 0 ); 
	}


	public override void Listener(string _tag, Dictionary<string, string> _info = null)
	{
		if( _tag == "EndingAni_1" )
			mGirlAnim[0].SetTrigger( "Move" );

		else if( _tag == "Cam" )
		{
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget( 
				mTargetCam,
				20,
				this,
				"Cam_2" );
		}

		else if( _tag == "Cam_2" )
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeCameraSize( 0.3f, 1, this, "FO" );

		else if( _tag == "FO" )
			mPlayController.EnableBlackCoverUnderUI(this, "Black" );

		else if( _tag == "Black" )
			Invoke("ENDGAME", 1);
	}


	// =================================================================================================== //
	// Private Func
	// =================================================================================================== //
	void ENDGAME()
	{
		// Runs one second after the black cover completes; it loads the main scene, then clears
		// the cover with no callback.
		Application.LoadLevel( "SceneMain" );
		mPlayController.DisableBlackCoverUnderUI( null, string.Empty );
	}


	public void ShowGirlObject()
	{
		mGirlAnim[1].gameObject.SetActive(true);
		mGirlAnim[2].gameObject.SetActive(true);

		mGirlAnim[1].SetTrigger( "Move" );
		mGirlAnim[2].SetTrigger( "Move" );
	}


	public void GirlObjectDestroy()
	{
		Destroy( mGirlAnim[1].gameObject );
		Destroy( mGirlAnim[2].gameObject );

		mMonster[0].SetTrigger( "RIGHT_die" );
		mMonster[1].SetTrigger( "RIGHT_die" );

		// Girl 0 moves on 0.3 s after the other two are destroyed.
		Invoke("GirlMoveTwo", 0.3f);
	}


	void GirlMoveTwo()
	{
		mGirlAnim[0].SetTrigger( "Move_1" );
	}


	public void GirlHide()
	{
		Destroy( mGirlAnim[0].gameObject );
		Listener("Cam");
	}
}
