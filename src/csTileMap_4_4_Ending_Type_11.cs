/*
 * Plays one of two scripted ending cutscenes on this tile map and then loads another map.
 * CustomStart_ picks the branch: if the play controller still holds a following boy, the player
 * walks into place and the EndingAni_* chain runs; otherwise a bloodied boy is spawned at
 * mBoyStartPos and the EndingAnType_2_* chain starts after a delay. Each step is a Listener tag
 * that starts a move, dialogue popup or black cover with this object as listener and the next tag
 * as callback, so the steps run in order as each action finishes. Both chains end by filling
 * mCurrentPlayerInfoDic and calling CurrentLoadMap.
 */
using UnityEngine;

using System.Collections.Generic;

public class csTileMap_4_4_Ending_Type_11 : csEventTileMapBase
{
	public csMonsterNavAni mGirlNav;
	/// <summary>
	/// Switched on only in the branch where no following boy exists.
	/// </summary>
	public GameObject mBloodObject;
	/// <summary>
	/// Marker used both as the spawn point and as mStartPosition of the boy created when no
	/// following boy exists.
	/// </summary>
	public GameObject mBoyStartPos;

	/// <summary>
	/// Found by scene object name in CustomStart_, so a GameObject named EndingGameController must
	/// exist in the scene; GameObject.Find returns null otherwise.
	/// </summary>
	private csPlayEndingController mEndingController;
	
	private csCharacterNav mCharNav;
	/// <summary>
	/// Nav of whichever boy this ending uses: the existing follower in one branch, the spawned
	/// prefab in the other. Listener steps that move or animate the boy rely on CustomStart_ having
	/// set it.
	/// </summary>
	private csMonsterNavAni mBoyNav =null;
	
	/// <summary>
	/// Entry point of the cutscene. It must run before any Listener tag, because it sets mCharNav
	/// and mBoyNav, which the later steps use. The branch is chosen by whether mSubBoyObejct is
	/// non-null.
	/// </summary>
	public void CustomStart_()
	{
		// Lifts the black cover with an empty callback tag, so this call starts no Listener step.
		mPlayController.DisableBlackCoverUnderUI(this, string.Empty);
		
		// Prepares LO data of type FLOOR_5 before any LO.String lookup in the later steps.
		LO.InitData(LO.DATA_TYPE.FLOOR_5);
		
		mCharNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
		mEndingController = GameObject.Find("EndingGameController").GetComponent<csPlayEndingController>();
		if (mPlayController.mSubBoyObejct != null)
		{
			mBoyNav = mPlayController.mSubBoyObejct.GetComponent<csMonsterNavAni>();
			
			// Walks the player to tile (6, 8) facing left. On arrival, Listener is called with
			// EndingAni_1, which starts the first chain.
			mCharNav.MoveAndShowDirection(new Vector2(6, 8), "LEFT", this, "EndingAni_1");
		}
		else
		{
			mBloodObject.SetActive(true);
			
			// No follower exists, so a boy is built from the prefab and parented to this map
			// object. It is then given the start marker, the tile controller from mCharController,
			// a position and an initial pose by hand.
			GameObject newObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_boy_2_blood_Base");
			
			newObject.transform.parent = gameObject.transform;
			
			mBoyNav = newObject.GetComponent<csMonsterNavAni>();
			mBoyNav.mStartPosition = mBoyStartPos;
			mBoyNav.mTileController = mCharController.mTileController;
			newObject.transform.position = mBoyStartPos.transform.position;
			mBoyNav.SetCharAnimState("DOWN_idle");
			
			// An exclamation popup appears over the player. EndingAniStart is queued 1.3 seconds
			// later and enters the second chain at EndingAnType_2_1.
			csCharacterEmotionController.ShowEmotionPopUp(csCharacterEmotionController.EmotionType.EmotionExclamation, mPlayController.mPlayerObject, 1f, 0.3f);
			
			Invoke("EndingAniStart", 1.3f);
		}
	}
	
	/// <summary>
	/// Turns the boy to face up. It is invoked 0.3 seconds after his follow behaviour is stopped in
	/// EndingAni_1, while the dialogue popup is already open.
	/// </summary>
	private void Anim()
	{
		mBoyNav.SetCharAnimState("UP_idle");	
	}
	
