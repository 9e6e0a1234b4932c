/*
 * Revives the fallen girl when the chicken item is used on this tile, then starts a conversation
 * and makes her follow the player. ITEMUSE consumes one chicken, triggers the "Recovery" animation
 * and schedules Listener_ for 0.8 seconds later. Listener_ enters the "Animation" branch, whose
 * conversation popup calls back "FollowGirl". That last step turns on the girl's follow component
 * and records "FollowGirl".
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csEvent_2_3_FallGirl : csEventObjectBase
{
	public csEvent_2_3_FallGirl()
	{

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ITEMUSE")
		{
			string mItemString = _info["ITEM"];
            if (mItemString == "item_2_4_chicken")
            {
                // Item counts are passed as strings. Any other item falls through with no effect.
                mInfoController.SubItemCount(mItemString, "1");

                // mGirlObject is set when another event spawns the girl, such as the "ShowGirl"
                // step of csEvent_2_3_GrilLock, and it must exist by this point.
                mPlayController.mGirlObject.GetComponentInChildren<Animator>().SetTrigger("Recovery");
				AudioController.Play("sound_0_37_power_up");
                // Invoke calls a parameterless method by name, so it needs the Listener_ wrapper.
                // The delay lets the recovery animation start before the conversation appears.
                Invoke("Listener_", 0.8f);
                mInfoController.SetStringData("UsedItem_Map_2_3_Chicken", "Y");
            }
		}
        else if (_tag == "Animation")
        {
            List<ConversationData> mConvers = new List<ConversationData>();
            mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_45"), "girl_smile", false));
            mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_46"), "hero_basic", false));
            mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_47"), "pang_basic", false));
            mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_48"), "girl_smile", false));
            mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_49"), "hero_basic", false));
            mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_50"), "girl_smile", false));
            mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_51"), "pang_basic", false));
            mConvers.Add(ConversationData.CreateData(LO.String("text_2_3_52"), "girl_basic", false));

            mPlayController.ShowCharacterUserMessagePopup(mConvers, this, "FollowGirl");
        }
        else if (_tag == "FollowGirl")
        {
            mPlayController.mGirlObject.GetComponentInChildren<csCharacterFollow>().mIsPlay = true;
            mInfoController.SetStringData("FollowGirl", "Y");

            AudioController.Play("sound_0_31_creatorsix_retro_bonus_pickup_sfx");
        }
	}

    private void Listener_()
    {
        Listener("Animation");
    }
}
