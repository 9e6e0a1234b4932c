/*
 * Runs this map's entry and per-frame events, using string flags kept by mInfoController. On entry
 * it plays the stage music. If the skull has been created but is not dead, it switches to ghost
 * music, spawns the skull after 1.5 seconds, and may arm the first letter sequence. The second
 * letter sequence is armed whenever SetLetter_1 is not "Y". Each frame, CustomUpdate turns letter
 * objects on by the player's row. Reaching a sequence's last row saves its flag so it never arms
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_1_2_Controller : csEventTileMapBase {
	
	bool mLetterStart = false;
	
	/// <summary>
	/// Needs at least five entries, shown at rows y = 16, 15, 14, 13 and 12.
	/// </summary>
	public List<GameObject> mLetterObj = new List<GameObject>();
	
	bool mLetterStart_1 = false;
	
	/// <summary>
	/// Needs at least four entries, shown at rows y = 12, 14, 16 and 18.
	/// </summary>
	public List<GameObject> MletterObj_1 = new List<GameObject>();
	
	public override void CustomStart()
	{
		string deadskull = mInfoController.GetStringData("DeadSkull");
		string createskull = mInfoController.GetStringData("CreateSkull");
		string setletter_1 = mInfoController.GetStringData("SetLetter_1");
        csBGMManager.GetInstance().PlayBGM("BGM_floor1_HAS_stage");
		
		// This check does not depend on the skull flags, so the second sequence can run on any
		// visit until it ends.
		if (setletter_1 != "Y") 
		{
			mLetterStart_1 = true;
		}
		
		if (deadskull == string.Empty && createskull == "Y") 
		{
			csBGMManager.GetInstance().CompulsionStopBGM();
			csBGMManager.GetInstance().PlayBGM("BGM_ghost_monster");
			string createletter = mInfoController.GetStringData("CreateLetter_1_2");
			// Spawning the skull after a delay puts it at the player start tile 1.5 seconds after
			// entry.
			Invoke("CreateSkull",1.5f);
			
			if (createletter == string.Empty) 
			{
				mLetterStart = true;
			}
		}
	}

	public override void CustomUpdate ()
	{
		if (mLetterStart == true) 
		{
			// Each row shows its object once, with a sound, because of the activeSelf check. Only
			// row 12 ends the sequence. Walking from y = 16 down to 12 shows all five. Reaching 12
			// first shows only index 4 and disarms the rest for good.
			if (mCharController.mCurrentIndex.y == 16) 
			{
				if (mLetterObj[0].activeSelf == false) 
				{
                    AudioController.Play("boom_default_1");
					mLetterObj[0].SetActive(true);
				}
			} 
			else if (mCharController.mCurrentIndex.y == 15) 
			{
				if (mLetterObj[1].activeSelf == false) 
				{
                    AudioController.Play("boom_default_1");
					mLetterObj[1].SetActive(true);
				}
			} 
			else if (mCharController.mCurrentIndex.y == 14) 
			{
				if (mLetterObj[2].activeSelf == false) 
				{
                    AudioController.Play("boom_default_1");
					mLetterObj[2].SetActive(true);
				}
			} 
			else if (mCharController.mCurrentIndex.y == 13) 
			{
				if (mLetterObj[3].activeSelf == false) 
				{
                    AudioController.Play("boom_default_1");
					mLetterObj[3].SetActive(true);
				}
			} 
			else if (mCharController.mCurrentIndex.y == 12) 
			{
				//마지막 이펙트 팡
				if (mLetterObj[4].activeSelf == false) 
				{
                    AudioController.Play("boom_default_1");
					mLetterObj[4].SetActive(true);
					// Saving this flag stops CustomStart from arming the sequence again on later
					// entries.
					mInfoController.SetStringData("CreateLetter_1_2", "Y");
					mLetterStart = false;
				}
			}
		}
		
		if (mLetterStart_1 == true) 
		{
			// This sequence runs upward and ends at row 18. Row 12 is shared with the first
			// sequence, so when both are armed, one frame at y = 12 can trigger both.
			if (mCharController.mCurrentIndex.y == 12) 
			{
				if (MletterObj_1[0].activeSelf == false) 
				{
                    AudioController.Play("boom_default_1");
					MletterObj_1[0].SetActive(true);
				}
			} 
			else if (mCharController.mCurrentIndex.y == 14) 
			{
				if (MletterObj_1[1].activeSelf == false) 
				{
                    AudioController.Play("boom_default_1");
					MletterObj_1[1].SetActive(true);
				}
			} 
			else if (mCharController.mCurrentIndex.y == 16) 
			{
				if (MletterObj_1[2].activeSelf == false) 
				{
                    AudioController.Play("boom_default_1");
					MletterObj_1[2].SetActive(true);
				}
			} 
			else if (mCharController.mCurrentIndex.y == 18) 
			{
				//마지막 이펙트 팡
				if (MletterObj_1[3].activeSelf == false) 
				{
                    AudioController.Play("boom_default_1");
					MletterObj_1[3].SetActive(true);
					mInfoController.SetStringData("SetLetter_1", "Y");
					mLetterStart_1 = false;
				}
			}
		}
	}

	public override void Listener (string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "StartAni_1") 
		{
			// A stored flag limits the "text_1_1_2_2" message to the first StartAni_1 on this map.
			string startani = mInfoController.GetStringData("Map_1_1_2_StartAni");

			if (startani == string.Empty) 
			{
				mInfoController.SetStringData("Map_1_1_2_StartAni", "Y");
				mPlayController.ShowCharacterMessagePopup (LO.String("text_1_1_2_2"),
				                                           "hero_basic",
				                                           this);
			}
		}
	}

	/// <summary>
	/// Creates a SkullBase under the map container and places it on the player's start tile. It
	/// gives the skull's csSkullKillPlayer the player object and tile controller, then sets
	/// CreateSkull to "Y".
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
