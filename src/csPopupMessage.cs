/*
 * Runs a dialogue popup that types queued lines into a label one character at a time. Lines are
 * shown either as plain text or as character lines with a portrait, a name plate and, for hero
 * entries, clothing overlays. The Show methods reset the widgets, fill mMessageContainer (and, for
 * conversations, the parallel key queue mInfoContainer) and call StartAnimationDone, which sets up
 * the front entry and starts the repeating TryToShowString timer. MessageButtonAction either
 * completes the line being typed or dequeues it; after the last line it hides the popup, reshows
 * the keypad and reports mResultTag to the listener. Character data comes from a
 * key-to-CharacterInfoData table built in OnEnable.
 */
using UnityEngine;
using System.Collections.Generic;

public class csPopupMessage : MonoBehaviour 
{
	/// <summary>
	/// Label used when mCharMode is false.
	/// </summary>
	public UILabel mMessageLabel = null;
	/// <summary>
	/// Message labels indexed by mNameIndex (0, 1 or 2); only the selected one is typed into and
	/// shown in character mode.
	/// </summary>
	public List<UILabel> mCharLabel = new List<UILabel>();
	/// <summary>
	/// Name plates indexed like mCharLabel; only the one at mNameIndex is shown in character mode.
	/// </summary>
	public List<UILabel> mCharName = new List<UILabel>();
	/// <summary>
	/// Shows portraits whose CharacterInfoData.mSpriteType is false; mCharSprite2 shows those where
	/// it is true, and every slot-2 line.
	/// </summary>
	public UISprite mCharSprite = null;
	public UISprite mCharSprite2 = null;
	/// <summary>
	/// Two backgrounds: element 1 is shown only while mNameIndex is 2, element 0 otherwise.
	/// </summary>
	public List<GameObject> mBackGround = new List<GameObject>();

	/// <summary>
	/// Line currently being typed, refreshed from the front of mMessageContainer on every tick.
	/// </summary>
	public string mCurrentString = string.Empty;
	/// <summary>
	/// First-in, first-out queue of lines still to show; element 0 is the current one.
	/// </summary>
	public List<string> mMessageContainer = new List<string>();
	/// <summary>
	/// Character keys kept parallel to mMessageContainer, filled only by
	/// ShowCharacterUserMessagePopup; each key must exist in mPlayInfoContainer.
	/// </summary>
	public List<string> mInfoContainer = new List<string>();
	
	/// <summary>
	/// Tag handed back to mListener when the last line is dismissed.
	/// </summary>
	public string mResultTag = string.Empty;
    /// <summary>
    /// True for character lines, false for plain messages; every method branches on it to choose
    /// the label.
    /// </summary>
    public bool mCharMode = false;
    public csEventReceiver mListener = null;
    private csGameInfoController mGameInfoController = null;
    /// <summary>
    /// Sprite type of the character passed to ShowCharacterMessagePopup; StartAnimationDone uses it
    /// to pick the portrait sprite when no key queue exists.
    /// </summary>
    private bool mCharType = false;
    private bool mMsgTypeChar = false;
	/// <summary>
	/// Built once in OnEnable; hero entries get the stored player name in InitPlayInfoContainer.
	/// </summary>
	public Dictionary<string,CharacterInfoData> mPlayInfoContainer = new Dictionary<string, CharacterInfoData>();
	
	/// <summary>
	/// Delay and repeat period, in seconds, of TryToShowString; at 0.01 a 50-character line takes
	/// about half a second, subject to frame rate.
	/// </summary>
	public float mMessageSpeedOffset = 0.01f;
	/// <summary>
	/// When true, each tick writes the whole line at once instead of one character.
	/// </summary>
	public bool mShowMode = false;
	
	/// <summary>
	/// Atlases indexed by CharacterInfoData.mAtlasIndex; ClothesSetting uses elements 0 and 1.
	/// </summary>
	public List<UIAtlas> mAtlas = new List<UIAtlas>();
	/// <summary>
	/// Overlays: 0 clothes, 1 accessory, 2 an extra piece shown only with accessory value 0.
	/// </summary>
	public List<UISprite> mClothesSprite = new List<UISprite>();
	/// <summary>
	/// Sprite names indexed by the stored clothes and accessory numbers.
	/// </summary>
	public List<string> mClotheskey = new List<string>();


