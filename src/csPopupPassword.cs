/*
 * Runs a numeric password popup in three modes chosen by _type. Modes 0 and 1 fill an underscore
 * placeholder digit by digit, and mode 1 submits itself once full. Mode 2 toggles lock-cover
 * buttons whose sprite names carry an on/off state. ShowPassWordPopup must run first to set mode,
 * length and listener; digit buttons go through AddKey, and Done or Close hide the popup and
 * reshow the keypad, with Done also sending the entered string to the listener.
 */
using UnityEngine;
using System.Collections.Generic;

public class csPopupPassword : MonoBehaviour
{
	public List<GameObject> mTypePassword = new List<GameObject>();
	
	public GameObject mType_1_Label = null;
	public GameObject mType_2_Label = null;
	
	public UILabel	mCurrentLabel = null;
	
	public List<UIButton> mLockCover = new List<UIButton>();

	public int mMaxLength = 0;
	
	public csEventReceiver mListenerObject = null;
        
	public string mStrPassWord = string.Empty;
	public string mTag = string.Empty;

	/// <summary>
	/// Position of the last typed digit in the placeholder; -1 means none. Only Close and Done
	/// reset it.
	/// </summary>
	private int mStrIndex = -1;
	/// <summary>
	/// 0 and 1 are placeholder modes, 2 is lock-cover mode.
	/// </summary>
	private int mType = 0;

    void Start()
    {
        
    }

    void Update()
    {
    }
    
    public void ButtonAction1()
    {
        AddKey("1");
    }
    public void ButtonAction2()
    {
        AddKey("2");
    }
     public void ButtonAction3()
    {
        AddKey("3");
    }
     public void ButtonAction4()
    {
        AddKey("4");
    }
     public void ButtonAction5()
    {
        AddKey("5");
    }
     public void ButtonAction6()
    { 
        AddKey("6");
    }
     public void ButtonAction7()
    {
        AddKey("7");
    }
     public void ButtonAction8()
    {
        AddKey("8");
    }
     public void ButtonAction9()
    {
        AddKey("9");
    }
     public void ButtonAction0()
    {
        AddKey("0");
    }

    public void ButtonActionClose()
    {
    	GameObject playObject = GameObject.Find("PlayGameController");
    	csPlayGameController playController = playObject.GetComponent<csPlayGameController>();
    	playController.ShowKeyPad();
        
		mType_1_Label.SetActive(false);
		mType_2_Label.SetActive(false);
		
		gameObject.SetActive(false);
    		
    	AudioController.Play("sound_0_09_ui_click");
    	
    	mStrIndex = -1;
    }
	
	public void ButtonActionDone()
    {
    	GameObject playObject = GameObject.Find("PlayGameController");
    	csPlayGameController playController = playObject.GetComponent<csPlayGameController>();
    	playController.ShowKeyPad();
        
		mType_1_Label.SetActive(false);
		mType_2_Label.SetActive(false);
		
		gameObject.SetActive(false);
    		
    	Dictionary<string, string> info = new Dictionary<string, string>();
		info.Add("RESULT",mStrPassWord);
		
    	// The listener gets mTag and a dictionary whose "RESULT" entry is the entered digits.
    	mListenerObject.Listener(mTag, info);
    	
    	AudioController.Play("sound_0_09_ui_click");
    	// ShowPassWordPopup does not reset this, so each exit does.
    	mStrIndex = -1;
    }
    public void ButtonActionDelete()
    {
    	if(mStrPassWord.Length <= 0)
    		return ;
    		
    	// With mMaxLength 4 and "73" (index 1): the password becomes "7", the index 0, and the
    	// loop pads i = 1..3 into "7___".
    	mStrPassWord = mStrPassWord.Substring(0, mStrPassWord.Length - 1);
    	
		mCurrentLabel.text = mStrPassWord;
		
		mStrIndex-- ;
		
		for(int i = mStrIndex + 1; i < mMaxLength; ++i)
		{
			mCurrentLabel.text += "_";
		}
    		
    	AudioController.Play("sound_0_09_ui_click");
    }
    
    
    private void AddKey(string _key)
    {
    	// Advanced first and undone below when the password is already full.
    	mStrIndex ++;
    	
    	if(mType != 2)
    	{
    		AudioController.Play("sound_0_09_ui_click");
    		
       		if(mStrPassWord.Length >= mMaxLength)
       		{
       			mStrIndex--;
    	 		return ;
       		}
       	
       		mStrPassWord += _key;
       	
			string currentPw = mCurrentLabel.text;

			// With mMaxLength 4 and "____", the first digit 7 takes index 0 and gives "7___".
			currentPw = currentPw.Remove(mStrIndex,1);
			currentPw = currentPw.Insert(mStrIndex,_key);

			mCurrentLabel.text = currentPw;
       	
       		// Mode 1 submits as soon as the last digit is typed.
       		if(mType == 1 && mStrPassWord.Length >= mMaxLength)
       		{
       			ButtonActionDone();
       		}
    	}

		
		// Acts only in mode 2.
		CheckAddKey(_key);
    }
    
