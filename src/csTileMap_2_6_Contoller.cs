/*
 * Runs the map 2-6 event. On entry it does one of three things: it hands the scene to the ending
 * controller, it plays the intro, or it goes straight to the chase. The intro is a chain of
 * conversation popups whose callback tags re-enter Listener in order: StartAni_2, StartAni_3,
 * StartAni_4. A monster's OnCollision then starts the fight, and FightEnd, StartAni_5 and
 * BlackEnable lead on to MonsterStart. MonsterStart moves the player onto the Nyangkko controller,
 * places the monsters on the start tile opposite the player and reveals them one at a time through
 * ShowMonster. Saved string flags decide which branch runs on later visits.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_2_6_Contoller : csEventTileMapBase 
{
	public GameObject			mFightObj;
	public Transform			mDistance;

	public GameObject			mTargetCam;
	/// <summary>
	/// Needs at least three entries: ShowMonster reveals indices 0, 1 and 2, and CustomUpdate reads
	/// entry 0.
	/// </summary>
	public List<GameObject>		mMonster			= new List<GameObject>();
	/// <summary>
	/// Expects two tiles: MonsterStart compares the player's start tile with each one and spawns
	/// the monsters on the other.
	/// </summary>
	public List<GameObject>		mCharStartTile		= new List<GameObject>();
	
	/// <summary>
	/// Animator trigger that ShowMonster fires on each revealed monster; MonsterStart sets it to
	/// the side opposite the way the player faces.
	/// </summary>
	private string				mNyangkkoDirection	= string.Empty;

	public csTileMap_2_6_EndingController	EndingType_10_Com;

	/// <summary>
	/// Index of the next monster ShowMonster reveals; it is reset to 0 before each InvokeRepeating.
	/// </summary>
	private int	mIndex;


	/// <summary>
	/// While true, CustomUpdate walks the bread man left; StartAni_4 sets it and OnCollision clears
	/// it.
	/// </summary>
	private bool	mIsBreadPlay;


	public override void CustomStart()
	{

		// ItemCount returns a string, so a count of zero is tested as "0"; one sudoku item is
		// taken on every entry to this map while any remain.
		if( mInfoController.ItemCount( "item_2_2_sudoku" ) != "0" )
		{
			mInfoController.SubItemCount( "item_2_2_sudoku", "1"  );
		}

		mCharController.gameObject.transform.rotation = new Quaternion(0,0,0,0);

		// OnDisable shows the save button again, so it stays hidden only while this controller is
		// enabled.
		mPlayController.mInventoryPopupController.HideSaveButton();
		
		string state = mInfoController.GetStringData( "CURRENT_ENDING_STATE_LEVEL" );

		// Ending branch: the intro and the chase are skipped, and the ending controller takes over
		// the scene.
		if( state == "ENDING_TYPE_10_1" )
		{
			mPlayController.DisableBlackCoverUnderUI(this, string.Empty );
		
			LO.InitData( (int)Language.Type.ko_KR);
	
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget( 
				mTargetCam,
				20,
				null,
				null );
	
			EndingType_10_Com.gameObject.SetActive(true);
			// The ending controller needs these references before CustomStart_ opens its
			// conversation.
			EndingType_10_Com.mPlayController = mPlayController;
			EndingType_10_Com.mCharController = mCharController;
			EndingType_10_Com.CustomStart_();
		}
		else
		{
			csBGMManager.GetInstance().PlayBGM("BGM_floor2_class");
			string isStart = mInfoController.GetStringData( "Map_2_6_StartAni" );
			// An empty flag means the intro has not finished yet; MonsterStart sets it to "Y", so
			// later visits go straight to the chase.
			if( isStart == string.Empty )
			{
				mPlayController.HideKeyPad();

				List<ConversationData> say = new List<ConversationData>();

				say.Add(ConversationData.CreateData(LO.String( "text_2_6_1" ), "pang_basic", false ));
				say.Add(ConversationData.CreateData(LO.String( "text_2_6_2" ), "hero_dismay", false ));
				say.Add(ConversationData.CreateData(LO.String( "text_2_6_3" ), "pang_basic", false ));
				say.Add(ConversationData.CreateData(LO.String( "text_2_6_4" ), "girl_basic", false ));

				// When the popup closes it calls Listener with "StartAni_2", which continues the
				// intro.
				mPlayController.ShowCharacterUserMessagePopup( say, this, "StartAni_2", 0 ); 
				mPlayController.mBreadManObject.GetComponentInChildren<csCharacterFollow>().mIsPlay = false;
				mPlayController.mGirlObject.GetComponentInChildren<csCharacterFollow>().mFirst = false;
			}
			else
				Listener( "MonsterStart" );	
		}
	}


	public void OnDisable()
	{
		mPlayController.mInventoryPopupController.ShowSaveButton();
	}


	public override void CustomUpdate ()
	{
		// Moves 0.01 units left per frame, so the walking speed follows the frame rate.
		if( mIsBreadPlay == true )
		{
			Vector2 pos = mPlayController.mBreadManObject.transform.position;

			pos.x -= 0.01f;

			mPlayController.mBreadManObject.transform.position = pos;	
		}


		// CheckNyangkko stays empty only until MonsterStart sets it, so this halt applies just
		// during the intro.
		string checkNyangkko = mInfoController.GetStringData( "CheckNyangkko" );

		if( checkNyangkko == string.Empty )
		{
			float dis = 0.1f;

			// Once the first monster comes within 0.1 units of the mDistance marker, every
			// monster's speed is set to zero, so the whole group halts there.
			if( Vector2.Distance( mMonster[0].transform.position, mDistance.position ) <= dis )
			{
				for( int i = 0; i < mMonster.Count; ++i )
					mMonster[i].GetComponent<csNyangkkoController>().mSpeed = 0;
			}
		}
	}


	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if( _tag == "MonsterStart" )
		{
			// Both flags persist, so re-entering the map skips the intro and CustomUpdate no
			// longer halts the monsters.
			mInfoController.SetStringData( "Map_2_6_StartAni", "Y" );
			mInfoController.SetStringData( "CheckNyangkko"	 , "Y" );	
	
			mPlayController.mPlayerObject.GetComponent<Rigidbody2D>().gravityScale = 1;
			mPlayController.mPlayerObject.GetComponent<BoxCollider2D>().enabled = true;
	
			// The normal movement controller is switched off and the Nyangkko controller takes
			// input, starting from the "Default" state.
			mPlayController.mPlayerObject.GetComponent<csCharacterController>().enabled = false;
	
			csCharacterNyangkkoController controller = mPlayController.mPlayerObject.GetComponent<csCharacterNyangkkoController>();
	
			controller.enabled = true;
			controller.mPlayController = mPlayController;
			controller.mInputString = "Default";


	        if( mPlayController.mGirlObject      != null )
	        {
				mPlayController.mGirlObject.GetComponent<csCharacterFollow>().mNyangkkoPlay = true;
				mPlayController.mGirlObject.GetComponent<csCharacterFollow>().mIsPlay       = false;
				mPlayController.mGirlObject.GetComponent<csCharacterFollow>().mTargetPos    = mCharController.gameObject.transform.position;
			}

	        if( mPlayController.mSubBoyObejct != null )
	        {
				mPlayController.mSubBoyObejct.GetComponent<csCharacterFollow>().mNyangkkoPlay = true;
				mPlayController.mSubBoyObejct.GetComponent<csCharacterFollow>().mIsPlay       = false;
				mPlayController.mSubBoyObejct.GetComponent<csCharacterFollow>().mTargetPos    = mCharController.gameObject.transform.position;
			}
	

			// If the player is on the first start tile, the player faces right and the monsters
			// start from the second tile with mDirection false; the next branch mirrors this. If
			// the player is on neither tile, the monsters keep their old positions and
			// mNyangkkoDirection keeps its old value.
			if( mCharController.mPlayerStartTile.Equals(mCharStartTile[0]) )
			{
				mCharController.SetCharAnimStateCompulsionDirection( "idle", "RIGHT" );		

	            controller.mCharacterDirection   = "RIGHT";
	            controller.mCurrCharDirection    = "RIGHT";

	            for( int i = 0; i < mMonster.Count; ++i )
	            {
	                mMonster[i].GetComponent<csNyangkkoController>().mDirection    = false;
	                mMonster[i].GetComponent<csNyangkkoController>().misPlay       = true;
	                mMonster[i].transform.position = mCharStartTile[1].transform.position; 
					mMonster[i].GetComponent<csNyangkkoController>().mListener     = this;
					mMonster[i].GetComponent<csNyangkkoController>().mSpeed        = 0.01f;
					mNyangkkoDirection = "LEFT";
	            }
			}

			else if( mCharController.mPlayerStartTile.Equals(mCharStartTile[1]) )
			{
				mCharController.SetCharAnimStateCompulsionDirection( "idle", "LEFT" );

                controller.mCharacterDirection   = "LEFT";
                controller.mCurrCharDirection    = "LEFT";

                for( int i = 0; i < mMonster.Count; ++i )
	            {
                    mMonster[i].GetComponent<csNyangkkoController>().mDirection    = true;
                    mMonster[i].GetComponent<csNyangkkoController>().misPlay       = true;
	                mMonster[i].transform.position = mCharStartTile[0].transform.position; 
					mMonster[i].GetComponent<csNyangkkoController>().mListener     = this;
					mMonster[i].GetComponent<csNyangkkoController>().mSpeed        = 0.01f;
					mNyangkkoDirection = "RIGHT";
	            }
			}

			mIndex = 0;

			// Reveals one monster 0.5 s from now and then one every 1.5 s, until ShowMonster
			// cancels the repeats after the third.
			InvokeRepeating("ShowMonster", 0.5f, 1.5f );
		}

		else if( _tag == "StartAni_2" )
		{
			// Only the first monster appears during this conversation, and misPlay false holds it
			// still.
			mMonster[0].SetActive(true);
			mMonster[0].GetComponent<csNyangkkoController>().misPlay   = false;

			List<ConversationData> say = new List<ConversationData>();

			say.Add(ConversationData.CreateData(LO.String( "text_2_6_5" ), "pang_basic", false ));
			say.Add(ConversationData.CreateData(LO.String( "text_2_6_6" ), "hero_dismay", false ));

			mPlayController.ShowCharacterUserMessagePopup( say, this, "StartAni_3", 0 ); 
		}

		else if( _tag == "StartAni_3" )
		{
			for( int i = 0; i < mMonster.Count; ++i )
			{
				mMonster[i].GetComponent<csNyangkkoController>().mDirection    = true;
				mMonster[i].GetComponent<csNyangkkoController>().misPlay       = true;
				mMonster[i].GetComponent<csNyangkkoController>().mSpeed        = 0.005f;
				mMonster[i].transform.position = mCharStartTile[0].transform.position; 
			}
			mIndex = 0;
			// The intro reveal is slower than the chase: one monster every 2.5 s, at speed 0.005
			// instead of 0.01.
			InvokeRepeating("ShowMonster", 0.5f, 2.5f );

			List<ConversationData> say = new List<ConversationData>();

			say.Add(ConversationData.CreateData(LO.String( "text_2_6_7" ), "pang_basic", false ));
			say.Add(ConversationData.CreateData(LO.String( "text_2_6_8" ), "hero_basic", false ));
			say.Add(ConversationData.CreateData(LO.String( "text_2_6_9" ), "girl_basic", false ));
			say.Add(ConversationData.CreateData(LO.String( "text_2_6_10"), "pang_mad", false ));
			say.Add(ConversationData.CreateData(LO.String( "text_2_6_11"), "girl_basic", false ));
			say.Add(ConversationData.CreateData(LO.String( "text_2_6_12"), "pang_mad", false ));
			say.Add(ConversationData.CreateData(LO.String( "text_2_6_13"), "hero_dismay", false ));
			say.Add(ConversationData.CreateData(LO.String( "text_2_6_14"), "pang_mad", false ));

			mPlayController.ShowCharacterUserMessagePopup( say, this, "StartAni_4", 0 ); 
		}

		else if( _tag == "StartAni_4" )
		{
			mPlayController.HideKeyPad();
			mIsBreadPlay = true;
			mPlayController.mBreadManObject.GetComponentInChildren<Animator>().SetTrigger( "LEFT" );

			// Lets the monsters report OnCollision back to this controller.
			for( int i = 0; i < mMonster.Count; ++i )
			 	mMonster[i].GetComponent<csNyangkkoController>().mListener = this;
		}


		else if( _tag == "OnCollision" )
		{
			// The bread man stops and the monsters hide while the fight object plays at his
			// position.
			mIsBreadPlay = false;
			for( int i = 0; i < mMonster.Count; ++i )
				mMonster[i].SetActive(false);

			mFightObj.transform.position = mPlayController.mBreadManObject.transform.position;
			mFightObj.SetActive(true);


			mPlayController.mBreadManObject.GetComponentInChildren<Animator>().SetTrigger( "Fall_left" );
			mPlayController.mBreadManObject.GetComponent<BoxCollider2D>().enabled =false;

			mPlayController.mGirlObject.GetComponent<csCharacterFollow>().mFirst = true;
		}

		else if( _tag == "FightEnd" )
		{
			// The monsters reappear but stay still (misPlay false) while the closing conversation
			// runs.
			for( int i = 0; i < mMonster.Count; ++i )
			{
				mMonster[i].SetActive( true );
				mMonster[i].GetComponent<csNyangkkoController>().misPlay = false;
			}
			mFightObj.SetActive( false );

			List<ConversationData> say = new List<ConversationData>();

			say.Add(ConversationData.CreateData(LO.String( "text_2_6_15" ), "pang_basic", false ));
			say.Add(ConversationData.CreateData(LO.String( "text_2_6_16" ), "girl_basic", false ));
			say.Add(ConversationData.CreateData(LO.String( "text_2_6_17" ), "hero_dismay", false ));
			say.Add(ConversationData.CreateData(LO.String( "text_2_6_18" ), "girl_smile", false ));

			mPlayController.ShowCharacterUserMessagePopup( say, this, "StartAni_5", 0 ); 
		}

		else if( _tag == "StartAni_5" )
			mPlayController.EnableBlackCoverUnderUI(this, "BlackEnable");

		else if( _tag == "BlackEnable" )
		{
			// Clears FollowBread and hides the monsters while the screen is covered. It then
			// uncovers the screen with the "MonsterStart" callback, which begins the chase.
			mInfoController.SetStringData( "FollowBread", string.Empty );
			AudioController.Play( "sound_0_32_sampleartist_retro_falling_down_sfx" );

			for( int i = 0; i < mMonster.Count; ++i )
				mMonster[i].SetActive( false );

			mPlayController.DisableBlackCoverUnderUI(this, "MonsterStart" );
		}

		else if( _tag == "Setting" )
		{
			
		}
	}


	// =================================================================================================== //
	// Private Func
	// =================================================================================================== //
	void ShowMonster()
	{
		// Called through InvokeRepeating; each call shows mMonster[mIndex] and fires
		// mNyangkkoDirection on its animator. As mIndex goes 0, 1, 2, the third call leaves it at
		// 3, which passes the check and stops the repeats.
		mMonster[mIndex].SetActive(true);
		mMonster[mIndex].GetComponentInChildren<Animator>().SetTrigger( mNyangkkoDirection );

		mIndex ++;

		if( mIndex > 2 )
			CancelInvoke("ShowMonster");
	}
}