	/// <summary>
	/// Which of the 0..2 label and name-plate slots is active.
	/// </summary>
	private int mNameIndex = 0;
	private string mCharName_str = "주인공";

	
    void Start()
    {
        // Found by object name; the scene needs an object called PlayGameController carrying
        // csGameInfoController.
        mGameInfoController = GameObject.Find("PlayGameController").GetComponent<csGameInfoController>();
        // Unity runs OnEnable before Start, so the hero keys this reads already exist.
        InitPlayInfoContainer();
    }

	
	/// <summary>
	/// Fills the table only on the first enable; later enables, from each Show call's
	/// SetActive(true), find it non-empty and return, which also keeps Add from hitting duplicate
	/// keys.
	/// </summary>
	void OnEnable()
	{
		//주인공 1~6,7
		if(mPlayInfoContainer.Count != 0)
			return ;
		
		// Arguments: display name, sprite name, mSpriteType (true routes to mCharSprite2 and name
		// slot 1) and index into mAtlas; the last two default to false and 0.
		mPlayInfoContainer.Add("hero_basic", CreateCharInfoData("주인공","ui_character_hero_basic"));
		mPlayInfoContainer.Add("hero_dismay", CreateCharInfoData("주인공","ui_character_hero_dismay"));
		mPlayInfoContainer.Add("hero_angry", CreateCharInfoData("주인공","ui_character_hero_angry"));
		mPlayInfoContainer.Add("hero_smile", CreateCharInfoData("주인공","ui_character_hero_smile"));
		mPlayInfoContainer.Add("hero_blush", CreateCharInfoData("주인공","ui_character_hero_blush"));
		// Atlas 1, and the key StartAnimationDone checks to dress the hero with the alternate
		// clothes sprite.
		mPlayInfoContainer.Add("hero_shy", CreateCharInfoData("주인공","ui_character_hero_shy", false, 1));
		mPlayInfoContainer.Add("hero_kakao", CreateCharInfoData("주인공","ui_juingong_pic_1", true));


		//여주인공 1~6
		mPlayInfoContainer.Add("girl_dizziness", CreateCharInfoData("김여주","ui_character_girl_dizziness", false, 2));
		mPlayInfoContainer.Add("girl_smile", CreateCharInfoData("김여주","ui_character_girl_smile", false, 2));
		mPlayInfoContainer.Add("girl_basic", CreateCharInfoData("김여주","ui_character_girl_basic", false, 2));
		mPlayInfoContainer.Add("girl_blush", CreateCharInfoData("김여주","ui_character_girl_blush", false, 2));
		mPlayInfoContainer.Add("girl_cry", CreateCharInfoData("김여주","ui_character_girl_cry", false, 2));
		mPlayInfoContainer.Add("girl_angry", CreateCharInfoData("김여주","ui_character_girl_angry", false, 2));
		mPlayInfoContainer.Add("girl_kakao", CreateCharInfoData("김여주","ui_juingong_pic_2", true));

		
		//연하남 1~6		
		mPlayInfoContainer.Add("boy_basic", CreateCharInfoData("연하남","ui_character_boy_basic", false, 3));
		mPlayInfoContainer.Add("boy_lovely", CreateCharInfoData("연하남","ui_character_boy_lovely", false, 3));
		mPlayInfoContainer.Add("boy_cry", CreateCharInfoData("연하남","ui_character_boy_cry", false, 3));
		mPlayInfoContainer.Add("boy_scary1", CreateCharInfoData("연하남","ui_character_boy_scary1", false, 3));
		mPlayInfoContainer.Add("boy_scary2", CreateCharInfoData("연하남","ui_character_boy_scary2", false, 3));
		mPlayInfoContainer.Add("boy_scary3", CreateCharInfoData("연하남","ui_character_boy_scary3", false, 3));
		mPlayInfoContainer.Add("boy_kakao", CreateCharInfoData("연하남","ui_juingong_pic_3", true));
		
		
		//NPC 
		mPlayInfoContainer.Add("pang_basic", CreateCharInfoData("빵셔틀","ui_npc_pic_1", true));
		mPlayInfoContainer.Add("pang_mad", CreateCharInfoData("빵셔틀","ui_npc_pic_10", true));	
		mPlayInfoContainer.Add("shuttle_ghost", CreateCharInfoData("빵셔틀 영혼","ui_npc_pic_2", true));
		mPlayInfoContainer.Add("ari_basic", CreateCharInfoData("아리","ui_npc_pic_5", true));
		mPlayInfoContainer.Add("zzang_basic", CreateCharInfoData("일진짱","ui_npc_pic_8", true));
		mPlayInfoContainer.Add("bear_basic", CreateCharInfoData("반달곰","ui_npc_pic_4", true));
		
		mPlayInfoContainer.Add("fish_love", CreateCharInfoData("개복치","ui_npc_pic_6", true));
		mPlayInfoContainer.Add("fish_sleep", CreateCharInfoData("개복치","ui_npc_pic_20", true));
		
		
		mPlayInfoContainer.Add("hamzzi_basic", CreateCharInfoData("햄찌","ui_npc_pic_3", true));
		mPlayInfoContainer.Add("toy_basic", CreateCharInfoData("관절인형","ui_npc_pic_7", true));
		mPlayInfoContainer.Add("skull_love", CreateCharInfoData("해골","ui_npc_pic_9", true));
		mPlayInfoContainer.Add("mama_basic", CreateCharInfoData("빵셔틀엄마","ui_npc_pic_13", true));
		mPlayInfoContainer.Add("doctor_basic", CreateCharInfoData("의사","ui_npc_pic_16", true));
		mPlayInfoContainer.Add("yeo_basic", CreateCharInfoData("소녀","ui_npc_pic_12", true));
		mPlayInfoContainer.Add("wonbin_basic", CreateCharInfoData("팀장님","ui_npc_pic_11", true));
		mPlayInfoContainer.Add("so_basic", CreateCharInfoData("제작자1","ui_npc_pic_19", true));
		mPlayInfoContainer.Add("hye_basic", CreateCharInfoData("제작자2","ui_npc_pic_18", true));
		mPlayInfoContainer.Add("je_basic", CreateCharInfoData("제작자3","ui_npc_pic_17", true));
		mPlayInfoContainer.Add("net_basic", CreateCharInfoData("넷카마","ui_npc_pic_14", true));
		mPlayInfoContainer.Add("mom_basic", CreateCharInfoData("엄마","ui_npc_pic_15", true));
		
	}
	
