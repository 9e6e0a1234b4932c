/*
 * Runs one of two scripted ending scenes, picked from the saved "CURRENT_ENDING_STATE_LEVEL"
 * value, as a chain of Listener tags. Each step starts a move, popup or fade and hands it the tag
 * of the next step, so the scene moves on only when that call reports back. The "ENDING_TYPE_10_1"
 * path walks the girl to a monitor and ends by loading TileWork_2_6_generated. The other path has
 * the player push the boy and ends by loading TileWork_1_5_generated.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_7_Ending_Type_10 : csEventTileMapBase
{
	public csMonsterNavAni mGirlNav;

	public csMonsterNavAni mBoyNav;

	public GameObject mBoyFall;

	public GameObject mMonitor;

	public GameObject mMonitor_After;

	/// <summary>
	/// Player navigation, set in CustomStart_ only outside the "ENDING_TYPE_10_1" case, so the
	/// EndingAni_* branches that use it must be reached only from that path.
	/// </summary>
	private csCharacterNav mCharNav;

	public void CustomStart_()
	{
		// Any value other than "ENDING_TYPE_10_1", including an empty string, takes the dialogue
		// path.
		string tState = this.mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		if (tState == "ENDING_TYPE_10_1")
		{
			// The cover is lifted with an empty callback tag, so only the girl's arrival at tile
			// (7,5) facing up moves the scene on, through EndingType_10_1_Ani_1.
			this.mPlayController.DisableBlackCoverUnderUI(this, string.Empty);
			this.mGirlNav.MoveAndShowDirection(new Vector2(7f, 5f), "UP", this, "EndingType_10_1_Ani_1");
		}
		else
		{
			this.mCharNav = this.mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
			List<ConversationData> list = new List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.String("text_5_5_76"), "boy_lovely", false));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_angry", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list, this, "EndingAni_1", 0f);
		}
	}

	public override void Listener(string _tag, Dictionary<string, string> _info = null)
	{
		if (_tag == "EndingAni_1")
		{
			this.mBoyNav.SetCharAnimState("RIGHT_idle");
			// The player walks to tile (4,11) and faces left, toward the boy, who was just turned
			// to face right.
			this.mCharNav.MoveAndShowDirection(new Vector2(4f, 11f), "LEFT", this, "EndingAni_2");
		}
		else if (_tag == "EndingAni_2")
		{
			this.mCharNav.SetCharAnimState("Push");
			// The falling boy is a separate object: it is shown and the walking boy is hidden in
			// the same step.
			this.mBoyFall.SetActive(true);
			this.mBoyNav.gameObject.SetActive(false);
			this.mPlayController.ShowCharacterMessagePopup(LO.String("text_5_5_77"), "boy_cry", this, "EndingAni_3_1");
		}
		else if (_tag == "EndingAni_3_1")
		{
			this.mCharNav.MoveAndShowDirection(new Vector2(3f, 11f), "DOWN", this, "EndingAni_3");
		}
		else if (_tag == "EndingAni_3")
		{
			this.mGirlNav.SetCharAnimState("UP_idle");
			List<ConversationData> list = new List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.String("text_5_5_78"), "girl_dizziness", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_79"), "hero_angry", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_80"), "girl_dizziness", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_81"), "hero_blush", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_82"), "girl_dizziness", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_83"), "hero_blush", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_84"), "girl_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_85"), "hero_blush", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_86"), "girl_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_87"), "hero_blush", false));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "girl_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_88"), "hero_angry", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_89"), "girl_blush", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_90"), "hero_smile", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_91"), "girl_blush", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list, this, "EndingAni_4", 0f);
		}
		else if (_tag == "EndingAni_4")
		{
			// To change maps, the target name, facing and tile position are stored as strings, the
			// load mode is set, and only then is CurrentLoadMap called.
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary["NAME"] = "TileWork_1_5_generated";
			dictionary["UserCurrentMapDirection"] = "RIGHT";
			dictionary["UserCurrentMapPosX"] = "7";
			dictionary["UserCurrentMapPosY"] = "10";
			this.mPlayController.mCurrentPlayerInfoDic = dictionary;
			this.mPlayController.mIsLoadMode = "currentload";
			this.mPlayController.CurrentLoadMap();
		}
		else if (_tag == "EndingType_10_1_Ani_1")
		{
			AudioController.Play("sound_5_103_foley_one_keyboarding2");
			this.mMonitor.SetActive(true);
			// Invoke looks up the method by its name, so renaming ChangeMonitor silently stops
			// this step; it runs 2.5 seconds later.
			Invoke("ChangeMonitor", 2.5f);
		}
		else if (_tag == "EndingType_10_1_Ani_2")
		{
			// The fade reports back with "Black", which is reached only from the monitor path.
			this.mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}
		else if (_tag == "Black")
		{
			Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
			dictionary2["NAME"] = "TileWork_2_6_generated";
			dictionary2["UserCurrentMapDirection"] = "LEFT";
			dictionary2["UserCurrentMapPosX"] = "17";
			dictionary2["UserCurrentMapPosY"] = "6";
			this.mPlayController.mCurrentPlayerInfoDic = dictionary2;
			this.mPlayController.mIsLoadMode = "currentload";
			this.mPlayController.CurrentLoadMap();
		}
	}

	private void ChangeMonitor()
	{
		// The typing loop is stopped only if it is still playing, before the success sound starts;
		// closing the girl's line then leads to EndingType_10_1_Ani_2.
		if (AudioController.IsPlaying("sound_5_103_foley_one_keyboarding2"))
		{
			AudioController.Stop("sound_5_103_foley_one_keyboarding2");
		}
		AudioController.Play("sound_5_119_foley_two_success");
		this.mMonitor_After.SetActive(true);
		this.mMonitor.SetActive(false);
		this.mPlayController.ShowCharacterMessagePopup(LO.String("text_5_5_92"), "girl_smile", this, "EndingType_10_1_Ani_2");
	}
}
