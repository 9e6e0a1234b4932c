/*
 * Plays the "ENDING_TYPE_4" ending. CustomStart_ first aims the camera at mCameraTarget. Then
 * "EndingAniStart" builds a chain of eight characters that each follow the one before, and walks
 * the player along a fixed loop of tiles. After that, CustomUpdate uses three flags to run, frame
 * by frame, a fade of two images, a growing white cover and a growing final image. Each finished
 * stage feeds the next tag back into Listener, so the tags run as a pipeline from EndingAni_1 to
 * "Black", which loads "SceneMain".
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_3_7_EndingController : csEventTileMapBase
{
    public GameObject mStartPos;
	public GameObject mHideObj;
	public GameObject mCameraTarget;
	public GameObject mEndingImage;
	public GameObject mEndingImage_2;
	
	/// <summary>
	/// The index into mMonName while CreateMonster calls itself once per name.
	/// </summary>
	int mIndex = 0;
	List<string> mMonName = new List<string>();
	/// <summary>
	/// The follow component made most recently. Each new character follows this one, which forms
	/// the chain.
	/// </summary>
	csCharacterFollow mAgoTarget;
	csCharacterNav mCharNav;
	csCameraTracking mCameraCom;
	csPlayEndingController mEndingController;
	bool mWhiteCover = false;
	bool mEndingImage_bool = false;
	bool mEndingImage_bool_2 = false;
	/// <summary>
	/// Starts on mEndingImage's renderer and switches to mEndingImage_2's renderer once the first
	/// fade finishes.
	/// </summary>
	SpriteRenderer mEndingImage_Render;
	
	public void CustomStart_()
    {
        mPlayController.DisableBlackCoverUnderUI(this, string.Empty);
		// GameObject.Find returns null if no active "EndingGameController" exists, so that object
		// has to be in the scene before this runs.
		mEndingController = GameObject.Find("EndingGameController").GetComponent<csPlayEndingController>();
		mCameraCom = mPlayController.mPlayerCamera.GetComponent<csCameraTracking>();
		mCameraCom.ChangeTarget(mCameraTarget , 20.0f);
		mHideObj.SetActive(false);
		mEndingImage_Render = mEndingImage.GetComponent<SpriteRenderer>();
    }
    
    public override void Listener(string _tag  , Dictionary<string, string> _info = null)
    {
		if(_tag == "EndingAniStart")
        {
        	// Eight prefabs in chain order. Index 0 leads and the last entry (SkullBase) trails at
        	// half scale. The repeated type 2 name spawns two of that hamster.
        	mMonName.Add("Character_Girl_Base");
        	mMonName.Add("Character_Subboy_Base");
        	mMonName.Add("Monster_zzang_Base");
        	mMonName.Add("monster_shuttle_ghost_Base");
        	mMonName.Add("baseHamzziType1");
        	mMonName.Add("baseHamzziType2");
        	mMonName.Add("baseHamzziType2");
        	mMonName.Add("SkullBase");
		    mCharNav = this.mCharController.gameObject.GetComponent<csCharacterNav>();
		    // Speed 3.0 is the same speed CreateMonster gives every follower.
		    mCharNav.mSpeed = 3.0f;
        	CreateMonster();
        }
		else if(_tag == "EndingAni_1")
        {
        	// Each step walks the player to a tile, turns to the given direction, and hands back
        	// the next tag. The loop is (10,10) → (10,13) → (4,13) → (4,10) → (10,10) → (10,15).
        	mCharNav.MoveAndShowDirection(new Vector2(10 , 10) , "DOWN", this, "EndingAni_2", false);
        }
		else if(_tag == "EndingAni_2")
        {
        	mCharNav.MoveAndShowDirection(new Vector2(10 , 13) , "LEFT", this, "EndingAni_3", false);
        }
        else if(_tag == "EndingAni_3")
        {
        	mCharNav.MoveAndShowDirection(new Vector2(4 , 13) , "UP", this, "EndingAni_4", false);
        }
        else if(_tag == "EndingAni_4")
        {
        	mCharNav.MoveAndShowDirection(new Vector2(4 , 10) , "RIGHT", this, "EndingAni_5", false);
        }
        else if(_tag == "EndingAni_5")
        {
        	mCharNav.MoveAndShowDirection(new Vector2(10 , 10) , "DOWN", this, "EndingAni_6", false);
        }
        else if(_tag == "EndingAni_6")
        {
        	mCharNav.MoveAndShowDirection(new Vector2(10 , 15) , "RIGHT", this, "EndingAni_7", false);
        }
        else if(_tag == "EndingAni_7")
        {
        	// Zooms the camera to 9 over 0.6. It also shows the first image and sets the flag that
        	// makes CustomUpdate fade it in.
        	mCameraCom.ChangeCameraSize(9.0f , 0.6f, this , "EndingAni_8");
        	mEndingImage.SetActive(true);
    		mEndingImage_bool_2 = true;
        }
        else if(_tag == "EndingAni_7_1")
        {
			mEndingImage_2.SetActive(true);   
        }
        else if(_tag == "EndingAni_8")
        {
        	// The white cover starts at zero scale on the camera target. CustomUpdate grows it and
        	// then starts EndingAni_9.
        	mEndingController.mBackGruondWhite.transform.position = mCameraTarget.transform.position;
        	mEndingController.mBackGruondWhite.transform.localScale = Vector3.zero;
        	mEndingController.mBackGruondWhite.SetActive(true);
        	mWhiteCover = true;
        }
        else if(_tag == "EndingAni_9")
        {
        	mEndingImage.SetActive(false);
        	mEndingController.mEndingImage_2.SetActive(true);
        	mPlayController.ShowCharacterMessagePopup(LO.String("text_5_3_9"), "boy_basic", this, "EndingAni_9_1");
        	// Two delayed presses move the popup forward on their own. MessageButtonAction does
        	// nothing if the popup has already closed.
        	Invoke("MessageButtonAction", 0.2f);
        	Invoke("MessageButtonAction", 1.1f);
        	mEndingImage_bool = true;
        }
        else if(_tag == "EndingAni_9_1")
        {
        	mPlayController.ShowCharacterMessagePopup(LO.String("text_5_3_10"), "girl_smile", this, "EndingAni_9_2");
        	Invoke("MessageButtonAction", 0.2f);
        	Invoke("MessageButtonAction", 1.1f);
        }
        else if(_tag == "EndingAni_9_2")
        {
        	mPlayController.ShowCharacterMessagePopup(LO.String("text_5_3_11"), "hero_smile", this, "EndingAni_9_3");
        	Invoke("MessageButtonAction", 0.2f);
        	Invoke("MessageButtonAction", 1.1f);
        }
        else if(_tag == "EndingAni_9_3")
        {
        	mPlayController.ShowCharacterMessagePopup(LO.String("text_5_3_12"), "girl_smile", this, "EndingAni_9_4");
        	Invoke("MessageButtonAction", 0.2f);
        	Invoke("MessageButtonAction", 1.1f);
        }
        else if(_tag == "EndingAni_9_4")
        {
        	mPlayController.ShowCharacterMessagePopup(LO.String("text_5_3_13"), "hero_smile", this, "EndingAni_9_5");
        	Invoke("MessageButtonAction", 0.2f);
        	Invoke("MessageButtonAction", 1.1f);
        }
        else if(_tag == "EndingAni_9_5")
        {
        	// The last line hands back an empty tag. EndingAni_10 comes instead from the image
        	// growth in CustomUpdate.
        	mPlayController.ShowCharacterMessagePopup(LO.String("text_5_3_14"), "girl_smile", this, string.Empty);
        	Invoke("MessageButtonAction", 1.1f);
        }
        else if(_tag == "EndingAni_10")
        {
        	mEndingController.mEndingImage_2.SetActive(false);
        	mEndingController.mEndingImage.spriteName = "house_2";
        	mEndingController.mEndingImage.gameObject.SetActive(true);
        	// After 1.2 seconds, End sends "FO", and the cover then brings "Black".
        	Invoke("End" , 1.2f);
        }
        else if(_tag == "FO")
        {
            mPlayController.EnableBlackCoverUnderUI(this , "Black");
        }
        else if(_tag == "Black")
        {
        	Application.LoadLevel("SceneMain");
        	mPlayController.DisableBlackCoverUnderUI(null , string.Empty);
        }
    }

	private void MessageButtonAction()
	{
		// Pressing the button only while the popup is active keeps a late timed call from acting
		// on a closed popup.
		if(mPlayController.mMessagePopupController.gameObject.activeSelf == true)
        {
        	mPlayController.mMessagePopupController.MessageButtonAction();
        }
	}
    private void End()
    {
    	Listener("FO", null);
    }
    
    public override void CustomUpdate()
    {
    	base.CustomUpdate();
    	if(mWhiteCover)
    	{
    		Vector3 _Scale = mEndingController.mBackGruondWhite.transform.localScale;
    		// Grows by 15 units per second on x and y until x reaches 13. Starting from 0, that
    		// takes about 13 / 15 ≈ 0.87 seconds.
    		if(_Scale.x < 13.0f)
    		{
    			_Scale.x += 15.0f * Time.deltaTime;
    			_Scale.y += 15.0f * Time.deltaTime;
    			mEndingController.mBackGruondWhite.transform.localScale = _Scale;
    		}
    		else
    		{
    			mWhiteCover = false;
    			mEndingController.mBackGruondWhite.SetActive(false);
    			Listener("EndingAni_9");
    		}
    	}
    	
		if(mEndingImage_bool)
    	{
    		Vector3 _Scale = mEndingController.mEndingImage_2.transform.localScale;
    		// Grows at 15 per second up to 250, which takes (250 − starting scale) / 15 seconds,
    		// then fires EndingAni_10.
    		if(_Scale.x < 250.0f)
    		{
    			_Scale.x += 15.0f * Time.deltaTime;
    			_Scale.y += 15.0f * Time.deltaTime;
    			mEndingController.mEndingImage_2.transform.localScale = _Scale;
    		}
    		else
    		{
    			mEndingImage_bool = false;
    			Listener("EndingAni_10");
    		}
    	}
    	
    	if(mEndingImage_bool_2)
    	{
			// Phase one: while the second image is hidden, the first image's alpha rises 0.005 per
			// frame. From 0 that takes 200 frames to reach 1, and the count depends on frame rate.
			// Reaching 1 shows the second image and moves the renderer over to it.
			if(mEndingImage_2.activeSelf == false)
    		{
        		Color _Color = mEndingImage_Render.color;
        		_Color.a += 0.005f;
        		mEndingImage_Render.color = _Color;
        		if(_Color.a >= 1.0f)
    			{
    				mEndingImage_bool_2 = false;
        			Listener("EndingAni_7_1");
			       	mEndingImage_Render = mEndingImage_2.GetComponent<SpriteRenderer>();
    			}
    		}
    	}
    	else
    	{
			// Phase two: with the flag off and the second image shown, its alpha rises 0.001 per
			// frame until it reaches 0.256 (256 frames from 0). Turning the flag back on then
			// stops both branches, because the second image is now active.
			if(mEndingImage_2.activeSelf == true)
    		{
        		Color _Color = mEndingImage_Render.color;
        		_Color.a += 0.001f;
        		mEndingImage_Render.color = _Color;
        		if(_Color.a >= 0.256f)
    			{	
    				mEndingImage_bool_2 = true;
    			}
    		}
    	}
    }
    private void CreateMonster()
    {
    	GameObject _Monster = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString(mMonName[mIndex]);
    	// The last entry (SkullBase) is drawn at half size.
    	if(mIndex == mMonName.Count -1)
    	{
    		_Monster.transform.localScale = new Vector3(0.5f , 0.5f , 1.0f);
    	}
		
        _Monster.transform.position = mStartPos.transform.position;
        _Monster.transform.parent = this.gameObject.transform;
		
		// Entries 2, 3 and the last are built as monsters. Their own navigation is turned off,
		// along with direction tracking for 2 and 3 or the kill behaviour for the last. They then
		// get csMonsterNavAni and csCharacterFollow added. The other entries must already carry
		// both components.
		if(mIndex == 2 || mIndex == 3 || mIndex == (mMonName.Count -1))
		{
        	_Monster.GetComponent<csMonsterNav>().enabled =false;
        	if(mIndex != (mMonName.Count -1))
			{
        		_Monster.GetComponent<csMonsterDirection>().enabled = false;
			}
			else if(mIndex == (mMonName.Count -1))
			{
        		_Monster.GetComponent<csSkullKillPlayer>().enabled = false;
			}
        	_Monster.AddComponent<csMonsterNavAni>();
        	_Monster.AddComponent<csCharacterFollow>();
	    }
	    Debug.Log(mIndex);
        csMonsterNavAni _MonsterNav = _Monster.GetComponent<csMonsterNavAni>();
		_MonsterNav.mAnimator = _Monster.GetComponentInChildren<Animator>();
        _MonsterNav.mTileController = this.gameObject.GetComponent<csTileController>();
        _MonsterNav.mStartPosition = mStartPos;
        _MonsterNav.mSpeed = 3.0f;
		// Entry 4 (baseHamzziType1) keeps its default animation instead of RIGHT_idle.
		if(mIndex != 4)
		{
	        _MonsterNav.SetCharAnimState("RIGHT_idle");
		}
		
        csCharacterFollow _Follow = _Monster.GetComponent<csCharacterFollow>();
		_Follow.mNavAni = _MonsterNav;
		_Follow.mIsPlay = true;
        // Entry 0 gets no target and keeps its own mFirst, so it heads the chain.
        if(mIndex != 0)
        {
	        _Follow.mFirst = false;
		    _Follow.mTargetFollow = mAgoTarget;
		}
		mAgoTarget = _Follow;

		// The last character starts the player's walk; every other one creates the next character.
		if(mIndex == mMonName.Count - 1)
		{
			Listener("EndingAni_1");
		}
		else
		{
			mIndex++;
	    	CreateMonster();
        }
    }
}