	/// <summary>
	/// Cutscene state machine: each tag runs one step and hands the next tag to the action it
	/// starts. Tags are compared as exact strings, so a renamed tag silently ends the chain. A tag
	/// with no branch does nothing.
	/// </summary>
	public override void Listener(string _tag = "",Dictionary<string, string> _info = null)
	{
		if(_tag == "EndingAni_1")
		{
			// Stops the follower from tracking the player so he holds still during the scene. This
			// tag is reached only in the branch where mSubBoyObejct is set.
			mPlayController.mSubBoyObejct.GetComponent<csCharacterFollow>().mIsPlay =false;
			Invoke("Anim", 0.3f);
		
			// Lines play in list order, each pairing a text with a portrait key. The popup then
			// calls back with EndingAni_2.
			List<ConversationData> talkList = new List<ConversationData>();
				
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_51"), "hero_smile", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_52"), "girl_dizziness", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_53"), "boy_basic", false));
			talkList.Add(ConversationData.CreateData(LO.SysString("sys_event_question"), "hero_smile", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_54"), "boy_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_55"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_56"), "boy_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_57"), "hero_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_58"), "boy_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_59"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_60"), "boy_basic", false));
			talkList.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "girl_dizziness", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_61"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_62"), "boy_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_63"), "boy_scary1", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_64"), "boy_scary1", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_65"), "boy_scary1", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_66"), "boy_scary2", false));
			talkList.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_dismay", false));			
			
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_104"), "hero_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_105"), "girl_dizziness", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_106"), "boy_scary1", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_107"), "hero_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_108"), "boy_scary1", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_109"), "hero_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_110"), "boy_scary1", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_111"), "boy_scary1", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_112"), "boy_scary1", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_113"), "hero_angry", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_114"), "boy_scary1", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_115"), "girl_dizziness", false));
			talkList.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_116"), "boy_scary2", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_117"), "hero_angry", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_118"), "boy_scary2", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_119"), "hero_angry", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_120"), "boy_scary2", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_121"), "hero_angry", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_122"), "boy_scary2", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_123"), "hero_basic", false));
			talkList.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "girl_dizziness", false));
			
			mPlayController.ShowCharacterUserMessagePopup(talkList, this, "EndingAni_2");
		}
		else if(_tag == "EndingAni_2")
		{
			// Only the player's move carries a callback. CharacterHide therefore fires when the
			// player reaches (1, 11), whether or not the boy has reached (6, 8).
			mCharNav.MoveAndShowDirection(new Vector2(1, 11), "LEFT", this, "CharacterHide");
			mBoyNav.MoveAndShowDirection(new Vector2(6, 8), "LEFT", this, string.Empty);
		}
		else if(_tag == "CharacterHide")
		{
			// Hides the player, then enters EndingAni_3 directly within the same call instead of
			// waiting on an action.
			mPlayController.mPlayerObject.SetActive(false);
			
			Listener("EndingAni_3");
		}
		else if(_tag == "EndingAni_3")
		{
			List<ConversationData> talkList = new List<ConversationData>();
				
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_124"), "boy_scary1", false));
			talkList.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "girl_dizziness", false));
			
			mPlayController.ShowCharacterUserMessagePopup(talkList, this, "EndingAni_4");
		}
		else if(_tag == "EndingAni_4")
		{
			// Fades to black. The callback Type_1_Black does the cleanup and the map load under
			// the cover.
			mPlayController.EnableBlackCoverUnderUI(this, "Type_1_Black");
		}
		else if(_tag == "Type_1_Black")
		{
			// Removes the follower for good: the object is destroyed, the stored FollowSubboy
			// value is emptied and the controller reference is cleared. The next map therefore
			// starts without a following boy.
			Destroy(mPlayController.mSubBoyObejct);
			mInfoController.SetStringData("FollowSubboy", string.Empty);
			mPlayController.mSubBoyObejct = null;
			
			// A fresh dictionary replaces the old one so no earlier keys carry over. It names the
			// target map, a facing of DOWN and tile (13, 8), and mIsLoadMode is set to currentload
			// before CurrentLoadMap is called.
			mPlayController.mCurrentPlayerInfoDic = new Dictionary<string, string>();
			mPlayController.mCurrentPlayerInfoDic["NAME"] = "TileWork_4_8_generated";
			mPlayController.mCurrentPlayerInfoDic["UserCurrentMapDirection"] = "DOWN";
			mPlayController.mCurrentPlayerInfoDic["UserCurrentMapPosX"] = "13";
			mPlayController.mCurrentPlayerInfoDic["UserCurrentMapPosY"] = "8";
			mPlayController.mIsLoadMode = "currentload";
			
			mPlayController.CurrentLoadMap();
		}
		else if(_tag == "EndingAnType_2_1")
		{
			// Second chain, entered only from EndingAniStart: the player walks to (5, 8) facing
			// up.
			mCharNav.MoveAndShowDirection(new Vector2(5, 8), "UP", this, "EndingAnType_2_2");
		}
		else if(_tag == "EndingAnType_2_2")
		{
			// A footstep sound plays as the dialogue opens.
			AudioController.Play("sound_5_120_fieldrec_walk_mud01");
			
			List<ConversationData> talkList = new List<ConversationData>();
				
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_67"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_68"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_69"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_70"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_71"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_72"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_73"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_74"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.SysString("sys_event_question_2"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_75"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_76"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_77"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.SysString("sys_event_question_3"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_78"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_79"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_80"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_81"), "hero_angry", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_82"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_83"), "hero_angry", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_84"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_85"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_86"), "boy_scary3", false));
			
			mPlayController.ShowCharacterUserMessagePopup(talkList, this, "EndingAnType_2_3");
		}
		else if(_tag == "EndingAnType_2_3")
		{
			// The player steps down to (5, 9), still facing up, while the boy takes (5, 8) facing
			// down. Only the boy's arrival continues the chain, with EndingAnType_2_4.
			mCharNav.MoveAndShowDirection(new Vector2(5, 9), "UP", this, string.Empty, true);
			mBoyNav.MoveAndShowDirection(new Vector2(5, 8), "DOWN", this, "EndingAnType_2_4");
		}
		else if(_tag == "EndingAnType_2_4")
		{
			AudioController.Play("sound_5_120_fieldrec_walk_mud01");
			List<ConversationData> talkList = new List<ConversationData>();
				
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_87"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_88"), "boy_scary3", false));
			
			mPlayController.ShowCharacterUserMessagePopup(talkList, this, "EndingAnType_2_5");
		}
		else if(_tag == "EndingAnType_2_5")
		{
			// The player backs off again, to (5, 10), and this move's arrival continues the chain.
			mCharNav.MoveAndShowDirection(new Vector2(5, 10), "UP", this, "EndingAnType_2_6", true);
		}
		else if(_tag == "EndingAnType_2_6")
		{
			// A single line in a one-message popup, followed by EndingAnType_2_7.
			mPlayController.ShowCharacterMessagePopup(LO.String("text_5_6_89"), "hero_angry", this, "EndingAnType_2_7");
		}
		else if(_tag == "EndingAnType_2_7")
		{
			// The boy advances to (5, 9), next to the player at (5, 10).
			mBoyNav.MoveAndShowDirection(new Vector2(5, 9), "DOWN", this, "EndingAnType_2_8");
		}
		else if(_tag == "EndingAnType_2_8")
		{
			AudioController.Play("sound_5_120_fieldrec_walk_mud01");
			List<ConversationData> talkList = new List<ConversationData>();
				
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_90"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_91"), "hero_angry", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_92"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_93"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_94"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_angry", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_95"), "boy_scary3", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_96"), "hero_angry", false));
			
			mPlayController.ShowCharacterUserMessagePopup(talkList, this, "EndingAnType_2_9");
			
		}
		else if(_tag == "EndingAnType_2_9")
		{
			// Fades to black; the Black branch then loads the next map.
			mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}
		else if(_tag == "Black")
		{
			// Same load setup as Type_1_Black, but it targets another map at tile (6, 8). No
			// follower cleanup happens in this chain, which is entered only when mSubBoyObejct was
			// null.
			mPlayController.mCurrentPlayerInfoDic = new Dictionary<string, string>();
			mPlayController.mCurrentPlayerInfoDic["NAME"] = "TileWork_3_10_generated";
			mPlayController.mCurrentPlayerInfoDic["UserCurrentMapDirection"] = "DOWN";
			mPlayController.mCurrentPlayerInfoDic["UserCurrentMapPosX"] = "6";
			mPlayController.mCurrentPlayerInfoDic["UserCurrentMapPosY"] = "8";
			mPlayController.mIsLoadMode = "currentload";
			
			mPlayController.CurrentLoadMap();
		}
	}
	
	/// <summary>
	/// Target of the delayed Invoke in CustomStart_. Invoke calls a parameterless method by name,
	/// so this wrapper supplies the tag.
	/// </summary>
	private void EndingAniStart()
	{
		Listener("EndingAnType_2_1");
	}
}
