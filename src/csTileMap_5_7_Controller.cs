/*
 * Stages one of two ending cutscenes on this map, chosen by the "CURRENT_ENDING_STATE_LEVEL"
 * string that CustomStart reads. Any other value leaves the map with no scripted action. The
 * ENDING_TYPE_7 path places two idle characters, waits, fades, and loads another map. The
 * ENDING_TYPE_10 path spawns both girls and walks the hero around the room. From then on, each
 * step is a tag passed back to Listener when a move, door or dialogue popup finishes. Both paths
 * end by filling mCurrentPlayerInfoDic, setting the load mode and calling CurrentLoadMap.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_5_7_Controller : csEventTileMapBase
{
	public GameObject	mStartPos_1;
	public GameObject	mStartPos_2;

	public GameObject	mType10_StartPos;

	public GameObject	mType_10_Girl_2_Start;

	public Animator		mDoorAnim;
	
	csCharacterNav	mCharNav		= null;
	/// <summary>
	/// mGirlNav and mGirl_2_Nav are assigned only in the ENDING_TYPE_10 branch, so every Listener
	/// tag that uses them belongs to that sequence alone.
	/// </summary>
	csMonsterNavAni	mGirlNav		= null;
	csMonsterNavAni	mGirl_2_Nav		= null;
	
	public override void CustomStart()
	{
		mCharNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();

		// Both branches test exact strings. The value "ENDING_TYPE_10_1", which the Black step
		// writes, matches neither of them.
		string 	tState	= mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		if(tState == "ENDING_TYPE_10")
		{
			mPlayController.DisableBlackCoverUnderUI(this, string.Empty);

			GameObject	tGirl_1_Object	= csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
			tGirl_1_Object.transform.parent = this.transform;
			tGirl_1_Object.transform.position = mType10_StartPos.transform.position;
			
			mGirlNav	= tGirl_1_Object.GetComponent<csMonsterNavAni>();
			mGirlNav.mTileController 	= this.gameObject.GetComponent<csTileController>();
			mGirlNav.mStartPosition 	= mType10_StartPos;
			mGirlNav.SetCharAnimState("RIGHT_idle");
			
			// Turns on the first girl's follow component for the hero's walk. EndingAni_10 clears
			// both flags again before her own nav moves her.
			csCharacterFollow	tCharFollow	= tGirl_1_Object.GetComponent<csCharacterFollow>();
			tCharFollow.mFirst	= true;
			tCharFollow.mIsPlay	= true;
			
			GameObject	tGirl_2_Object	= csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_girl_2_Base");
			tGirl_2_Object.transform.parent = this.transform;
			tGirl_2_Object.transform.position = mType_10_Girl_2_Start.transform.position;
			
			mGirl_2_Nav = tGirl_2_Object.GetComponent<csMonsterNavAni>();
			mGirl_2_Nav.mTileController 	= this.gameObject.GetComponent<csTileController>();
			mGirl_2_Nav.mStartPosition 		= mType_10_Girl_2_Start;
			mGirl_2_Nav.SetCharAnimState("DOWN_idle");
			
			// The second girl is created at her start point but kept hidden. DoorAnimEnd shows her
			// and sends her walking.
			tGirl_2_Object.SetActive(false);
			
			// First move of the type-10 chain. Its arrival tag opens the first dialogue, and
			// closing that dialogue fires EndingAni_1.
			mCharNav.MoveAndShowDirection(new Vector2(5, 5), "LEFT", this, "EndingAni_1_1", false);
		}
		else if(tState == "ENDING_TYPE_7")
		{
			// The ENDING_TYPE_7 path starts no Listener chain. Its only continuation is the timed
			// MoveRoom call below, whose fade callback Type_7_Black loads the next map.
			AudioController.Play("sound_5_118_timbre_another_magic_wand_spell_tinkle");


			mPlayController.DisableBlackCoverUnderUI(this, string.Empty);
			
			GameObject	tCharStart_1		= csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("character_producer4_Base");
			tCharStart_1.transform.parent	= this.gameObject.transform;
			tCharStart_1.transform.position = mStartPos_1.transform.position;
			
			csMonsterNavAni		tMonsterNav_1	= tCharStart_1.GetComponent<csMonsterNavAni>();
			tMonsterNav_1.mTileController	= this.gameObject.GetComponent<csTileController>();
			tMonsterNav_1.mStartPosition	= mStartPos_1;
			tMonsterNav_1.SetCharAnimState("RIGHT_idle");
			
			
			GameObject	tCharStart_2		= csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("character_producer2_Base");
			tCharStart_2.transform.parent	= this.gameObject.transform;
			tCharStart_2.transform.position	= mStartPos_2.transform.position;
			
			csMonsterNavAni		tMonsterNav_2	= tCharStart_2.GetComponent<csMonsterNavAni>();
			tMonsterNav_2.mTileController	= this.gameObject.GetComponent<csTileController>();
			tMonsterNav_2.mStartPosition	= mStartPos_2;
			tMonsterNav_2.SetCharAnimState("RIGHT_idle");

			// Invoke looks up MoveRoom by its name string, so renaming that method also means
			// changing this string.
			this.Invoke("MoveRoom", 1.5f);
		}
	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if(_tag == "EndingAni_1_1")
		{
			List<ConversationData>	tConversation	= new List<ConversationData>();
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_2"), "hero_smile"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_3"), "girl_smile"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_4"), "hero_smile"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_5"), "girl_smile"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_6"), "hero_smile"));
			
			mPlayController.ShowCharacterUserMessagePopup(tConversation, this, "EndingAni_1");
		}
		else if(_tag == "EndingAni_1")
		{
			// The hero walks the legs (5,5) to (9,5), (9,8), (4,8) and back to (4,5). Each arrival
			// tag starts the next leg, and the last one, EndingAni_9, opens the door.
			mCharNav.MoveAndShowDirection(new Vector2(9, 5), "DOWN", this, "EndingAni_2", false);
		}
		else if(_tag == "EndingAni_2")
		{
			mCharNav.MoveAndShowDirection(new Vector2(9, 8), "LEFT", this, "EndingAni_3", false);
		}
		else if(_tag == "EndingAni_3")
		{
			mCharNav.MoveAndShowDirection(new Vector2(4, 8), "UP", this, "EndingAni_4", false);
		}
		else if(_tag == "EndingAni_4")
		{
			mCharNav.MoveAndShowDirection(new Vector2(4, 5), "DOWN", this, "EndingAni_9", false);
		}
		else if(_tag == "EndingAni_9")
		{
			// Only sets the animator trigger. The next step waits for a DoorAnimEnd tag, which no
			// move or popup in this class requests.
			mDoorAnim.SetTrigger("open");
		}
		else if(_tag == "DoorAnimEnd")
		{
			mGirl_2_Nav.gameObject.SetActive(true);
			mGirl_2_Nav.MoveAndShowDirection(new Vector2(8, 5), "LEFT", this, "EndingAni_10");
		}
		else if(_tag == "EndingAni_10")
		{
			mCharNav.SetCharAnimState("RIGHT_idle");
			// Stops the follow behaviour so that EndingAni_14 can move the first girl on her own
			// path.
			csCharacterFollow	tCharFollow	= mGirlNav.gameObject.GetComponent<csCharacterFollow>();
			tCharFollow.mFirst	= false;
			tCharFollow.mIsPlay	= false;
			
			List<ConversationData>	tConversation	= new List<ConversationData>();
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_7"), "yeo_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_8"), "hero_smile"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_9"), "girl_smile"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_10"), "yeo_basic"));

			mPlayController.ShowCharacterUserMessagePopup(tConversation, this, "EndingAni_11");
		}
		else if(_tag == "EndingAni_11")
		{
			mGirlNav.SetCharAnimState("RIGHT_idle");
			mCharNav.MoveAndShowDirection(new Vector2(7, 5), "RIGHT", this, "EndingAni_12", false);
		}
		else if(_tag == "EndingAni_12")
		{
			mGirl_2_Nav.SetCharAnimState("LEFT_idle");
			
			List<ConversationData>	tConversation	= new List<ConversationData>();
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_11"), "hero_smile"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_12"), "yeo_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_13"), "hero_smile"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_14"), "yeo_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_15"), "hero_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_16"), "yeo_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_17"), "hero_shy"));
			tConversation.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "girl_basic"));

			mPlayController.ShowCharacterUserMessagePopup(tConversation, this, "EndingAni_14");
		}
		else if(_tag == "EndingAni_14")
		{
			mGirlNav.MoveAndShowDirection(new Vector2(8, 6), "UP", this, "EndingAni_15");
		}
		else if(_tag == "EndingAni_15")
		{
			List<ConversationData>	tConversation	= new List<ConversationData>();
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_18"), "girl_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_19"), "yeo_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_20"), "girl_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_21"), "yeo_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_22"), "hero_angry"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_23"), "girl_angry"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_24"), "hero_angry"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_25"), "girl_dizziness"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_26"), "hero_basic"));
			tConversation.Add(ConversationData.CreateData(LO.SysString("sys_event_question_3"), "girl_dizziness"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_27"), "hero_smile"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_28"), "yeo_basic"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_29"), "hero_smile"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_30"), "yeo_basic"));
			
			mPlayController.ShowCharacterUserMessagePopup(tConversation, this, "EndingAni_16");
		}
		else if(_tag == "EndingAni_16")
		{
			// Both walk to the same tile (1,5). CharFalse only hides the player, while
			// Girl_2_False carries the story on. This means the second girl's arrival, not the
			// hero's, gates the next dialogue.
			mCharNav.MoveAndShowDirection(new Vector2(1, 5), "LEFT", this, "CharFalse", false);
			mGirl_2_Nav.MoveAndShowDirection(new Vector2(1, 5), "LEFT", this, "Girl_2_False");
		}
		else if(_tag == "EndingAni_17")
		{
			List<ConversationData>	tConversation	= new List<ConversationData>();
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_31"), "girl_angry"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_32"), "girl_angry"));
			tConversation.Add(ConversationData.CreateData(LO.String("text_5_7_33"), "girl_angry"));
			
			mPlayController.ShowCharacterUserMessagePopup(tConversation, this, "EndingAni_18");
		}
		else if(_tag == "EndingAni_18")
		{
			mGirlNav.MoveAndShowDirection(new Vector2(1, 5), "LEFT", this, "Girl_False");
		}
		else if(_tag == "CharFalse")
		{
			mPlayController.mPlayerObject.SetActive(false);
		}
		else if(_tag == "Girl_2_False")
		{
			mGirl_2_Nav.gameObject.SetActive(false);
			
			// A direct call, so the first girl's angry lines start as soon as the second girl is
			// hidden.
			Listener("EndingAni_17");
		}
		else if(_tag == "Girl_False")
		{
			mGirlNav.gameObject.SetActive(false);
			// Once the screen is covered, the cover's callback tag Black performs the map load.
			mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}
		else if(_tag == "Black")
		{
			// Describes the target map by name, the facing direction and the tile position as
			// strings (X "7", Y "8"). Both load branches set this dictionary and mIsLoadMode
			// before calling CurrentLoadMap.
			Dictionary<string, string>	tDic	= new Dictionary<string, string>();
			tDic["NAME"]						= "TileWork_1_7_generated";
			tDic["UserCurrentMapDirection"]		= "LEFT";
			tDic["UserCurrentMapPosX"]			= "7";
			tDic["UserCurrentMapPosY"]			= "8";

			mPlayController.mCurrentPlayerInfoDic	= tDic;
			mPlayController.mIsLoadMode				= "currentload";
			mPlayController.CurrentLoadMap();
			
			// Written after the load call. Because neither CustomStart branch matches
			// "ENDING_TYPE_10_1", a later start of this controller would play no cutscene.
			mInfoController.SetStringData("CURRENT_ENDING_STATE_LEVEL", "ENDING_TYPE_10_1");
		}
		else if(_tag == "Type_7_Black")
		{
			// Same load steps as Black, but aimed at "TileWork_3_10_generated" at (6,5) facing
			// right. The ending state is left unchanged here.
			Dictionary<string, string>	tDic	= new Dictionary<string, string>();
			tDic["NAME"]						= "TileWork_3_10_generated";
			tDic["UserCurrentMapDirection"]		= "RIGHT";
			tDic["UserCurrentMapPosX"]			= "6";
			tDic["UserCurrentMapPosY"]			= "5";
			
			
			mPlayController.mCurrentPlayerInfoDic	= tDic;
			mPlayController.mIsLoadMode				= "currentload";
			mPlayController.CurrentLoadMap();	
		}
	}

	/// <summary>
	/// Reached only from the ENDING_TYPE_7 branch, 1.5 s after start. The cover's callback tag
	/// Type_7_Black does the actual map load.
	/// </summary>
	void MoveRoom()
	{
		mPlayController.EnableBlackCoverUnderUI(this, "Type_7_Black");	
	}
}
