using UnityEngine;
using Store;

/// <summary>
/// Buys the coin packs item_type_1000, 2000, 5000 and 10000 through the in-app store. The pack's
/// coins are added to CURRENT_PLAYER_GOLD only when the store says it was paid.
/// </summary>
public class csSolrofenInAppManager
{
	public static csSolrofenInAppManager _instance = null;

	public static csSolrofenInAppManager GetInstance()
	{
		if(_instance == null)
		{
			_instance = new csSolrofenInAppManager();
		}
		return _instance;
	}

	public void PurchaseItem(string _itemKey)
	{
		if(InAppStore.Purchase(_itemKey))
		{
			// The pack's amount is the number in its name, e.g. item_type_5000 gives 5000 coins.
			string _amount = _itemKey.Replace("item_type_", string.Empty);
			csCashItemInfoManager.GetInstance().AddItemCount("CURRENT_PLAYER_GOLD", _amount);
			Debug.Log("PurchaseItem " + _itemKey + ": paid, " + _amount + " coins added");
			return;
		}

		Debug.Log("PurchaseItem " + _itemKey + ": not paid");
		// The player is told through the game's message popup when a game is running.
		GameObject _playObject = GameObject.Find("PlayGameController");
		if(_playObject != null)
		{
			_playObject.GetComponent<csPlayGameController>().ShowMessagePopup(LO.SysString("ui_purchase_not_paid"), null, string.Empty);
		}
	}
}
