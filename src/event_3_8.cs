/*
 * Fish room events. A fish tile talks until a monster kill is recorded, and it passes wifi-tile
 * crossings and use of the figures item on to the tile map controller. A touch handler pays one
 * gold for each tap on the sunfish sprite. A wall message shows a list of localized lines.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_3_8_fish : csEventObjectBase {

    public csTileMap_3_8_Controller mTileMapController = null;
    /// <summary>
    /// Marks tiles whose crossing is reported to the tile map controller.
    /// </summary>
    public bool mIsWifiTile = false;
    
	public override void CustomStart () 
	{
		base.CustomStart ();
	}

	public override void Listener (string _tag, Dictionary<string, string> _info)
	{
		base.Listener (_tag, _info);
		
		if(_tag == "ACTION")
		{
		    string _check = mInfoController.GetStringData ("Event_Monster_3_8_MonsterKilled");
		    // The fish speaks only while no kill has been recorded.
		    if(_check == string.Empty)
		    {
		        List<ConversationData> _list = new List<ConversationData>();
		        _list.Add(ConversationData.CreateData(LO.String("text_3_8_10"), "hero_angry", false));
		        
		        _list.Add(ConversationData.CreateData(LO.String("text_3_8_11"), "fish_sleep", false));
		        mPlayController.ShowCharacterUserMessagePopup(_list, this, "EVENT_NOTHING");
		    }
		    
		}
		
		else if(_tag == "EVENT_NOTHING")
		{

		}
		
		else if(_tag == "PASSTILE")
		{   
		    // Sent as CUSTOMPASSWIFI only from wifi tiles that have a controller set.
		    if(mTileMapController != null && mIsWifiTile == true)
		    mTileMapController.Listener ("CUSTOMPASSWIFI", null);
		}
		
		else if(_tag == "ITEMUSE")
		{
		    string _item = _info["ITEM"];
		    if(_item == "item_3_7_figures")
		    {
		        AudioController.Play("sound_1_58_bright");
		        mInfoController.SubItemCount("item_3_7_figures", "1");
		        // The tile map controller handles what the figures do; this tile only uses the
		        // item up.
		        mTileMapController.Listener ("ACTION_ITEM_USE", null);
		    }
		}
	}
}

public class csEvent_3_8_fishtouch : MonoBehaviour {

    private csPlayGameController mGameController = null;
    public Camera mGameCameara = null;
    private int mCount = 0;
    public Animator mFishAnimator = null;
    public csCharacterController mPlayerController = null;
    
	void Start ()
	{

		// The camera is found through the player camera's tracking component, so a
		// PlayGameController must be in the scene.
		GameObject _gameControllerObject = GameObject.Find("PlayGameController");
        mGameController = _gameControllerObject.GetComponent<csPlayGameController>();
        csCameraTracking _camera = mGameController.mPlayerCamera.GetComponent<csCameraTracking>();
        mGameCameara = _camera.mCamera.GetComponent<Camera>();
        mPlayerController = mGameController.mPlayerObject.GetComponent<csCharacterController>();
	}
	
	void Update () {
	    
	
        string _touchPoint = string.Empty;
        string _touchCount = Input.touchCount.ToString();
        
        if(Input.touchCount > 0)
        {
             // Only the first touch is read, and only in its Began phase, so a held finger counts
             // once.
             Touch _touch = Input.GetTouch(0);
            if(_touch.phase != TouchPhase.Began)
            return;
            
            Vector3 _v = mGameCameara.ScreenToWorldPoint(_touch.position);
            
            // A 2D raycast with zero direction returns the collider under the touch point.
            RaycastHit2D _hit = Physics2D.Raycast (_v, Vector2.zero);
            
            if(_hit.collider != null)
            {
                // The sprite is matched by its GameObject name, so renaming it stops the count.
                if(_hit.collider.name == "f3_8_sunfish1_1")
                {
                    AddTouchCount();
                }
            }
        }
	}
	
	public void AddTouchCount()
	{
	    mCount++;
	    
	    // The count rises before this check, so taps 1 to 99 pay one gold each, and the 100th tap
	    // and later ones pay nothing.
	    if(mCount >= 100)
	    return;
	    
	    AudioController.Play("sound_3_141_nextmaking_kungfu_punch");
	    mGameController.ShowEmotionPopup(csCharacterEmotionController.EmotionType.EmotionAddCoin, 1, mPlayerController.gameObject, 0.3f);
        csCashItemInfoManager.GetInstance().AddItemCount("CURRENT_PLAYER_GOLD", "1");
	    mFishAnimator.SetTrigger("shake");
	    Debug.Log ("AddTouchCount=="+mCount);
	}
}

public class csEvent_3_8_message : csEventObjectBase {

    public List<string> mMessageContainer = new List<string>();
    
	public override void CustomStart ()
	{
		base.CustomStart ();

	}

	public override void Listener (string _tag, Dictionary<string, string> _info)
	{
		base.Listener (_tag, _info);
		
		if(_tag == "ACTION")
		{
		    // An empty list makes the tile silent.
		    if(mMessageContainer.Count != 0)
		    {
		        AudioController.Play ("sound_1_31_frame");
		        List<string> _list = new List<string>();
		        for(int i =0; i<mMessageContainer.Count; i++)
		        {
		            // Each entry is a localization key, and the lines are shown in list order.
		            _list.Add(LO.String (mMessageContainer[i]));
		        }
		        
		        mPlayController.ShowUserMessagePopup(_list, this, "EVENT_1");
		    }
		    
		}
		
		else if(_tag == "EVENT_1")
		{

		}
	}
}
