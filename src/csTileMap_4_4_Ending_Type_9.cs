/*
 * Plays a scripted ending in which the girl recovers and collapses three times, then returns to
 * the main scene. CustomStart_ locks the keypad and walks the player into place. From there, each
 * Listener tag starts a popup, move or cover whose callback names the next tag. Each collapse step
 * shows the controller's mSuddendeath sprite and queues NextTalk, which uses the shared counter
 * mIndex to pick where the story resumes. After the closing narration the screen fades to black
 * and SceneMain is loaded.
 */
using UnityEngine;

using System.Collections.Generic;

public class csTileMap_4_4_Ending_Type_9 : csEventTileMapBase
{
	public csMonsterNavAni mGirlNav;

	private csPlayEndingController mEndingController;
	
	private csCharacterNav mCharNav;
	/// <summary>
	/// Counts the collapses handled by NextTalk: values 0, 1 and 2 lead to EndingAni_3, EndingAni_6
	/// and EndingAni_9. It is never reset, so each instance plays the sequence once.
	/// </summary>
	private int mIndex =0;
	
	/// <summary>
	/// Must run first, because it sets mEndingController and mCharNav, which the Listener steps
	/// use.
	/// </summary>
	public void CustomStart_()
	{
		mPlayController.DisableBlackCoverUnderUI(this, string.Empty);
		
		LO.InitData(LO.DATA_TYPE.FLOOR_5);
		mPlayController.SettingEnableKeyPad(false);
		
		mEndingController = GameObject.Find("EndingGameController").GetComponent<csPlayEndingController>();
		
		mCharNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
		// The callback tag is spelled EndigAni_1 and must match the Listener branch exactly.
		mCharNav.MoveAndShowDirection(new Vector2(5, 9), "UP", this, "EndigAni_1");
	}
	