	public void InitPlayInfoContainer()
	{
		// An empty stored name keeps the names set in OnEnable.
		string charName = mGameInfoController.GetStringData("Hero_Name");
		
		if(charName != string.Empty)
		{
			// All seven hero entries, including hero_kakao, share the player-chosen name.
			mPlayInfoContainer["hero_basic"].mCharName = charName;
			mPlayInfoContainer["hero_dismay"].mCharName = charName;
			mPlayInfoContainer["hero_shy"].mCharName = charName;
			mPlayInfoContainer["hero_angry"].mCharName = charName;
			mPlayInfoContainer["hero_blush"].mCharName = charName;
			mPlayInfoContainer["hero_smile"].mCharName = charName;
			mPlayInfoContainer["hero_kakao"].mCharName = charName;
		}
	}
	
	
    void Update()
    {
    }

    /// <summary>
    /// Bound to the popup click; expects at least one queued line.
    /// </summary>
    public void MessageButtonAction()
    {

		UILabel     selectLabel = null;
		
		if(!mCharMode)
		{
			selectLabel = mMessageLabel;
		}
		else
		{
			selectLabel = mCharLabel[mNameIndex];
		}
		
		string str = mMessageContainer[0];
		
		// The label reaches the full line's length only when typing has finished, so a click
		// mid-line completes the line instead of advancing.
		if(str.Length != selectLabel.text.Length)
		{
			CancelInvoke("TryToShowString");
			selectLabel.text = str;
			return ;
		}
		else
		{
			selectLabel.text = string.Empty;
			// Dequeue the finished line, and in a conversation its key, keeping both queues
			// aligned.
			mMessageContainer.RemoveAt(0);
			if(mInfoContainer.Count > 0 && mCharMode)
			{
				mInfoContainer.RemoveAt(0);
			}
		}
			
			
        if (mMessageContainer.Count == 0)
        {
            CancelInvoke("TryToShowString");
        	// Hidden before the listener runs, so a listener that reopens the popup is not undone
        	// afterwards.
        	gameObject.SetActive(false);

            GameObject playObject = GameObject.Find("PlayGameController");
       		csPlayGameController playController = playObject.GetComponent<csPlayGameController>();
       		playController.ShowKeyPad();
			if(mListener != null)
			{
		   		// Reports the tag with a null info dictionary.
		   		mListener.Listener(mResultTag, null);		
			}
        }
        else
        {
            StartAnimationDone();
        }
    }

