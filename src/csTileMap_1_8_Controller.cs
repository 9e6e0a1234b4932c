/*
 * Sets up this map on load from saved string flags, then runs a scripted chat event that ends in a
 * three-way choice. CustomStart reads the flags to hide the collected doll, switch the wifi
 * messages, place the fallen girl, schedule ShowText, open the door, and, while the keyboard flag
 * is on and the barcode is not yet owned, spawn the girl and walk her in. Her arrival starts the
 * Listener chain: dialogue, a two-second pause through ListenerReturn, a chat, then
 * ShowActionPopup. Choices 0 and 1 kill the character; choice 2 grants the barcode and sets the
 * girl following. mPlayController.mGirlObject is the shared reference to whichever girl was
 * spawned.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_8_Controller : csEventTileMapBase
{
	public GameObject mPenguinDoll;

	/// <summary>
	/// When WifiOn is "Y", every entry gets the "text_1_8_6" message key and the pickup sound.
	/// </summary>
	public List<csEventInfoMessage> mWifiMsg = new List<csEventInfoMessage>();

	public csTileInfo mGirlTile;

	public GameObject mWifiOnImage;

	public GameObject mDoor;

	public csItemHaveEvent mTile_3_3_Event;

	/// <summary>
	/// ShowText reads entries 0 to ShowTextCount inclusive, so the list needs at least count + 1
	/// entries.
	/// </summary>
	public List<csEvent_1_8_ShowText> mTextList = new List<csEvent_1_8_ShowText>();

	public GameObject mGirlStartSecondPos;

	public csTileInfo mTile_7_2_info;

	public override void CustomStart()
	{
		csBGMManager.GetInstance().PlayBGM("BGM_floor1_katalk_voicetalk_song");
		string tWifiOn = this.mInfoController.GetStringData("WifiOn");
		string tGotPenguinDoll = this.mInfoController.GetStringData("GetItemPenguinDoll");
		string tShowTextCount = this.mInfoController.GetStringData("ShowTextCount");
		string tGirlFriendOn = this.mInfoController.GetStringData("GirlFriendOn");
		string tNextDoor = this.mInfoController.GetStringData("Map_1_8_NextDoor");
		string tUsedChicken = this.mInfoController.GetStringData("UsedItemChicken");
		string tKeyboardOn = this.mInfoController.GetStringData("RoomMoveKeybordOn");
		// Once the doll is collected it is hidden, and tile 7_2 loses its event and becomes
		// walkable.
		if (tGotPenguinDoll == "Y")
		{
			this.mPenguinDoll.SetActive(false);
			this.mTile_7_2_info.mHaveEvent = false;
			this.mTile_7_2_info.mEnableMove = true;
		}
		if (tWifiOn == "Y")
		{
			for (int i = 0; i < this.mWifiMsg.Count; i++)
			{
				this.mWifiMsg[i].mMessage = "text_1_8_6";
				this.mWifiMsg[i].mSoundString = "sound_1_108_foley_three_pickup01";
			}
			this.mWifiOnImage.SetActive(false);
		}
		if (tGirlFriendOn == "Y")
		{
			// The fallen girl is spawned only while the chicken flag is empty and the play
			// controller holds no girl yet, so re-entering the map does not create a second one.
			if (tUsedChicken == string.Empty && this.mPlayController.mGirlObject == null)
			{
				GameObject tGirl = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
				tGirl.GetComponent<csMonsterNavAni>().mStartPosition = this.mGirlTile.gameObject;
				tGirl.GetComponent<csMonsterNavAni>().mTileController = gameObject.GetComponent<csTileController>();
				tGirl.transform.position = this.mGirlTile.gameObject.transform.position;
				tGirl.GetComponent<csMonsterNavAni>().SetCharAnimState("Fall_Left");
				this.mPlayController.mGirlObject = tGirl;
				// She lies on mGirlTile in "Fall_Left", and that tile is blocked and marked as an
				// event tile.
				this.mGirlTile.mEnableMove = false;
				this.mGirlTile.mHaveEvent = true;
			}
		}
		else if (tShowTextCount != string.Empty)
		{
			Invoke("ShowText", 0.5f);
		}
		if (tNextDoor == "Y")
		{
			this.mDoor.SetActive(true);
			this.mTile_3_3_Event.mEventType = "DOOR";
		}
		if (tKeyboardOn == "Y")
		{
			string tGotBarcode = this.mInfoController.GetStringData("GetItemp_4Page_Barcode");
			// Event_Ani_5 sets this flag to "Y", so after the barcode is earned the walk-in is
			// never replayed.
			if (tGotBarcode != "Y")
			{
				this.mPlayController.HideKeyPad();
				GameObject tGirl = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
				tGirl.GetComponent<csMonsterNavAni>().mStartPosition = this.mGirlStartSecondPos;
				tGirl.GetComponent<csMonsterNavAni>().mTileController = gameObject.GetComponent<csTileController>();
				tGirl.transform.position = this.mGirlStartSecondPos.transform.position;
				csMonsterNavAni tGirlNav = tGirl.GetComponent<csMonsterNavAni>();
				tGirlNav.SetCharAnimState("RIGHT_idle");
				// The girl walks from mGirlStartSecondPos to tile (12,5) facing right; her arrival
				// fires Event_Ani_1.
				tGirlNav.MoveAndShowDirection(new Vector2(12f, 5f), "RIGHT", this, "Event_Ani_1");
				this.mPlayController.mGirlObject = tGirl;
			}
		}
	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "Event_Ani_1")
		{
			this.mPlayController.HideKeyPad();
			List<ConversationData> list = new List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.String("text_1_8_42"), "hero_dismay", false));
			list.Add(ConversationData.CreateData(LO.String("text_1_8_43"), "girl_cry", false));
			list.Add(ConversationData.CreateData(LO.String("text_1_8_44"), "hero_dismay", false));
			list.Add(ConversationData.CreateData(LO.String("text_1_8_45"), "girl_dizziness", false));
			list.Add(ConversationData.CreateData(LO.String("text_1_8_46"), "hero_dismay", false));
			list.Add(ConversationData.CreateData(LO.String("text_1_8_47"), "girl_smile", false));
			list.Add(ConversationData.CreateData(LO.String("text_1_8_48"), "hero_smile", false));
			list.Add(ConversationData.CreateData(LO.String("text_1_8_49"), "girl_smile", false));
			list.Add(ConversationData.CreateData(LO.String("text_1_8_50"), "hero_smile", false));
			list.Add(ConversationData.CreateData(LO.String("text_1_8_51"), "girl_blush", false));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_question"), "hero_smile", false));
			list.Add(ConversationData.CreateData(LO.String("text_1_8_52"), "girl_smile", false));
			list.Add(ConversationData.CreateData(LO.String("text_1_8_53"), "hero_smile", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list, this, "Event_Ani_2_1", 0f);
		}
		else if (_tag == "Event_Ani_2_1")
		{
			// Event_Ani_2 is not a callback tag; ListenerReturn calls it 2 seconds after the
			// dialogue closes.
			Invoke("ListenerReturn", 2f);
			this.mPlayController.HideKeyPad();
		}
		else if (_tag == "Event_Ani_2")
		{
			List<ConversationData> list2 = new List<ConversationData>();
			list2.Add(ConversationData.CreateData(LO.String("text_1_8_54"), "boy_kakao", false));
			list2.Add(ConversationData.CreateData(LO.String("text_1_8_55"), "hero_kakao", false));
			list2.Add(ConversationData.CreateData(LO.String("text_1_8_56"), "boy_kakao", false));
			list2.Add(ConversationData.CreateData(LO.String("text_1_8_57"), "hero_kakao", false));
			list2.Add(ConversationData.CreateData(LO.String("text_1_8_58"), "boy_kakao", false));
			list2.Add(ConversationData.CreateData(LO.String("text_1_8_59"), "hero_kakao", false));
			list2.Add(ConversationData.CreateData(LO.String("text_1_8_60"), "boy_kakao", false));
			list2.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_kakao", false));
			list2.Add(ConversationData.CreateData(LO.String("text_1_8_61"), "boy_kakao", false));
			this.mPlayController.ShowCharacterUserMessagePopup(list2, this, "Event_Ani_3", 2f);
		}
		else if (_tag == "Event_Ani_3")
		{
			List<string> list3 = new List<string>();
			list3.Add(LO.String("text_1_8_62"));
			list3.Add(LO.String("text_1_8_64"));
			list3.Add(LO.String("text_1_8_66"));
			// Three options; the popup reports back with Event_Ani_4 and the chosen index.
			this.mPlayController.ShowActionPopup(list3, this, "Event_Ani_4");
		}
		else if (_tag == "Event_Ani_4")
		{
			// RESULT holds the index as a string: "0" and "1" (text_1_8_62 and text_1_8_64) lead
			// to CharacterDie, "2" (text_1_8_66) leads to Event_Ani_5, and any other value does
			// nothing.
			string tResult = _info["RESULT"];
			if (tResult == "0")
			{
				this.mPlayController.ShowCharacterMessagePopup(LO.String("text_1_8_63"), "boy_kakao", this, "CharacterDie", 2f);
			}
			else if (tResult == "1")
			{
				this.mPlayController.ShowCharacterMessagePopup(LO.String("text_1_8_65"), "boy_kakao", this, "CharacterDie", 2f);
			}
			else if (tResult == "2")
			{
				this.mPlayController.ShowCharacterMessagePopup(LO.String("text_1_8_67"), "boy_kakao", this, "Event_Ani_5", 2f);
			}
		}
		else if (_tag == "Event_Ani_5")
		{
			this.mPlayController.ShowMessagePopup(LO.String("text_1_8_68"), this, string.Empty);
			// Grants the barcode item and sets its flag, which keeps the walk-in branch in
			// CustomStart from running again.
			this.mInfoController.AddItemCount("item_1_8_4page_barcode", "1");
			this.mInfoController.SetStringData("GetItemp_4Page_Barcode", "Y");
			// Uses the girl stored on the play controller, which must carry csCharacterFollow.
			// mFirst and mIsPlay are both set, and FollowGirl is saved as "Y".
			csCharacterFollow tFollow = this.mPlayController.mGirlObject.GetComponent<csCharacterFollow>();
			tFollow.mFirst = true;
			tFollow.mIsPlay = true;
			this.mInfoController.SetStringData("FollowGirl", "Y");
			AudioController.Play("sound_0_31_foley_four_retro_bonus_pickup_sfx");
		}
		else if (_tag == "CharacterDie")
		{
			this.mCharController.CharacterDie("Default", 0.5f, false);
		}
	}

	private void ShowText()
	{
		string tShowTextCount = this.mInfoController.GetStringData("ShowTextCount");
		// int.Parse throws on non-numeric text. With a count of "2", the loop calls entries 0, 1
		// and 2.
		int tCount = int.Parse(tShowTextCount);
		for (int i = 0; i <= tCount; i++)
		{
			this.mTextList[i].Listener("ShowText", null);
		}
	}

	/// <summary>
	/// Target of the named Invoke in Event_Ani_2_1; it re-enters the chain at Event_Ani_2.
	/// </summary>
	private void ListenerReturn()
	{
		this.Listener("Event_Ani_2", null);
	}
}