    private void CheckAddKey(string _buttonType)
    {
    	if(mType == 2)
    	{
    		AudioController.Play("sound_0_09_ui_click");
    		
    		string discriminationStr = string.Empty;

    		// The button's digit doubles as its index into mLockCover.
    		int index = int.Parse(_buttonType);

    		string spriteName = mLockCover[index].normalSprite;
    		
    		// Character 14 of the sprite name holds the cover state, "1" or "2"; each press flips
    		// it.
    		string state = spriteName.Substring(14,1);
    		
    		if(state == "1")
    		{
    			discriminationStr = "2";
    			mStrPassWord += _buttonType;
    		}
    		else
    		{
    			discriminationStr = "1";	
    			
    			// Clearing a cover removes the first occurrence of its digit, which was added when
    			// that cover was set.
    			mStrPassWord = mStrPassWord.Remove(mStrPassWord.IndexOf(_buttonType),1);
    		}
    		
    		// The state is the sprite name's last character, which gets replaced.
    		spriteName = spriteName.Remove(spriteName.Length - 1);
    		
    		mLockCover[index].normalSprite = spriteName + discriminationStr;
	    	
    	}
    }
    
    /// <summary>
    /// Returns every cover in state "2" to "1", so mode 2 starts with no cover set, matching the
    /// cleared password.
    /// </summary>
    private void SettingType_2()
    {
    	for(int i = 0; i < mLockCover.Count; ++i)
    	{
    		string tex = mLockCover[i].normalSprite;
    		string checkText = tex.Substring(14,1);
    		
    		if(checkText == "2")
    		{
	    		checkText = tex.Substring(0,14);
	    		
	    		tex = checkText + "1";
	    		
	    		mLockCover[i].normalSprite = tex;
    		}
    		
    	}
    }
    
    
    /// <summary>
    /// Entry point; _maxLength sets the placeholder width and the limit for modes 0 and 1, while
    /// mode 2 has no length limit.
    /// </summary>
    public void ShowPassWordPopup(int _maxLength,
    							  csEventReceiver _listener = null,
    							  string _tag = "", int _type = 0)
    {
    	AudioController.Play("sound_0_13_select_click");
    	
    	mTag = _tag;
    	mMaxLength = _maxLength;
    	mStrPassWord = string.Empty;

		// Modes 0 and 1 start with a label of _maxLength underscores.
		if(_type == 0)
		{
			mType_1_Label.SetActive(true);
			mCurrentLabel = mType_1_Label.GetComponent<UILabel>();

			string tex = string.Empty;

			for(int i = 0; i < mMaxLength; ++i)
			{
				tex += "_";
			}
			
			mCurrentLabel.text = tex;
		}
		else if(_type == 1)
		{
			mType_2_Label.SetActive(true);
			mCurrentLabel = mType_2_Label.GetComponent<UILabel>();
			
			string tex = string.Empty;
			
			for(int i = 0; i < mMaxLength; ++i)
			{
				tex += "_";
			}

			mCurrentLabel.text = tex;
		}
		
		mListenerObject = _listener;
		mType = _type;

        gameObject.SetActive(true);
        
		// Shows only the panel at index _type, so mTypePassword needs an entry for each mode used.
		for(int i = 0; i < mTypePassword.Count; ++i)
		{
			if(i == _type)
			{
				mTypePassword[_type].SetActive(true);
			}
			else
			{
				mTypePassword[i].SetActive(false);
			}
		}
		
		
		if(_type == 2)
		{
			SettingType_2();
		}
		
    }
    
    
    public void StartAnimationDone()
    {
    }
}