    /// <summary>
    /// Sets up the front queued line by choosing name slot, label, background, portrait and
    /// clothes, then restarts the typing timer; csPopupMessageBackground also calls it.
    /// </summary>
    public void StartAnimationDone()
    {
		UILabel selectLabel = null;
		CharacterInfoData selectCharData = null;
        
		// Examples: front key "boy_cry" has mSpriteType false, giving slot 0, while "pang_basic"
		// has it true, giving slot 1. Slot 2 survives only while fronts have mSpriteType true; a
		// false entry drops it to 0, and a later true one gives 1.
		if(mInfoContainer.Count > 0 && mCharMode)
		{
			selectCharData = mPlayInfoContainer[mInfoContainer[0]];

			if(selectCharData.mSpriteType == false)
			{
				mNameIndex = 0;
			}
			else
			{
				if(mNameIndex != 2)
				mNameIndex = 1;
			}
		}
		
		if(!mCharMode)
		{
			selectLabel = mMessageLabel;
		}
		else
		{
			selectLabel = mCharLabel[mNameIndex];
		}

        // Cancelled first so a second timer never stacks on the running one.
        if (IsInvoking("TryToShowString") == true)
        {
            CancelInvoke("TryToShowString");
        }
        
        selectLabel.text = string.Empty;
        
	 	// InvokeRepeating and CancelInvoke use the method name as a string, so renaming
	 	// TryToShowString silently stops typing.
	 	InvokeRepeating("TryToShowString", mMessageSpeedOffset, mMessageSpeedOffset);


		mMessageLabel.gameObject.SetActive(!mCharMode);

		if(mCharMode)
		{
			for(int i = 0; i < mCharLabel.Count; ++i)
			{
				if(mNameIndex == i)
				{
					mCharLabel[i].gameObject.SetActive(mCharMode);
				}
				else
				{
					mCharLabel[i].gameObject.SetActive(!mCharMode);
				}
			}

			if(mNameIndex != 2)
			{
				mBackGround[0].SetActive(true);
				mBackGround[1].SetActive(false);
			}
			else
			{
				mBackGround[0].SetActive(false);
				mBackGround[1].SetActive(true);
			}
		}
		else
		{
			for(int i = 0; i < mCharLabel.Count; ++i)
			{
				mCharLabel[i].gameObject.SetActive(mCharMode);
			}
		}
		
		// Plain mode hides both portraits; in character mode slot 2 always uses mCharSprite2, and
		// other slots follow mCharType.
		if(mCharMode == false)
		{
			mCharSprite.gameObject.SetActive(mCharMode);
			mCharSprite2.gameObject.SetActive(mCharMode);
		}
		else
		{
			if(mNameIndex != 2)
			{
				if(mCharType == false)
				{
					mCharSprite.gameObject.SetActive(true);
					mCharSprite2.gameObject.SetActive(false);
				}
				else
				{
					mCharSprite.gameObject.SetActive(false);
					mCharSprite2.gameObject.SetActive(true);
				}
			}
			else
			{
				mCharSprite.gameObject.SetActive(false);
				mCharSprite2.gameObject.SetActive(true);
			}
		}

		// With a key queue, this block overrides the visibility set above using the front key's
		// own data.
		if(mInfoContainer.Count > 0 && mCharMode)
		{
			// Keys must be at least three characters long; the "her" prefix marks the hero
			// entries.
			string checkHero = mInfoContainer[0].Substring(0,3);

			if(checkHero == "her")
			{
				// hero_kakao leaves the clothes overlays as they were.
				if(mInfoContainer[0] != "hero_kakao")
				{
					if(mInfoContainer[0] == "hero_shy")
					{
						ClothesSetting(true);
					}
					else
					{
						ClothesSetting();
					}
				}
			}
			else
			{
				for(int i = 0; i < mClothesSprite.Count; ++i)
				{
					mClothesSprite[i].gameObject.SetActive(false);	
				}
			}
			
			// A slot-2 line goes to mCharSprite2 whatever mSpriteType says, using the entry's
			// atlas.
			if(mNameIndex != 2)
			{
				if(selectCharData.mSpriteType == false)
				{
					mCharSprite.gameObject.SetActive(mCharMode);
					mCharSprite2.gameObject.SetActive(!mCharMode);
					mCharSprite.atlas = mAtlas[selectCharData.mAtlasIndex];
					mCharSprite.spriteName = selectCharData.mUserPicName;
					mCharName[0].gameObject.SetActive(true);
					mCharName[1].gameObject.SetActive(false);
					mCharName[2].gameObject.SetActive(false);

				}
				else
				{
					mCharLabel[mNameIndex].gameObject.SetActive(true);
					mCharSprite.gameObject.SetActive(!mCharMode);
					mCharSprite2.gameObject.SetActive(mCharMode);
					mCharSprite2.atlas = mAtlas[selectCharData.mAtlasIndex];
					mCharSprite2.spriteName = selectCharData.mUserPicName;
					mCharName[0].gameObject.SetActive(false);

					if(mNameIndex == 1)
					{
						mCharName[1].gameObject.SetActive(true);
						mCharName[2].gameObject.SetActive(false);
					}
					else if(mNameIndex == 2)
					{
						mCharName[1].gameObject.SetActive(false);
						mCharName[2].gameObject.SetActive(true);
					}
				}
			}
			else
			{
				mCharSprite.gameObject.SetActive(!mCharMode);
				mCharSprite2.gameObject.SetActive(mCharMode);
				mCharSprite2.atlas = mAtlas[selectCharData.mAtlasIndex];
				mCharSprite2.spriteName = selectCharData.mUserPicName;
				mCharName[0].gameObject.SetActive(false);

				if(mNameIndex == 1)
				{
					mCharName[1].gameObject.SetActive(true);
					mCharName[2].gameObject.SetActive(false);
				}
				else if(mNameIndex == 2)
				{
					mCharName[1].gameObject.SetActive(false);
					mCharName[2].gameObject.SetActive(true);
				}
			}
			
			// mCharName needs an element for every slot in use, up to index 2.
			mCharName[mNameIndex].text = selectCharData.mCharName;
		}
    }

