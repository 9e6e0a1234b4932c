/*
 * Plays a short ending: two single lines, two dialogue lists with characters turning between them,
 * then a fade and a load of TileWork_3_8_generated. CustomStart_ caches the boy, girl and player
 * navigation components before opening the first line, and the later branches rely on them. The
 * first two tags are spelled "EningAni_" and the later ones "EndingAni_"; each callback tag must
 * match its branch exactly, so every pair has to stay spelled the same.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_7_Ending_Type_8 : csEventTileMapBase
{
	public GameObject mGirlObject;

	public GameObject mBoyObject;

	private csMonsterNavAni mBoyNav;

	private csMonsterNavAni mGirlNav;

	private csCharacterNav mCharNav;

	public void CustomStart_()
	{
		// GetComponent gives null when the component is absent, so both objects must carry
		// csMonsterNavAni and the player a csCharacterNav, or the later SetCharAnimState calls
		// throw.
		this.mBoyNav = this.mBoyObject.GetComponent<csMonsterNavAni>();
		this.mGirlNav = this.mGirlObject.GetComponent<csMonsterNavAni>();
		this.mCharNav = this.mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
		this.mPlayController.ShowCharacterMessagePopup(LO.String("text_5_5_54"), "girl_smile", this, "EningAni_1");
	}

	public override void Listener(string _tag, Dictionary<string, string> _info = null)
	{
		if (_tag == "EningAni_1")
		{
			// The boy turns to face up as his reply appears.
			this.mBoyNav.SetCharAnimState("UP_idle");
			this.mPlayController.ShowCharacterMessagePopup(LO.String("text_5_5_55"), "boy_basic", this, "EningAni_2");
		}
		else if (_tag == "EningAni_2")
		{
			// The girl turns down just before the longer exchange.
			this.mGirlNav.SetCharAnimState("DOWN_idle");
			List<ConversationData> list = new List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.String("text_5_5_56"), "girl_smile", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_57"), "boy_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_58"), "girl_smile", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_59"), "boy_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_60"), "girl_smile", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_61"), "boy_basic", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list, this, "EndingAni_3", 0f);
		}
		else if (_tag == "EndingAni_3")
		{
			// The player turns down as the hero joins the conversation.
			this.mCharNav.SetCharAnimState("DOWN_idle");
			List<ConversationData> list2 = new List<ConversationData>();
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_62"), "hero_basic", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_63"), "girl_basic", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_64"), "hero_basic", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_65"), "girl_cry", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_66"), "boy_basic", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_67"), "girl_cry", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_68"), "boy_lovely", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_69"), "girl_cry", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_70"), "boy_lovely", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_71"), "girl_dizziness", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_72"), "hero_basic", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_73"), "girl_smile", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_74"), "boy_lovely", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_75"), "hero_smile", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list2, this, "EndingAni_4", 0f);
		}
		else if (_tag == "EndingAni_4")
		{
			// Fades out and reports "Black", where the next map is loaded at tile (8,7) facing
			// right.
			this.mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}
		else if (_tag == "Black")
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary["NAME"] = "TileWork_3_8_generated";
			dictionary["UserCurrentMapDirection"] = "RIGHT";
			dictionary["UserCurrentMapPosX"] = "8";
			dictionary["UserCurrentMapPosY"] = "7";
			this.mPlayController.mCurrentPlayerInfoDic = dictionary;
			this.mPlayController.mIsLoadMode = "currentload";
			this.mPlayController.CurrentLoadMap();
		}
	}
}
