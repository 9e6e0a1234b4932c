/*
 * Controls the bread-throwing character according to flags in the info store. Before "ThrowBread"
 * is set, acting plays the throw animation with hiding disabled on the csEvent_2_4_BreadThrow
 * child. After that, while "EscapeZzang" is unset, a one-time conversation runs, guarded by
 * "BreadManTalk", and ends in the "SetHide" branch. Once "EscapeZzang" is set, the throw animation
 * plays again with hiding enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csEvent_2_4_BreadMan : csEventObjectBase
{
    public Vector2 mBreadStartPos = Vector2.zero;
    public Vector2 mBreadTargetPos = Vector2.zero;
    public GameObject mBreadMan;

	public csEvent_2_4_BreadMan()
	{

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
            string mThrowBread = mInfoController.GetStringData("ThrowBread");
            if (mThrowBread == string.Empty)
            {
                mBreadMan.GetComponent<csMonsterNavAni>().SetCharAnimState("Throw");
                // With mSetHide false, csEvent_2_4_BreadThrow.SetHide skips its "Hide" trigger, so
                // the thrower stays visible after this throw.
                mBreadMan.GetComponentInChildren<csEvent_2_4_BreadThrow>().mSetHide = false;
                AudioController.Play("sound_2_121_cartoon_siren_whistle");
            }
            else
            {
                string mEscapeZzang = mInfoController.GetStringData("EscapeZzang");
                string mTalk = mInfoController.GetStringData("BreadManTalk");
                if (mEscapeZzang == string.Empty)
                {
                    // After the talk is done and before "EscapeZzang" is set, ACTION does nothing.
                    if (mTalk == string.Empty)
                    {
                        List<ConversationData> mConvers = new List<ConversationData>();
                        mConvers.Add(ConversationData.CreateData(LO.String("text_2_4_11"), "pang_mad", false));
                        mConvers.Add(ConversationData.CreateData(LO.String("text_2_4_12"), "hero_dismay", false));
                        mConvers.Add(ConversationData.CreateData(LO.String("text_2_4_13"), "pang_basic", false));
                        mConvers.Add(ConversationData.CreateData(LO.String("text_2_4_14"), "hero_basic", false));
                        mConvers.Add(ConversationData.CreateData(LO.String("text_2_4_15"), "pang_basic", false));
                        mConvers.Add(ConversationData.CreateData(LO.String("text_2_4_16"), "hero_basic", false));
                        mConvers.Add(ConversationData.CreateData(LO.String("text_2_4_17"), "pang_basic", false));
                        mConvers.Add(ConversationData.CreateData(LO.String("text_2_4_18"), "pang_basic", false));
                        mConvers.Add(ConversationData.CreateData(LO.String("text_2_4_19"), "hero_angry", false));
                        mConvers.Add(ConversationData.CreateData(LO.String("text_2_4_20"), "pang_basic", false));
                        mConvers.Add(ConversationData.CreateData(LO.String("text_2_4_21"), "hero_basic", false));
                        mConvers.Add(ConversationData.CreateData(LO.String("text_2_4_22"), "pang_basic", false));
                        mPlayController.ShowCharacterUserMessagePopup(mConvers, this, "SetHide");
                    }
                }
                else
                {
                    if (mBreadMan != null)
                    {
                        // With mSetHide true, a later call to csEvent_2_4_BreadThrow.SetHide fires
                        // the "Hide" trigger.
                        mBreadMan.GetComponentInChildren<csEvent_2_4_BreadThrow>().mSetHide = true;
                        mBreadMan.GetComponent<csMonsterNavAni>().SetCharAnimState("Throw");
                        AudioController.Play("sound_2_121_cartoon_siren_whistle");
                    }
                }
            }
		}
        else if(_tag == "SetHide")
        {
            // Recording the talk keeps the conversation from replaying on later actions.
            mInfoController.SetStringData("BreadManTalk", "Y");
            mBreadMan.GetComponent<csMonsterNavAni>().SetCharAnimState("Hide");
        }
	}
}