    /// <summary>
    /// Called every mMessageSpeedOffset seconds; the label's current length is the typing cursor,
    /// so the label must hold a prefix of the front line.
    /// </summary>
    public void TryToShowString()
    {
		UILabel selectLabel = null;
		
		if(mCharMode == false)
		{
			selectLabel = mMessageLabel;
		}
        else
		{
			selectLabel = mCharLabel[mNameIndex];
		}

        if (mMessageContainer.Count > 0)
        {
            mCurrentString = mMessageContainer[0];

			string currentMesLabel = selectLabel.text; 

            // Once the label holds the full line, the timer keeps firing but changes nothing until
            // MessageButtonAction advances.
            if (currentMesLabel.Length < mCurrentString.Length)
            {
        		string str = string.Empty;

	        	if(mShowMode == false)
				{
					// Next character after the part already shown.
					string checkStr = mCurrentString.Substring(currentMesLabel.Length, 1);
					
					if(checkStr == "[")
					{
						// A "[" that has a "]" seven places later is taken as an eight-character
						// tag, e.g. an NGUI colour tag such as "[ff0000]", and one with a "]" two
						// places later as a three-character tag such as "[-]"; either is added in
						// one step so no half tag is ever shown.
						if(currentMesLabel.Length + 8 <= mCurrentString.Length)
						{
							// For "ab[ff0000]c" with "ab" shown: 2 + 8 = 10 fits within 11
							// characters and index 9 is "]", so the label jumps to "ab[ff0000]".
							string checkLastStr = mCurrentString.Substring(currentMesLabel.Length + 7, 1);
							if(checkLastStr == "]")
							{
								str = mCurrentString.Substring(0, currentMesLabel.Length + 8);
							}
							else if(mCurrentString.Substring(currentMesLabel.Length + 2, 1) == "]")
							{
								str = mCurrentString.Substring(0, currentMesLabel.Length + 3);
							}
							else
							{
								str = mCurrentString.Substring(0, currentMesLabel.Length + 1);
							}
						}
						else if(currentMesLabel.Length + 3 <= mCurrentString.Length)
						{
							string checkLastStr = mCurrentString.Substring(currentMesLabel.Length + 2, 1);
							if(checkLastStr == "]")
							{
								str = mCurrentString.Substring(0, currentMesLabel.Length + 3);
							}
							else
							{
								str = mCurrentString.Substring(0, currentMesLabel.Length + 1);
							}
						}
						else
						{
							str = mCurrentString.Substring(0, currentMesLabel.Length + 1);
						}
					}
					else
					{
						str = mCurrentString.Substring(0, currentMesLabel.Length + 1);
					}
				}
				else
				{
					str = mCurrentString;
				}
				
				selectLabel.text = str;
                    
			}

		}
		else
        {

			// Nothing queued, so the timer stops.
			CancelInvoke("TryToShowString");
        }
    }
    
    
    
