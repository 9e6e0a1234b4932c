/*
 * Starts in-app purchases from shop buttons. A "ButtonActionListener" event takes the button index
 * from its RESULT entry, and a "TRYBUY0" to "TRYBUY3" tag plays a coin sound first. Both map index
 * 0 to 3 onto the same four item ids, and any other index or tag does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class csChargeBaseController : csEventReceiver
{
	// Use this for initialization
	void Start ()
	{		

		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}



	public override void Listener (string _tag = "", Dictionary<string, string> _info = null)
	{


		if(_tag == "ButtonActionListener")
		{
			// The _info dictionary must hold RESULT; a missing key or a null _info throws before
			// any purchase starts.
			string _buttonIndex = _info["RESULT"];
			Debug.Log ("csChargeBaseController Index:" + _buttonIndex);
			
			// 일반 충전소.
			if(_buttonIndex == "0")
			{
				csSolrofenInAppManager.GetInstance ().PurchaseItem ("item_type_1000");
			}
			else if(_buttonIndex == "1")
			{
				csSolrofenInAppManager.GetInstance ().PurchaseItem ("item_type_2000");
			}
			else if(_buttonIndex == "2")
			{
				csSolrofenInAppManager.GetInstance ().PurchaseItem ("item_type_5000");
			}
			else if(_buttonIndex == "3")
			{
				csSolrofenInAppManager.GetInstance ().PurchaseItem ("item_type_10000");
			}
		}

		else if(_tag == "TRYBUY0")
		{
			AudioController.Play ("sound_0_30_retro_coin_collect");
			csSolrofenInAppManager.GetInstance ().PurchaseItem ("item_type_1000");
		}
		else if(_tag == "TRYBUY1")
		{
			AudioController.Play ("sound_0_30_retro_coin_collect");
			csSolrofenInAppManager.GetInstance ().PurchaseItem ("item_type_2000");
		}
		else if(_tag == "TRYBUY2")
		{
			AudioController.Play ("sound_0_30_retro_coin_collect");
			csSolrofenInAppManager.GetInstance ().PurchaseItem ("item_type_5000");
		}
		else if(_tag == "TRYBUY3")
		{
			AudioController.Play ("sound_0_30_retro_coin_collect");
			csSolrofenInAppManager.GetInstance ().PurchaseItem ("item_type_10000");
		}

	}

}
