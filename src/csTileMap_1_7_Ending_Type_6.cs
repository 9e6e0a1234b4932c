/*
 * Plays one fixed ending scene: several dialogue lists, two plain messages, the boy walking over
 * and pushing, the girl falling, then a fade and a load of TileWork_4_3_generated. CustomStart_
 * loads the floor-5 text, caches the boy's navigation and enters the chain by calling
 * Listener("EndingAni_1") itself. Every later step is the callback tag of a popup, move or fade.
 * The exception is the push step, which names no next tag, so the chain resumes only when
 * "AnimEnd" is passed to Listener; no call in this class passes that tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_7_Ending_Type_6 : csEventTileMapBase
{
	public GameObject mGirlObject;

	public GameObject mBoyObject;

	public GameObject mGirlFall;

	/// <summary>
	/// Cached in CustomStart_; EndingAni_6, EndingAni_7 and AnimEnd all call through it, so
	/// CustomStart_ must run first.
	/// </summary>
	private csMonsterNavAni mBoyNav;

	public void CustomStart_()
	{
		// Runs before the first LO.String lookup of a text_5_5_* key, which happens in EndingAni_1
		// right after.
		LO.InitData(LO.DATA_TYPE.FLOOR_5);
		this.mBoyNav = this.mBoyObject.GetComponent<csMonsterNavAni>();
		// The first dialogue starts from a direct call rather than from a callback, so it opens as
		// soon as CustomStart_ runs.
		this.Listener("EndingAni_1", null);
	}

	public override void Listener(string _tag, Dictionary<string, string> _info = null)
	{
		if (_tag == "EndingAni_1")
		{
			List<ConversationData> list = new List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.String("text_5_5_13"), "girl_smile", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_14"), "hero_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_15"), "boy_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_16"), "girl_smile", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_17"), "boy_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_18"), "girl_smile", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_19"), "boy_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_20"), "hero_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_21"), "boy_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_22"), "hero_basic", false));
			list.Add(ConversationData.CreateData(LO.String("text_5_5_23"), "girl_smile", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list, this, "EndingAni_2", 0f);
		}
		else if (_tag == "EndingAni_2")
		{
			// EndingAni_2 and EndingAni_4 show the same text_5_5_24 message and differ only in the
			// tag they hand on.
			this.mPlayController.ShowMessagePopup(LO.String("text_5_5_24"), this, "EndingAni_3");
		}
		else if (_tag == "EndingAni_3")
		{
			List<ConversationData> list2 = new List<ConversationData>();
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_25"), "hero_basic", false));
			// text_5_5_26 and text_5_5_27 are each used twice, by two different speakers in a row.
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_26"), "boy_basic", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_26"), "girl_smile", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_27"), "hero_dismay", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_27"), "girl_basic", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_28"), "boy_lovely", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_29"), "hero_basic", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_30"), "girl_angry", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_31"), "boy_basic", false));
			list2.Add(ConversationData.CreateData(LO.String("text_5_5_32"), "girl_angry", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list2, this, "EndingAni_4", 0f);
		}
		else if (_tag == "EndingAni_4")
		{
			this.mPlayController.ShowMessagePopup(LO.String("text_5_5_24"), this, "EndingAni_5");
		}
		else if (_tag == "EndingAni_5")
		{
			List<ConversationData> list3 = new List<ConversationData>();
			list3.Add(ConversationData.CreateData(LO.String("text_5_5_25"), "boy_basic", false));
			list3.Add(ConversationData.CreateData(LO.String("text_5_5_33"), "girl_angry", false));
			list3.Add(ConversationData.CreateData(LO.String("text_5_5_34"), "girl_angry", false));
			list3.Add(ConversationData.CreateData(LO.String("text_5_5_35"), "boy_basic", false));
			list3.Add(ConversationData.CreateData(LO.String("text_5_5_36"), "girl_angry", false));
			list3.Add(ConversationData.CreateData(LO.String("text_5_5_37"), "boy_basic", false));
			list3.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_basic", false));
			list3.Add(ConversationData.CreateData(LO.String("text_5_5_38"), "girl_angry", false));
			list3.Add(ConversationData.CreateData(LO.String("text_5_5_39"), "boy_basic", false));
			list3.Add(ConversationData.CreateData(LO.String("text_5_5_40"), "boy_basic", false));
			list3.Add(ConversationData.CreateData(LO.String("text_5_5_41"), "girl_angry", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list3, this, "EndingAni_6", 0f);
		}
		else if (_tag == "EndingAni_6")
		{
			// The boy walks to tile (4,11) and faces left; his arrival fires EndingAni_7.
			this.mBoyNav.MoveAndShowDirection(new Vector2(4f, 11f), "LEFT", this, "EndingAni_7");
		}
		else if (_tag == "EndingAni_7")
		{
			List<ConversationData> list4 = new List<ConversationData>();
			list4.Add(ConversationData.CreateData(LO.String("text_5_5_42"), "boy_lovely", false));
			list4.Add(ConversationData.CreateData(LO.String("text_5_5_43"), "girl_angry", false));
			// Closing these lines moves nothing on; the scene continues only through the "AnimEnd"
			// branch below.
			this.mPlayController.ShowCharacterUserMessagePopup(list4, this, string.Empty, 0f);
			// The push animation starts in the same call that opens the dialogue, and GirlFall
			// runs 0.2 seconds later, so both play while the lines are on screen.
			this.mBoyNav.SetCharAnimState("Push");
			Invoke("GirlFall", 0.2f);
		}
		else if (_tag == "AnimEnd")
		{
			// The boy moves to tile (3,11) facing up. The player's navigation is fetched from
			// mCharController here and turned to face down.
			this.mBoyNav.MoveAndShowDirection(new Vector2(3f, 11f), "UP", this, "EndingAni_8");
			this.mCharController.gameObject.GetComponent<csCharacterNav>().SetCharAnimState("DOWN_idle");
		}
		else if (_tag == "EndingAni_8")
		{
			List<ConversationData> list5 = new List<ConversationData>();
			list5.Add(ConversationData.CreateData(LO.String("text_5_5_44"), "hero_basic", false));
			list5.Add(ConversationData.CreateData(LO.String("text_5_5_45"), "boy_basic", false));
			list5.Add(ConversationData.CreateData(LO.SysString("sys_event_question"), "hero_basic", false));
			list5.Add(ConversationData.CreateData(LO.String("text_5_5_46"), "boy_basic", false));
			list5.Add(ConversationData.CreateData(LO.String("text_5_5_47"), "hero_dismay", false));
			list5.Add(ConversationData.CreateData(LO.String("text_5_5_48"), "boy_lovely", false));
			list5.Add(ConversationData.CreateData(LO.String("text_5_5_49"), "hero_basic", false));
			list5.Add(ConversationData.CreateData(LO.String("text_5_5_50"), "boy_lovely", false));
			list5.Add(ConversationData.CreateData(LO.String("text_5_5_51"), "hero_dismay", false));
			list5.Add(ConversationData.CreateData(LO.String("text_5_5_52"), "boy_lovely", false));
			list5.Add(ConversationData.CreateData(LO.String("text_5_5_53"), "hero_dismay", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list5, this, "EndingAni_9", 0f);
		}
		else if (_tag == "EndingAni_9")
		{
			this.mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}
		else if (_tag == "Black")
		{
			// The keypad is switched off before TileWork_4_3_generated loads, at the player's tile
			// (1,7) facing right.
			this.mPlayController.SettingEnableKeyPad(false);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary["NAME"] = "TileWork_4_3_generated";
			dictionary["UserCurrentMapDirection"] = "RIGHT";
			dictionary["UserCurrentMapPosX"] = "1";
			dictionary["UserCurrentMapPosY"] = "7";
			this.mPlayController.mCurrentPlayerInfoDic = dictionary;
			this.mPlayController.mIsLoadMode = "currentload";
			this.mPlayController.CurrentLoadMap();
		}
	}

	/// <summary>
	/// Runs from the named Invoke in EndingAni_7; it hides the standing girl and shows her fallen
	/// object in her place.
	/// </summary>
	private void GirlFall()
	{
		this.mGirlObject.SetActive(false);
		this.mGirlFall.SetActive(true);
	}
}
