/*
 * Sells speed upgrades for gems and shows speed levels as six gauge objects. Start fills the gauge
 * list in level order 15 to 20 and draws it. A "TRYBUY" tag checks the gems against the price for
 * the current speed and against the cap of 20. AddSpeed then deducts the gems, adds one to the
 * speed, stores it, redraws the gauge and has the player's character reread its speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class csSpeedBaseController : csEventReceiver
{
	public csCashStorePopupController mPopupController;
	public csCashShopSecondLayerController mMessageControllerLayer;

	// References
	public GameObject mSpeedLevelGuage15;
	public GameObject mSpeedLevelGuage16;
	public GameObject mSpeedLevelGuage17;
	public GameObject mSpeedLevelGuage18;
	public GameObject mSpeedLevelGuage19;
	public GameObject mSpeedLevelGuage20;
	
	

	/// <summary>
	/// Index i stands for speed 15 + i, so the Add order in Start must stay 15 to 20.
	/// </summary>
	public List<GameObject> mGuageContainer = new List<GameObject> ();
	// Use this for initialization
	void Start ()
	{
		mGuageContainer.Add (mSpeedLevelGuage15);
		mGuageContainer.Add (mSpeedLevelGuage16);
		mGuageContainer.Add (mSpeedLevelGuage17);
		mGuageContainer.Add (mSpeedLevelGuage18);
		mGuageContainer.Add (mSpeedLevelGuage19);
		mGuageContainer.Add (mSpeedLevelGuage20);
		
		ShowRefreshGuage();
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	// UI Event 처리.
	public void ButtonActionListener()
	{
		AudioController.Play ("sound_0_09_ui_click");
			
		string _currentSpeed = csCashItemInfoManager.GetInstance ().GetCurrentPlayerSpeed ();
		int _speed = int.Parse (_currentSpeed);
	}

	// UI Event 처리.
	public void MessageCANCELListener(string _type)
	{
		AudioController.Play ("sound_0_09_ui_click");
	}

	public void MessageOKListener(string _type)
	{
	}
	
	// csEventReceiver 에 있는 함수 재정의.
	public override void Listener (string _tag , Dictionary<string, string> _info)
	{
		base.Listener (_tag, _info);
		
		// If the player cannot pay, or is at the top speed of 20 that the gauge shows, nothing
		// happens; there is no message.
		if(_tag == "TRYBUY")
		{
			AudioController.Play ("sound_0_09_ui_click");
			string _currentZem = csCashItemInfoManager.GetInstance ().GetItemCount ("CURRENT_PLAYER_ZEM");

			// At speed 17 the cost is 60 gems, and exactly 60 is enough; at speed 20 the check
			// fails whatever the gem count.
			int _cost = int.Parse(GetCurrentCostClock());
			if(int.Parse(_currentZem ) >= _cost && int.Parse(csCashItemInfoManager.GetInstance ().GetCurrentPlayerSpeed ()) < 20)
			{
				 AddSpeed();
			}
		}
	}
	
	// UI Event 처리.
	public void MessageCANCELListener()
	{
		
	}

	
	public void AddSpeed()
	{
		// The cost is read before the speed rises, so the player pays the price of the level
		// bought from: at 19 that is 100, and the speed becomes 20.
		Debug.Log ("AddSpeed()");
		//여기서는 젬을 차감해주고.
		csCashItemInfoManager.GetInstance ().SubItemCount ("CURRENT_PLAYER_ZEM", GetCurrentCostClock());
		
		// 여기서는 스피드를 증가해준다.
		string _currentSpeed = csCashItemInfoManager.GetInstance().GetCurrentPlayerSpeed();
		int _speed = int.Parse(_currentSpeed);
		_speed ++;
		
		csCashItemInfoManager.GetInstance().SetCurrentPlayerSpeed(_speed.ToString());
		
		ShowRefreshGuage();
	}
	
	
	public void ShowRefreshGuage()
	{
		string _currentSpeed = csCashItemInfoManager.GetInstance().GetCurrentPlayerSpeed();
		
		for(int index = 0; index < mGuageContainer.Count; index++)
		{
			GameObject _target = mGuageContainer [index];
			_target.SetActive(false);
		}
		
		// Speed 17 gives 3, which lights gauges 15, 16 and 17; a speed of 14 or less lights none.
		int _toIndex = int.Parse (_currentSpeed) - 14;
		for(int index = 0; index < _toIndex; index++)
		{
			GameObject _target = mGuageContainer [index];
			_target.SetActive(true);
		}
		
		RefreshCharacter ();
	}
	
	public void RefreshCharacter()
	{
		// PlayController 에서 참조를 가져옴.
		GameObject _playGameController = GameObject.Find ("PlayGameController");
		// If no PlayGameController is found, the character is not told to refresh.
		if (_playGameController != null) 
		{
			csPlayGameController _playController = _playGameController.GetComponent<csPlayGameController> ();
			csCharacterController _charController = _playController.mPlayerObject.GetComponent<csCharacterController> ();
			_charController.PlayerSpeedRefresh();
		}
	}
	
	
	public string GetCurrentCostClock()
	{
		string _speed = csCashItemInfoManager.GetInstance ().GetCurrentPlayerSpeed ();
		
		// Speeds 15 to 19 cost 20, 40, 60, 80 and 100; any other value, 20 included, falls back to
		// 20.
		if(_speed == "15") return "20";
		if(_speed == "16") return "40";
		if(_speed == "17") return "60";
		if(_speed == "18") return "80";
		if(_speed == "19") return "100";
		
		return "20";
	}
	
}
