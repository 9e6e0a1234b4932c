/*
 * Runs the entry script for this map, using string flags read from and written to mInfoController.
 * If CURRENT_ENDING_STATE_LEVEL is "ENDING_TYPE_7", it plays an ending scene and nothing else.
 * Otherwise it plays the stage music, updates the skull story state and, on the first visit only,
 * plays an intro. Both scenes are chains of steps: each step passes `this` and a tag to a play or
 * move call, and Listener starts the next step on that tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_1_1_Controller : csEventTileMapBase {
	
	/// <summary>
	/// Tile info whose mEnableMove is set to false at the end of the intro and again on every later
	/// normal entry.
	/// </summary>
	public csTileInfo mTile_4_8_info;
	/// <summary>
	/// Message object whose mMessage key is switched to "text_1_1_1_9" once the skull has been
	/// created or is dead.
	/// </summary>
	public csEventInfoMessage mTile_4_8_Message;
	/// <summary>
	/// Gets the "open" trigger on the first entry, just before the intro walk.
	/// </summary>
	public Animator mWardrobeAnim;
	/// <summary>
	/// Spawn point and mStartPosition for both characters created in the ENDING_TYPE_7 scene.
	/// </summary>
	public GameObject mStartPos;
	
    //----------------------------------------------------------------------------------------------------
	public override void CustomStart()
	{
		string start = mInfoController.GetStringData("Tile_1_1_1_Start");
		string createskull = mInfoController.GetStringData("CreateSkull");
		string deadskull = mInfoController.GetStringData("DeadSkull");	
		// This value is read before the PROLOGUE branch clears it, so the ENDING_TYPE_7 test below
		// still compares against the saved value.
		string endingState = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
        if ( endingState == "PROLOGUE")
        {
            // A saved "PROLOGUE" value is consumed here and AgoFloor is set to "1". The rest of
            // the entry then takes the normal branch.
            mInfoController.SetStringData("CURRENT_ENDING_STATE_LEVEL", string.Empty);
            mInfoController.SetStringData("AgoFloor", "1");
        }
        if (endingState == "ENDING_TYPE_7")
        {
            mPlayController.DisableBlackCoverUnderUI(this, string.Empty);
            LO.InitData(LO.DATA_TYPE.FLOOR_5);
            GameObject producer4 = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("character_producer4_Base");
            producer4.transform.position = mStartPos.transform.position;
            // Parents the spawned character to this map's transform. It takes its tile controller
            // from this GameObject, so a csTileController must sit on the same object.
            producer4.transform.parent = transform;
            csMonsterNavAni csmon = producer4.GetComponent<csMonsterNavAni>();
            csmon.mTileController = gameObject.GetComponent<csTileController>();
            csmon.mStartPosition = mStartPos;
            csmon.SetCharAnimState("RIGHT_idle");
            GameObject producer2 = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("character_producer2_Base");
            producer2.transform.position = mStartPos.transform.position;
            producer2.transform.parent = transform;
            csMonsterNavAni csmon1 = producer2.GetComponent<csMonsterNavAni>();
            csmon1.mTileController = gameObject.GetComponent<csTileController>();
            csmon1.mStartPosition = mStartPos;
            csmon1.SetCharAnimState("RIGHT_idle");
            // Both characters walk right, to tiles (7,5) and (8,5). Only the second call passes a
            // tag, so Listener picks up the scene again on "EndingAni_1".
            csmon.MoveAndShowDirection(new Vector2(7, 5), "RIGHT", this, string.Empty);
            csmon1.MoveAndShowDirection(new Vector2(8, 5), "RIGHT", this, "EndingAni_1");
        }
        else {
            csBGMManager.GetInstance().PlayBGM("BGM_floor1_HAS_stage");

            // Runs when the skull has been created but is not yet marked dead. It sets DeadSkull
            // to "Y" at once, so this conversation plays only once. Later entries take the else-if
            // branch and only set the message key.
            if (createskull == "Y" && deadskull == string.Empty)
            {
                mTile_4_8_Message.mMessage = "text_1_1_1_9";
                mInfoController.SetStringData("DeadSkull", "Y");
                List<ConversationData> tempArray = new List<ConversationData>();

                tempArray.Add(ConversationData.CreateData(LO.String("text_1_1_1_8"), "hero_dismay"));
                tempArray.Add(ConversationData.CreateData(LO.String("text_1_1_1_11"), "hero_shy"));
                tempArray.Add(ConversationData.CreateData(LO.String("text_1_1_1_20"), "hero_shy"));
                tempArray.Add(ConversationData.CreateData(LO.String("text_1_1_1_21"), "hero_shy"));
                tempArray.Add(ConversationData.CreateData(LO.String("text_1_1_1_22"), "hero_shy"));
                tempArray.Add(ConversationData.CreateData(LO.String("text_1_1_1_23"), "hero_shy"));

                mPlayController.ShowCharacterUserMessagePopup(tempArray,
                                                              this,
                                                              string.Empty);
            }
            else if (deadskull == "Y")
            {
                mTile_4_8_Message.mMessage = "text_1_1_1_9";
            }
			// An empty Tile_1_1_1_Start means the intro has never finished. StartAni_2 sets the
			// flag to "Y".
			if (start == string.Empty) 
			{
				mPlayController.mPlayerObject.SetActive(true);
				mWardrobeAnim.SetTrigger("open");
				// Invoke finds StartAni by its name, so renaming that method silently stops the
				// intro.
				Invoke("StartAni", 0.3f);
			} 
			else 
			{
				mTile_4_8_info.mEnableMove = false;
			}
        }
	}

	public override void Listener (string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "StartAni_1") 
		{
			// Sets the player sprite's sortingOrder to 10, so it draws in front of sprites with a
			// lower order.
			mPlayController.mPlayerObject.GetComponentInChildren<SpriteRenderer>().sortingOrder = 10;
			
			mPlayController.HideKeyPad();
			// Turns off player control for the scripted walk to (8,5). StartAni_2 turns it back
			// on.
			mCharController.mIsEnable = false;
			csCharacterNav charNav = mCharController.gameObject.GetComponent<csCharacterNav>();
			charNav.MoveAndShowDirection(new Vector2(8, 5), "DOWN", this, "StartAni_2", false);
		}

		if (_tag == "StartAni_2") 
		{
			// Handles the tag that arrives when the walk ends. It gives back the keypad and
			// control, then shows the five-line conversation.
			mTile_4_8_info.mEnableMove = false;
			mPlayController.SettingEnableKeyPad(true);
			mPlayController.ShowKeyPad();
			mCharController.mIsEnable = true;

            List<ConversationData> tempArray = new List<ConversationData>();

            tempArray.Add(ConversationData.CreateData(LO.String("text_1_1_1_1"), "hero_dismay"));
            tempArray.Add(ConversationData.CreateData(LO.String("text_1_1_1_13"), "hero_dismay"));
            tempArray.Add(ConversationData.CreateData(LO.String("text_1_1_1_14"), "hero_dismay"));
            tempArray.Add(ConversationData.CreateData(LO.String("text_1_1_1_15"), "hero_dismay"));
            tempArray.Add(ConversationData.CreateData(LO.String("text_1_1_1_16"), "hero_dismay"));

            mPlayController.ShowCharacterUserMessagePopup(tempArray,
                                                          this,
                                                          string.Empty);

			// Saving this flag stops the intro from replaying. From now on CustomStart disables
			// tile 4_8's movement instead.
			mInfoController.SetStringData("Tile_1_1_1_Start", "Y");
		}

        else if (_tag == "EndingAni_1") 
        {
            mPlayController.ShowCharacterMessagePopup(LO.String("text_5_7_1"),
                                                      "so_basic",
                                                      this,
                                                      "EndingAni_2");
        }
        else if (_tag == "EndingAni_2")
        {
            // The cover callback's "Black" tag leads to the map change below.
            mPlayController.EnableBlackCoverUnderUI(this, "Black");
        }

        else if (_tag == "Black")
        {
            // Builds the player info that CurrentLoadMap reads in "currentload" mode: map
            // TileWork_5_7_generated, position (6,5), facing RIGHT.
            Dictionary<string, string> tempDic = new Dictionary<string, string>();
            tempDic["NAME"] = "TileWork_5_7_generated";
            tempDic["UserCurrentMapDirection"] = "RIGHT";
            tempDic["UserCurrentMapPosX"] = "6";
            tempDic["UserCurrentMapPosY"] = "5";
            mPlayController.mCurrentPlayerInfoDic = tempDic;
            mPlayController.mIsLoadMode = "currentload";
            mPlayController.CurrentLoadMap();
        }
	}

	/// <summary>
	/// Lets Invoke call Listener after a delay, because Invoke cannot pass the tag argument itself.
	/// </summary>
	void StartAni()
	{
		Listener ("StartAni_1");
	}
}