    /// <summary>
    /// Shows one plain line; the listener gets _tag when it is dismissed.
    /// </summary>
    public void ShowMessagePopup(string _message, 
    							 csEventReceiver _listener = null,
                                 string _tag = "")
    {
        gameObject.SetActive(true);
        
        mResultTag = _tag;
        
        mCharMode = false;
        
        mListener = _listener;

		
		
		
		mMessageLabel.gameObject.SetActive(true);
 		for(int i = 0; i < mCharLabel.Count; ++i)
		{
			mCharLabel[i].gameObject.SetActive(false);
		}
		mCharSprite.gameObject.SetActive(false);
		
		for(int i = 0; i < mCharName.Count; ++i)
		{
			mCharName[i].gameObject.SetActive(false);
		}

		for(int i = 0; i < mClothesSprite.Count; ++i)
		{
			mClothesSprite[i].gameObject.SetActive(false);	
		}

		
		mBackGround[0].SetActive(true);
		mBackGround[1].SetActive(false);
		
        mMessageLabel.text = string.Empty;
		
	    // Replaces any lines still queued from an earlier popup.
	    mMessageContainer.Clear();	
		mMessageContainer.Add(_message);

        StartAnimationDone();
        
    }
    
    /// <summary>
    /// Like ShowMessagePopup but queues the whole list, shown one line per click in list order.
    /// </summary>
    public void ShowUserMessagePopup(List<string> _container,
    							 csEventReceiver _listener = null,
                                 string _tag = "")
    {
        gameObject.SetActive(true);
        
        mResultTag = _tag;
        
        mCharMode = false;
        
        mListener = _listener;
        
		mMessageLabel.gameObject.SetActive(true);
 		for(int i = 0; i < mCharLabel.Count; ++i)
		{
			mCharLabel[i].gameObject.SetActive(false);
		}
		mCharSprite.gameObject.SetActive(false);
		mCharSprite2.gameObject.SetActive(false);
		for(int i = 0; i < mCharName.Count; ++i)
		{
			mCharName[i].gameObject.SetActive(false);
		}
		for(int i = 0; i < mClothesSprite.Count; ++i)
		{
			mClothesSprite[i].gameObject.SetActive(false);	
		}

		mBackGround[0].SetActive(true);
		mBackGround[1].SetActive(false);
		
        mMessageLabel.text = string.Empty;
		
		mMessageContainer.Clear();
		
		// Copied element by element, so later changes to _container do not reach the queue.
		for(int i = 0; i < _container.Count; ++i)
		{
			mMessageContainer.Add(_container[i]);
		}
		
        StartAnimationDone();
    }
    
    
    /// <summary>
    /// Shows one character line for table key _playerInfoKey; an unknown key makes the dictionary
    /// indexer throw KeyNotFoundException.
    /// </summary>
    public void ShowCharacterMessagePopup(string _message,
    							 		  string _playerInfoKey,
    							 		  csEventReceiver _listener = null,
                                          string _tag = "",
										  int _NameIndex = 0)
    {
        gameObject.SetActive(true);
        
        mResultTag = _tag;
        
		CharacterInfoData charData = mPlayInfoContainer[_playerInfoKey];

		// _NameIndex 2 forces slot 2; any other value is ignored, and the slot comes from
		// mSpriteType (false gives 0, true gives 1).
		if(_NameIndex != 2)
		{
			if(charData.mSpriteType == false)
			{
				mNameIndex = 0;
			}
			else
			{
				mNameIndex = 1;
			}
		}
		else
		{
			mNameIndex = _NameIndex;
		}

		if(mNameIndex != 2)
		{
			if(charData.mSpriteType == false)
			{
				mCharSprite.atlas = mAtlas[charData.mAtlasIndex];
				mCharSprite.spriteName = charData.mUserPicName;
			}
			else
			{
				mCharSprite2.atlas = mAtlas[charData.mAtlasIndex];
				mCharSprite2.spriteName = charData.mUserPicName;
			}
		}
		else
		{
			// Slot 2 always takes atlas 0, not the entry's mAtlasIndex.
			mCharSprite2.atlas = mAtlas[0];
			mCharSprite2.spriteName = charData.mUserPicName;
		}
		string checkHero = _playerInfoKey.Substring(0,3);
		if(checkHero == "her")
		{
			if(_playerInfoKey != "hero_kakao")
			{
				if(_playerInfoKey == "hero_shy")
				{
					ClothesSetting(true);
				}
				else
				{
					ClothesSetting();
				}
			}
		}
		else
		{
			for(int i = 0; i < mClothesSprite.Count; ++i)
			{
				mClothesSprite[i].gameObject.SetActive(false);	
			}
		}

		
		mCharName_str = charData.mCharName;
		mCharName[mNameIndex].text = charData.mCharName;
		// The key queue is cleared below, so StartAnimationDone picks the portrait sprite from
		// this value.
		mCharType = charData.mSpriteType;
	
        mListener = _listener;
        
        // Set before StartAnimationDone, which reads it to choose the label.
        mCharMode = true;

		mMessageLabel.gameObject.SetActive(false);
 		for(int i = 0; i < mCharLabel.Count; ++i)
		{
 			mCharLabel[i].text = string.Empty;
			mCharLabel[i].gameObject.SetActive(false);
		}
		mCharSprite.gameObject.SetActive(false);

		for(int i = 0; i < mCharName.Count; ++i)
		{
			if(mNameIndex == i)
			{
				mCharName[mNameIndex].gameObject.SetActive(true);
			}
			else
			{
				mCharName[i].gameObject.SetActive(false);
			}
		}
		
        // Slot-2 lines never show clothing, even for hero keys dressed above.
        if(_NameIndex == 2)
		{
			for(int i = 0; i < mClothesSprite.Count; ++i)
			{
				mClothesSprite[i].gameObject.SetActive(false);	
			}
		}

	    mMessageContainer.Clear();	
		mMessageContainer.Add(_message);
		// Keys left by an interrupted conversation would pick this line's portrait and name.
		mInfoContainer.Clear();

        StartAnimationDone();
    }
    
