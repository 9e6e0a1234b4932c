/*
 * Sells hearts for gold. Each TRYBUY1 to TRYBUY4 tag reads the gold count, and when it covers a
 * fixed price the code deducts the gold and adds hearts. When the gold falls short, the
 * confirmation layer opens with this object as listener, and that layer's OK comes back here as
 * "OK", which opens the store popup. Start looks up PlayGameController by name and caches two of
 * its components if it is found.
 */
using UnityEngine;
using System.Collections.Generic;

public class csHeartBaseController : csEventReceiver
{
	public GameObject mPlayObject;
	public csPlayGameController mPlayController;
	public csGameInfoController  mInfoController;

	public csCashShopSecondLayerController mMessageControllerLayer;
	public csCashStorePopupController mPopupController;

	// Use this for initialization
	void Start ()
	{
		mPlayObject = GameObject.Find ("PlayGameController");
		if (mPlayObject != null) 
		{
			mPlayController = mPlayObject.GetComponent<csPlayGameController>();
			mInfoController = mPlayObject.GetComponent<csGameInfoController>();		
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	// UI Event 처리.
	public void ButtonActionListener(string _index)
	{
		Debug.Log ("csHeartBaseController Index:" + _index);
		AudioController.Play ("sound_0_09_ui_click");
	}

	// csEventReceiver 에 있는 함수 재정의.
	public override void Listener (string _tag , Dictionary<string, string> _info)
	{
		base.Listener (_tag, _info);

		// Prices and hearts: TRYBUY1 costs 700 for 1, TRYBUY2 2000 for 5, TRYBUY3 3500 for 9, and
		// TRYBUY4 7000 for 20. With 1000 gold, TRYBUY1 succeeds and leaves 300, while TRYBUY2
		// shows the not-enough message. Other tags, TRYBUY0 included, only go to the base class.
		if(_tag == "TRYBUY1")
		{
			string _currentGold = csCashItemInfoManager.GetInstance ().GetItemCount ("CURRENT_PLAYER_GOLD");
			// The stored gold is a string, and int.Parse throws if it is not a whole number.
			int _value = int.Parse(_currentGold);
			if(_value < 700)
			{
				MessageNotEnoughGold();
			}
			else
			{
				AudioController.Play ("sound_0_30_retro_coin_collect");
				//여기서는 젬을 차감해주고.
				csCashItemInfoManager.GetInstance ().SubItemCount ("CURRENT_PLAYER_GOLD", "700");
				// 여기서는 하트를 증가해준다.
				csHeartInfoManager.GetInstance().AddHeartCount("1");
			}

			
		}
		else if (_tag == "TRYBUY2") 
		{
			string _currentGold = csCashItemInfoManager.GetInstance ().GetItemCount ("CURRENT_PLAYER_GOLD");
			int _value = int.Parse(_currentGold);
			if(_value < 2000)
			{
				MessageNotEnoughGold();
			}
			else
			{
				AudioController.Play ("sound_0_30_retro_coin_collect");
				//여기서는 젬을 차감해주고.
				csCashItemInfoManager.GetInstance ().SubItemCount ("CURRENT_PLAYER_GOLD", "2000");
				// 여기서는 하트를 증가해준다.
				csHeartInfoManager.GetInstance().AddHeartCount("5");
			}

		}
		else if (_tag == "TRYBUY3") 
		{
			string _currentGold = csCashItemInfoManager.GetInstance ().GetItemCount ("CURRENT_PLAYER_GOLD");
			int _value = int.Parse(_currentGold);
			if(_value < 3500)
			{
				MessageNotEnoughGold();
			}
			else
			{
				AudioController.Play ("sound_0_30_retro_coin_collect");
				//여기서는 젬을 차감해주고.
				csCashItemInfoManager.GetInstance ().SubItemCount ("CURRENT_PLAYER_GOLD", "3500");
				// 여기서는 하트를 증가해준다.
				csHeartInfoManager.GetInstance().AddHeartCount("9");
			}
		}
		else if (_tag == "TRYBUY4") 
		{
			string _currentGold = csCashItemInfoManager.GetInstance ().GetItemCount ("CURRENT_PLAYER_GOLD");
			int _value = int.Parse(_currentGold);
			if(_value < 7000)
			{
				MessageNotEnoughGold();
			}
			else
			{
				AudioController.Play ("sound_0_30_retro_coin_collect");
				//여기서는 젬을 차감해주고.
				csCashItemInfoManager.GetInstance ().SubItemCount ("CURRENT_PLAYER_GOLD", "7000");
				// 여기서는 하트를 증가해준다.
				csHeartInfoManager.GetInstance().AddHeartCount("20");
			}

		}
		else if(_tag == "OK")
		{
			// Reached when the player presses OK on the layer opened by MessageNotEnoughGold; it
			// passes "1" and this object to the store popup.
			mPopupController.ShowStorePopup("1", this);
		}

	}


	public void MessageNotEnoughGold()
	{
		// The layer stores the "NotEnough" tag, but its OK callback always sends "OK", which the
		// Listener above handles.
		mMessageControllerLayer.ShowMessageSelect (this, "NotEnough", "Store");
	}

	public void MessageOKListener(string _result)
	{


	}
	
	public void MessageCANCELListener()
	{

	}
}
