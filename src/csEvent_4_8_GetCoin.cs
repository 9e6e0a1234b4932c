/*
 * Grants 100 gold once. The Map_4_8_GetCoin flag is kept in csPlayerSecure rather than
 * mInfoController, and once it is "Y" further ACTIONs do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_4_8_GetCoin : csEventObjectBase 
{
	public override void Listener(string _tag, Dictionary<string, string> _info)
	{
		if(_tag == "ACTION")
		{
			string strCheck = csPlayerSecure.GetInstance().GetString("Map_4_8_GetCoin");
			if(strCheck == string.Empty)
			{
				AudioController.Play("sound_0_29_coin_object");
				mPlayController.ShowMessagePopup(LO.String("text_4_8_8"), this);
				csCashItemInfoManager.GetInstance ().AddItemCount ("CURRENT_PLAYER_GOLD", "100");
				csPlayerSecure.GetInstance().SetString("Map_4_8_GetCoin", "Y");
			}
		}
	}
}
