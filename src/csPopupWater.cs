/*
 * Buys water with gems. Any tag starting with TRYBUY, when at least 20 gems are held, asks the
 * water manager to add water; only if that reports success does the code refresh and deduct 20
 * gems.
 */
using UnityEngine;
using System.Collections.Generic;

public class csPopupWater : csEventReceiver
{
	public UILabel mPrevLabel;
	public UILabel mNextLabel;

	public csCashShopSecondLayerController mMessageControllerLayer;
	public csCashStorePopupController mPopupController;

	// Use this for initialization
	void Start ()
	{

	}

	void OnEnable()
	{
		RefreshState ();
	}

	// UI Event 처리.
	public void ButtonActionBuy()
	{
		int _waterCount = csWaterInfoManager.GetInstance().GetCurrentWaterCount();
	}

	
	public void RefreshState()
	{

	}

	// csEventReceiver 에 있는 함수 재정의.
	public override void Listener (string _tag , Dictionary<string, string> _info)
	{
		base.Listener (_tag, _info);
		if(_tag.StartsWith("TRYBUY"))
		{
			string _currentZem = csCashItemInfoManager.GetInstance ().GetItemCount ("CURRENT_PLAYER_ZEM");
			// Exactly 20 gems is enough.
			if(int.Parse(_currentZem ) >= 20)
			{
				// On a false result the method returns before the deduction, so the player keeps
				// the gems.
				bool _ynSuccess= csWaterInfoManager.GetInstance().AddWaterCount(string.Empty);
				if(!_ynSuccess)
				{
					return;
				}
				RefreshState ();
				//여기서는 젬을 차감해주고.
				csCashItemInfoManager.GetInstance ().SubItemCount ("CURRENT_PLAYER_ZEM", "20");



				
				
			}
		}
	}
}