    /// <summary>
    /// Plays a conversation: each ConversationData adds its message and its key to the two parallel
    /// queues, so entries show one per click with their own speaker.
    /// </summary>
    public void ShowCharacterUserMessagePopup(List<ConversationData> _container,
    							 		  csEventReceiver _listener = null,
                                          string _tag = "",
										  int _NameIndex = 0)
    {
        gameObject.SetActive(true);
        
        mResultTag = _tag;
        
		
        mListener = _listener;
        
        mCharMode = true;

		mMessageLabel.gameObject.SetActive(false);
 		for(int i = 0; i < mCharLabel.Count; ++i)
		{
 			mCharLabel[i].text = string.Empty;
			mCharLabel[i].gameObject.SetActive(false);
		}
		
		
		// Initial slot only; StartAnimationDone keeps 2 just for entries with mSpriteType true and
		// otherwise derives 0 or 1.
		mNameIndex = _NameIndex;

		
		mCharSprite.gameObject.SetActive(false);
		for(int i = 0; i < mCharName.Count; ++i)
		{
			mCharName[i].gameObject.SetActive(false);
		}

		
		mMessageContainer.Clear();		
		mInfoContainer.Clear();

	    for(int i = 0; i < _container.Count; ++i)
	    {
	    	ConversationData cd = _container[i];
	    	mMessageContainer.Add(cd.mMessage);
	    	mInfoContainer.Add(cd.mUserType);
		} 

        StartAnimationDone();
    }

