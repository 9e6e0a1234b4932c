/*
 * Shows a queue of story entries one at a time in a popup, typing the first message of each entry
 * into the label one character per repeating invoke. ShowUserMessagePopup copies the entries and
 * either schedules an automatic close or leaves closing to MessageButtonAction, while
 * StartAnimationDone sets the picture and restarts typing for the front entry. Once the queue
 * ends, the popup hides, the key pad is shown again and the listener gets the stored tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csStoryPopupController : MonoBehaviour
{
	public UILabel mLabel;
	public GameObject mSpriteObject1;
	public GameObject mSpriteObject2;
	
	public StoryData mCurrentData;
	public csEventReceiver mListener;
	
	public string mCurrentString = string.Empty;
	public bool mDelayType = false;
	
	public List<StoryData> mDataContainer = new List<StoryData>();
	public List<string> mMessageContainer = new List<string>();
	
	bool mIsUsingSprite1 = true;			// 資料交換Flag
	public string mTag = string.Empty;

	void Start()
	{
		mSpriteObject1.SetActive(false);
	}
	
	void Update()
	{

	}
	
	public void ShowUserMessagePopup(List<StoryData> _container, csEventReceiver _listener = null, string _tag = "", float delayTime = 0.0f)
	{
		// A close still due from an earlier popup would close this one.
		CancelInvoke("CloseDelayInvoke");
		// A delay of exactly zero means the user closes the popup; any other value closes it
		// automatically and blocks the button until then.
		if(0.0f == delayTime)
			mDelayType = false;
		else
		{
			mDelayType = true;
			Invoke("CloseDelayInvoke", delayTime);
		}
		mListener = _listener;
		mTag = _tag;
		mLabel.text = string.Empty;
		//此BOX容器個數根據 StoryManager 容器大小， GC回收記得使用 mDataContainer.Clear();
		mDataContainer.Clear();
		
		for(int i = 0; i < _container.Count; i++)
			mDataContainer.Add(_container[i]);
		
		// The list must hold at least one entry, or this index throws.
		mCurrentData = mDataContainer[0];
		
		// Setting Sprite Atlas
		SettingSpriteAtlas(mSpriteObject2, mCurrentData);
		mMessageContainer = mDataContainer[0].mMessageContainer;
		this.gameObject.SetActive(true);
		
		StartAnimationDone();
	}
	
	public void SettingSpriteAtlas(GameObject _gameObject, StoryData _data)
	{
		UISprite tUISprite = _gameObject.GetComponent<UISprite>();
		tUISprite.atlas = Resources.Load("images/Atlas/Ending/" + _data.mAtlasFileName, typeof(UIAtlas)) as UIAtlas;
		tUISprite.spriteName = _data.mImageFileName;
	}
	
	public void MessageButtonAction()
	{
		// 延遲不允許返回
		if(true == mDelayType)
			return;
		
		// A click while text is still being typed completes it; the next click moves on to the
		// following entry.
		string tFullMessage = mMessageContainer[0];
		if(tFullMessage.Length != mLabel.text.Length)
		{
			// 如果還沒跑完文字全部顯示出來
			CancelInvoke("TryToShowString");
			mLabel.text = tFullMessage;
		}
		else
		{
			// 將顯示的文字 指針歸零，而後再關閉視窗，以免 UILabel無資料使用
			mLabel.text = string.Empty;
			
			// 拿掉已閱覽的StoryData
			mDataContainer.RemoveAt(0);
			
			// 回收至 PlayGameController
			if(mDataContainer.Count == 0)
			{
				GameObject tGameObject = GameObject.Find("PlayGameController");
				csPlayGameController tPlayController = tGameObject.GetComponent<csPlayGameController>();
				tPlayController.ShowKeyPad();
				
				this.gameObject.SetActive(false);
				if(mListener != null)
				{
					// Listener and tag are cleared before the call, so a listener that opens a new
					// popup from its callback keeps its own settings.
					csEventReceiver tListener = mListener;
					string tTag = mTag;
					mListener = null;
					mTag = string.Empty;
					
					tListener.Listener(tTag);
				}
			}
			else
				StartAnimationDone();
		}
	}
	

	public void StartAnimationDone()
	{
		// Shows the entry at the front and types its text in, as csPopupMessage does.
		mCurrentData = mDataContainer[0];
		SettingSpriteAtlas(mSpriteObject2, mCurrentData);
		mMessageContainer = mCurrentData.mMessageContainer;
		CancelInvoke("TryToShowString");
		InvokeRepeating("TryToShowString", 0.01f, 0.01f);
	}

// 可視對話文字	
	public void TryToShowString()
	{
		if(mMessageContainer.Count > 0)
		{
			mCurrentString = mMessageContainer[0];
			string tShowString = mLabel.text;
			if(tShowString.Length < mCurrentString.Length)
			{
				// Each tick shows one more character: for "Hello" the label goes H, He, and so on
				// to Hello over five ticks, and the sixth tick stops the repeat.
				string tInsertString = mCurrentString.Substring(0, tShowString.Length+1);
				mLabel.text = tInsertString;
			}
			else
			{
				CancelInvoke("TryToShowString");
			}
		}
		else
			CancelInvoke("TryToShowString");		
	}
	
	// 繪製動畫的Callback
	// 非整合狀態，為雙物件Tween
	public void AnimationChangeImageDone_1()
	{
					
	}
	
	public void AnimationChangeImageDone_2()
	{	
	
	}
	
	public void CloseDelayInvoke()
	{
		mDelayType = false;
		GameObject tGameObject = GameObject.Find("PlayGameController");
		csPlayGameController tPlayController = tGameObject.GetComponent<csPlayGameController>();
		tPlayController.ShowKeyPad();
		this.gameObject.SetActive(false);
		// Pending entries are dropped too, since the timed close ends the whole sequence rather
		// than one entry.
		mDataContainer.Clear();

		csEventReceiver tListener = mListener;
		string tTag = mTag;
		mListener = null;
		mTag = string.Empty;
		
		if(tListener != null)
			tListener.Listener(tTag);
	}
}
