/*
 * Plays a scripted ending scene. The girl and boy are spawned at mStartPos and a three-line
 * dialogue runs. Then the player, girl, boy and a skull each walk to fixed tiles on row 6 and are
 * hidden when they arrive. Each move names a finish tag that comes back through Listener, which
 * starts the next move, so the scene is a chain of callbacks. MoveFun, driven by Invoke and the
 * shared mIndex counter, staggers the starts. The scene ends with a black cover and a load of
 * SceneMain.
 */
using System.Collections.Generic;
using UnityEngine;


public class csTilemap_1_1_3_Ending_Type_9 : csEventTileMapBase {
	public GameObject mStartPos;
	public GameObject mEndPos;
	csMonsterNavAni mGirlNav;
	csMonsterNavAni mBoyNav;
	csCharacterNav mCharNav;
	csMonsterNav MonsNav;

	/// <summary>
	/// Step counter shared by two MoveFun chains. Steps 0 and 1 walk the girl and boy right, and
	/// then that chain stops. The skull's MonsterAni_1 callback resumes it at step 2 for the walk
	/// back left.
	/// </summary>
	int mIndex = 0;

	/// <summary>
	/// Not an override of CustomStart, so it runs only when called directly, and it needs mStartPos
	/// and mPlayController to be set. Closing the dialogue sends CharAni_1_1 to Listener.
	/// </summary>
	public void CustomStart_(){
	
		LO.InitData(LO.DATA_TYPE.FLOOR_5);

		mCharNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();

		GameObject GirlBase = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
		GirlBase.transform.parent = this.transform;
		GirlBase.transform.position = mStartPos.transform.position;
		mGirlNav = GirlBase.GetComponent<csMonsterNavAni>();
		mGirlNav.mTileController = this.gameObject.GetComponent<csTileController>();
		mGirlNav.mStartPosition = mStartPos;
		mGirlNav.SetCharAnimState("RIGHT_idle");
		

		GameObject BoyBase = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Subboy_Base");
		BoyBase.transform.parent = this.transform;
		BoyBase.transform.position = mStartPos.transform.position;
		mBoyNav = BoyBase.GetComponent<csMonsterNavAni>();
		mBoyNav.mTileController = this.gameObject.GetComponent<csTileController>();
		mBoyNav.mStartPosition = mStartPos;
		mBoyNav.SetCharAnimState("RIGHT_idle");

		List<ConversationData> tList = new List<ConversationData>();
		tList.Add(ConversationData.CreateData(LO.String("text_5_11_1"), "girl_smile", false));
		tList.Add(ConversationData.CreateData(LO.String("text_5_11_2"), "boy_lovely", false));
		tList.Add(ConversationData.CreateData(LO.String("text_5_11_3"), "hero_smile", false));

		mPlayController.ShowCharacterUserMessagePopup (tList, this, "CharAni_1_1", 0);
	}

	public override void Listener (string _tag, Dictionary<string, string> _info = null)
	{
		// Each branch handles a finish tag passed to an earlier move, popup or cover; a tag not
		// listed does nothing. The player's first move and the first MoveFun start together, so
		// the girl starts 0.4 seconds behind the player.
		if(_tag == "CharAni_1_1"){
			mCharNav.MoveAndShowDirection(new Vector2(6,6),"RIGHT",this, "CharAni_1", false);
			Invoke("MoveFun", 0.4f);
		}else if(_tag == "CharAni_1"){
			mCharNav.MoveAndShowDirection(new Vector2(10,6),"RIGHT",this, "CharAni_2", false);
		}else if(_tag == "CharAni_2"){
			mPlayController.mPlayerObject.SetActive(false);
		}else if(_tag == "GirlAni_1"){
			mGirlNav.MoveAndShowDirection(new Vector2(10,6),"RIGHT",this, "GirlAni_2");
			CreateSkull();
		}else if(_tag == "GirlAni_2"){
			mGirlNav.gameObject.SetActive(false);
		}else if(_tag == "BoyAni_1"){
			mBoyNav.MoveAndShowDirection(new Vector2(10,6),"RIGHT",this, "BoyAni_2");
		}else if(_tag == "BoyAni_2"){
			mBoyNav.gameObject.SetActive(false);
		}else if(_tag == "MonsterAni_1"){
			MonsNav.gameObject.SetActive(false);
			// By now mIndex is 2, provided the first chain's steps 0 and 1 have already run, so
			// this call starts the walk back left.
			Invoke("MoveFun", 0.4f);
		}else if(_tag == "CharAni_3"){
			mCharNav.MoveAndShowDirection(new Vector2(1,6),"LEFT",this, "CharAni_4", false);
		}else if(_tag == "CharAni_4"){
			mCharNav.gameObject.SetActive(false);
		}else if(_tag == "GirlAni_3"){
			mGirlNav.MoveAndShowDirection(new Vector2(1,6),"LEFT",this, "GirlAni_4");
		}else if(_tag == "GirlAni_4"){
			mGirlNav.gameObject.SetActive(false);
		}else if(_tag == "BoyAni_3"){
			mBoyNav.MoveAndShowDirection(new Vector2(1,6),"LEFT",this, "BoyAni_4");
		}else if(_tag == "BoyAni_4"){
			mBoyNav.gameObject.SetActive(false);
		}else if(_tag == "MonsterAni_2"){
			MonsNav.gameObject.SetActive(false);

			Listener("FO");
		}else if(_tag == "FO"){
			mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}else if(_tag == "Black"){
			Invoke ("LoadTile", 1.5f);
		}
	}