	/// <summary>
	/// Dresses the hero portrait from the player's saved clothes and accessory numbers; another
	/// selects the alternate clothes sprite on atlas 1.
	/// </summary>
	private void ClothesSetting(bool another = false)
	{
		string currentClothesIndex  = csPlayerSecure.GetInstance().GetString("PlayerCurrentClothes");
		string currentAccIndex		= csPlayerSecure.GetInstance().GetString("PlayerCurrentAcc");
		
		// int.Parse throws FormatException if a stored value is not a number.
		int clothesIndex  = int.Parse(currentClothesIndex);
		int accIndex	  = int.Parse(currentAccIndex);

		// Looked up before the check for 8, so the stored clothes index must lie within
		// mClotheskey in every case.
		string clothesSpriteKey		= mClotheskey[clothesIndex];
		string accSpriteKey		 = string.Empty;

		// Accessory value 11 means no accessory sprite.
		if(accIndex != 11)
			accSpriteKey = mClotheskey[accIndex];

		if(another)
		{
			// Replaces the key's last character with "2", e.g. "abc1" becomes "abc2".
			clothesSpriteKey = clothesSpriteKey.Remove(clothesSpriteKey.Length - 1);
			clothesSpriteKey += "2";
			mClothesSprite[0].atlas = mAtlas[1];
		}
		else
		{
			mClothesSprite[0].atlas = mAtlas[0];
		}

		// Clothes value 8 hides the clothes overlay.
		if(clothesIndex != 8)
		{
			mClothesSprite[0].gameObject.SetActive(true);	
			mClothesSprite[0].spriteName = clothesSpriteKey;
		}
		else
			mClothesSprite[0].gameObject.SetActive(false);	


 		if(accIndex != 11)
		{
			mClothesSprite[1].gameObject.SetActive(true);	
			mClothesSprite[1].spriteName = accSpriteKey;

			// Overlay 2 accompanies accessory 0 only.
			if(accIndex == 0)
			{
				mClothesSprite[2].gameObject.SetActive(true);	
			}
			else
			{
				mClothesSprite[2].gameObject.SetActive(false);	
			}
		}
		else
		{
			mClothesSprite[1].gameObject.SetActive(false);	
			mClothesSprite[2].gameObject.SetActive(false);	
		}
		
	}
	
	/// <summary>
	/// Builds one table entry; OnEnable calls it for every key.
	/// </summary>
	public   CharacterInfoData CreateCharInfoData(string _name, string _fileName, bool _SpriteType = false, int _atlasIndex = 0)
	{
		CharacterInfoData d = new CharacterInfoData{mUserPicName = _fileName, 
													mCharName = _name, 
													mSpriteType = _SpriteType, 
													mAtlasIndex = _atlasIndex};
		return  d;
	}

}

/// <summary>
/// One character table entry: portrait sprite name, display name, which portrait sprite shows it,
/// and the atlas index.
/// </summary>
public class CharacterInfoData
{
	/// <summary>
	/// False selects mCharSprite and name slot 0; true selects mCharSprite2 and slot 1, or 2 when
	/// forced.
	/// </summary>
	public bool mSpriteType;
	public int mAtlasIndex;
	public string mUserPicName = string.Empty;
	public string mCharName = string.Empty;
}
