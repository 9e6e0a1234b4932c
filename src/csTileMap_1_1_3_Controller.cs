/*
 * Runs this map's entry and its one letter sequence. If the saved ending state is "ENDING_TYPE_8",
 * it hands entry to the csTilemap_1_1_3_Ending_Type_9 component on this object and does nothing
 * else. Otherwise it plays the stage music and turns tile 3_5 into a door once the warehouse key
 * has been used. When the skull exists but is not dead, it also spawns the skull after 1.5 seconds
 * and may arm a letter sequence that CustomUpdate plays by the player's column.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_1_3_Controller : csEventTileMapBase {

    /// <summary>
    /// Its mEventType is set to "DOOR" on entry when UsedItemWarehouseDoorKey is "Y".
    /// </summary>
    public csItemHaveEvent mTile_3_5_Event;
	
	bool mLetterStart = false;
	
	/// <summary>
	/// Needs at least four entries, shown at columns x = 4, 5, 6 and 7.
	/// </summary>
	public List<GameObject> mLetterObj = new List<GameObject>();

	public override void CustomStart()
	{
        string endingState = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
        if (endingState == "ENDING_TYPE_8")
        {
            mPlayController.DisableBlackCoverUnderUI(this, string.Empty);
            csTilemap_1_1_3_Ending_Type_9 ending8 = gameObject.GetComponent<csTilemap_1_1_3_Ending_Type_9>();
            // The ending component gets both controllers before CustomStart_ is called, so they
            // are set by the time it runs.
            ending8.mPlayController = mPlayController;
            ending8.mCharController = mCharController;
            ending8.CustomStart_();
        }
        else
        {
            csBGMManager.GetInstance().PlayBGM("BGM_floor1_HAS_stage");
            string deadskull = mInfoController.GetStringData("DeadSkull");
            string createskull = mInfoController.GetStringData("CreateSkull");

            string usedKey = mInfoController.GetStringData("UsedItemWarehouseDoorKey");
            if (usedKey == "Y")
                mTile_3_5_Event.mEventType = "DOOR";

            // The same skull condition as on map 1_1_2. This map has its own CreateLetter_1_3
            // flag, so the letters here play even if map 1_1_2's did.
            if (deadskull == string.Empty && createskull == "Y")
            {
                csBGMManager.GetInstance().CompulsionStopBGM();
                csBGMManager.GetInstance().PlayBGM("BGM_ghost_monster");
                string createletter = mInfoController.GetStringData("CreateLetter_1_3");
                Invoke("CreateSkull", 1.5f);

                if (createletter == string.Empty)
                {
                    mLetterStart = true;
                }
            }
        }
        
	}

	public override void CustomUpdate ()
	{
		if (mLetterStart == true) 
		{
			// Each column shows its object once. Only x = 7 saves CreateLetter_1_3 and disarms the
			// sequence, so reaching column 7 first leaves indices 0 to 2 hidden.
			if (mCharController.mCurrentIndex.x == 4) 
			{
				if (mLetterObj[0].activeSelf == false) 
				{
                    AudioController.Play("boom_default_1");
					mLetterObj[0].SetActive(true);
				}
			} 
			else if (mCharController.mCurrentIndex.x == 5) 
			{
				if (mLetterObj[1].activeSelf == false) 
				{
                    AudioController.Play("boom_default_1");
					mLetterObj[1].SetActive(true);
				}
			} 
			else if (mCharController.mCurrentIndex.x == 6) 
			{
				if (mLetterObj[2].activeSelf == false) 
				{
                    AudioController.Play("boom_default_1");
					mLetterObj[2].SetActive(true);
				}
			} 
			else if (mCharController.mCurrentIndex.x == 7) 
			{
				//마지막 이펙트 팡
				if (mLetterObj[3].activeSelf == false) 
				{	
                    AudioController.Play("boom_default_1");
					mLetterObj[3].SetActive(true);
					mInfoController.SetStringData("CreateLetter_1_3", "Y");
					mLetterStart = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Listener is left empty, so any tag sent to this controller is ignored.
	/// </summary>
	public override void Listener (string _tag = "", Dictionary<string, string> _info = null)
	{
	}
	
	/// <summary>
	/// Spawns the skull on the player's start tile under the map container and links it to the
	/// player object. It matches map 1_1_2's version.
	/// </summary>
	void CreateSkull()
	{
		GameObject player = mPlayController.mPlayerObject;
		GameObject sk = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("SkullBase");
		sk.transform.parent = mPlayController.mMapContainer.transform;
		
		csCharacterController charController = player.GetComponent<csCharacterController>();
		
		csMonsterNav p_sk = sk.GetComponent<csMonsterNav>();
		p_sk.mTileController = gameObject.GetComponent<csTileController>();
		p_sk.mStartPosition = mCharController.mPlayerStartTile;
		sk.transform.position = p_sk.mStartPosition.transform.position;
		csSkullKillPlayer skPlayer = sk.GetComponent<csSkullKillPlayer>();
		skPlayer.mPlayerObject = player;
		
		mInfoController.SetStringData("CreateSkull", "Y");
	}
}