	/// <summary>
	/// Runs through Invoke by name from the Black branch, so renaming it breaks that string. The
	/// cover is removed with a null listener and an empty tag, so nothing is called back.
	/// </summary>
	void LoadTile(){
		Application.LoadLevel("SceneMain");
		mPlayController.DisableBlackCoverUnderUI (null, string.Empty);
	}

	/// <summary>
	/// Each call runs the step at mIndex and then increments it. Steps 0, 2, 3 and 4 schedule the
	/// next call; steps 1 and 5 end their chain. Step 4 waits 0.7 seconds before step 5 instead of
	/// 0.4. A call after step 5 only increments the counter.
	/// </summary>
	void MoveFun(){
		if (mIndex == 0) {
			mGirlNav.MoveAndShowDirection(new Vector2(5,6),"RIGHT",this, "GirlAni_1");
			Invoke ("MoveFun", 0.4f);
		} else if (mIndex == 1) {
			mBoyNav.MoveAndShowDirection(new Vector2(4,6),"RIGHT",this, "BoyAni_1");
		} else if (mIndex == 2) {
			mPlayController.mPlayerObject.SetActive (true);
			mCharNav.MoveAndShowDirection(new Vector2(6,6),"LEFT",this, "CharAni_3", false);
			Invoke ("MoveFun", 0.4f);
		} else if (mIndex == 3) {
			mGirlNav.gameObject.SetActive(true);
			mGirlNav.MoveAndShowDirection(new Vector2(7,6),"LEFT",this, "GirlAni_3");
			Invoke ("MoveFun", 0.4f);
		} else if (mIndex == 4) {
			mBoyNav.gameObject.SetActive(true);
			mBoyNav.MoveAndShowDirection(new Vector2(4,6),"LEFT",this, "BoyAni_3");
			Invoke ("MoveFun", 0.7f);
		}else if(mIndex == 5){
			// The skull, hidden at MonsterAni_1, walks back to mStartPos, and MonsterAni_2 then
			// starts the fade out.
			MonsNav.gameObject.SetActive(true);
			MonsNav.MoveToCurrentPos(mStartPos, this, "MonsterAni_2");
		}

		mIndex++;
	}

	/// <summary>
	/// Spawns the skull under the map container at mCharController.mPlayerStartTile and sends it to
	/// mEndPos. Following is stopped and csSkullKillPlayer is disabled, so the skull only walks.
	/// MonsNav keeps the reference that MoveFun step 5 and both MonsterAni tags use later.
	/// </summary>
	void CreateSkull(){
		GameObject player = mPlayController.mPlayerObject;

		GameObject SkullBase = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("SkullBase");
		SkullBase.transform.parent = mPlayController.mMapContainer.transform;

		csCharacterController tCharController = player.GetComponent<csCharacterController>();
		
		MonsNav = SkullBase.GetComponent<csMonsterNav> ();
		MonsNav.mTileController = this.gameObject.GetComponent<csTileController>();
		MonsNav.mStartPosition = mCharController.mPlayerStartTile;
		MonsNav.mPlayerController = mCharController;
		MonsNav.mCharFollowStop = true;
		SkullBase.transform.position = MonsNav.mStartPosition.transform.position;
		csSkullKillPlayer tKill = SkullBase.GetComponent<csSkullKillPlayer>();
		tKill.enabled = false;

		MonsNav.MoveToCurrentPos (mEndPos, this, "MonsterAni_1");
	}
}