	public override void Listener(string _tag = "",Dictionary<string, string> _info = null)
	{
		if(_tag == "EndigAni_1")
		{
			mPlayController.ShowCharacterMessagePopup(LO.String("text_5_6_19"), "hero_smile", this, "EndigAni_1_1");
		}
		else if(_tag == "EndigAni_1_1")
		{
			// Recovery pose and power-up sound come before the girl's lines.
			mGirlNav.SetCharAnimState("Recovery");
			AudioController.Play("sound_0_37_power_up");
			
			
			List<ConversationData> talkList = new List<ConversationData>();
			
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_20"), "girl_dizziness", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_21"), "hero_smile", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_22"), "girl_dizziness", false));

			mPlayController.ShowCharacterUserMessagePopup(talkList, this, "EndingAni_2");
		}
		else if(_tag == "EndingAni_2")
		{
			AudioController.Play("sound_5_221_dying");
			// The first collapse shows mSuddendeath with whatever sprite it already has; the later
			// collapses set ending_suddendeath_2 and ending_suddendeath_3 first. The story
			// continues through NextTalk after 3.5 seconds rather than through a popup callback.
			mEndingController.mSuddendeath.gameObject.SetActive(true);
			mGirlNav.SetCharAnimState("Fall_Left");
			Invoke("NextTalk",3.5f);
		}
		else if(_tag == "EndingAni_3")
		{
			// Hides the collapse sprite before the next line.
			mEndingController.mSuddendeath.gameObject.SetActive(false);
			mPlayController.ShowCharacterMessagePopup(LO.String("text_5_6_23"), "hero_shy", this, "EndingAni_4");
		}
		else if(_tag == "EndingAni_4")
		{
			AudioController.Play("sound_0_37_power_up");
			mGirlNav.SetCharAnimState("Recovery");
			
			List<ConversationData> talkList = new List<ConversationData>();
			
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_24"), "girl_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_25"), "hero_smile", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_26"), "girl_smile", false));
			talkList.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_smile", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_27"), "girl_dizziness", false));
			talkList.Add(ConversationData.CreateData(LO.SysString("sys_event_question"), "hero_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_28"), "girl_cry", false));
			talkList.Add(ConversationData.CreateData(LO.SysString("sys_event_question_2"), "hero_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_29"), "girl_cry", false));
			
			mPlayController.ShowCharacterUserMessagePopup(talkList, this, "EndingAni_5");
		}
		else if(_tag == "EndingAni_5")
		{
			AudioController.Play("sound_5_221_dying");
			mEndingController.mSuddendeath.spriteName = "ending_suddendeath_2";
			mEndingController.mSuddendeath.gameObject.SetActive(true);
			mGirlNav.SetCharAnimState("Fall_Left");
			Invoke("NextTalk",3.5f);
		}
		else if(_tag == "EndingAni_6")
		{
			mEndingController.mSuddendeath.gameObject.SetActive(false);
			mPlayController.ShowCharacterMessagePopup(LO.String("text_5_6_30"), "hero_shy", this, "EndingAni_7");
		}
		else if(_tag == "EndingAni_7")
		{
			AudioController.Play("sound_0_37_power_up");
			mGirlNav.SetCharAnimState("Recovery");
			
			List<ConversationData> talkList = new List<ConversationData>();
				
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_31"), "girl_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_32"), "hero_shy", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_33"), "girl_cry", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_34"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_35"), "girl_angry", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_36"), "hero_smile", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_37"), "girl_smile", false));
			talkList.Add(ConversationData.CreateData(LO.SysString("sys_event_ellipsis"), "hero_smile", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_38"), "girl_dizziness", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_39"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_40"), "girl_dizziness", false));
			
			mPlayController.ShowCharacterUserMessagePopup(talkList, this, "EndingAni_8");
		}
		else if(_tag == "EndingAni_8")
		{
			AudioController.Play("sound_5_221_dying");
			mEndingController.mSuddendeath.spriteName = "ending_suddendeath_3";
			mEndingController.mSuddendeath.gameObject.SetActive(true);
			mGirlNav.SetCharAnimState("Fall_Left");
			Invoke("NextTalk",3.5f);
		}
		else if(_tag == "EndingAni_9")
		{
			mEndingController.mSuddendeath.gameObject.SetActive(false);
			
			List<ConversationData> talkList = new List<ConversationData>();
				
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_41"), "hero_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_42"), "hero_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_43"), "hero_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_44"), "hero_shy", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_45"), "hero_basic", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_46"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_47"), "hero_dismay", false));
			talkList.Add(ConversationData.CreateData(LO.String("text_5_6_48"), "hero_angry", false));
			
			mPlayController.ShowCharacterUserMessagePopup(talkList, this, "EndingAni_10");
		}
		else if(_tag == "EndingAni_10")
		{
			// The message speed offset is raised to 0.06 for the two closing narration lines,
			// shown without portraits. FO sets it back to 0.03.
			mPlayController.mMessagePopupController.mMessageSpeedOffset = 0.06f;
			
			List<string> talkList = new List<string>();
				
			talkList.Add(LO.String("text_5_6_49"));
			talkList.Add(LO.String("text_5_6_50"));
			
			mPlayController.ShowUserMessagePopup(talkList, this,"FO");
		}
		else if(_tag == "FO")
		{
			mPlayController.mMessagePopupController.mMessageSpeedOffset = 0.03f;
			
			mPlayController.EnableBlackCoverUnderUI(this, "Black");
		}
		else if(_tag == "Black")
		{
			// Waits 1.5 seconds under the black cover before switching scenes.
			Invoke("LoadTile", 1.5f);
			
		}
	}
	
	/// <summary>
	/// Requests SceneMain, then lifts the black cover with no listener, so no further Listener step
	/// is triggered.
	/// </summary>
	private void LoadTile()
	{
		Application.LoadLevel("SceneMain");
		mPlayController.DisableBlackCoverUnderUI(null, string.Empty);
	}
	
	/// <summary>
	/// Resumes the story after a collapse: mIndex selects the follow-up tag and is then
	/// incremented, so the three queued calls reach EndingAni_3, EndingAni_6 and EndingAni_9 in
	/// turn. A value above 2 only increments.
	/// </summary>
	private void NextTalk()
	{
		if(mIndex == 0)
			Listener("EndingAni_3");
		else if(mIndex == 1)
			Listener("EndingAni_6");
		else if(mIndex == 2)
			Listener("EndingAni_9");
			
		// The Listener call returns once the next popup has started, so the counter is already
		// updated before the next collapse queues NextTalk again.
		mIndex++;
	}
}
