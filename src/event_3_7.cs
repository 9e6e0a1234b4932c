/*
 * Rat mini-game, with its key pickup and the monster that starts it when given cheese. Each frame,
 * first_rat checks whether any rat in mMonsterContainer is within 0.1 units of its own position. A
 * rat reached this way for the first time is added to the end of a follow chain, placed on the
 * tile behind the current tail, and earns 50 gold. Touching a rat that is already in the chain, or
 * the player reaching this object, kills the player. When the chain holds nine rats, the tile map
 * controller is told the game is clear.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_3_7_first_rat : MonoBehaviour {

    /// <summary>
    /// Rats that can be collected; mFollowContainer holds those already in the chain, in the order
    /// they joined.
    /// </summary>
    public List<GameObject> mMonsterContainer = new List<GameObject>();
    public List<GameObject> mFollowContainer = new List<GameObject>();
	public csTileMap_3_7_Controller mTileMapController = null;
	public GameObject mPlayerObject = null;
	/// <summary>
	/// Set on a win or a death, and stops all further checks in Update.
	/// </summary>
	public bool mIsClear = false;
	public csPlayGameController mPlayGameController = null;
	
	void Start () 
	{
	    // Requires a GameObject named PlayGameController in the scene.
	    GameObject playControllerObject = GameObject.Find("PlayGameController");
        mPlayGameController = playControllerObject.GetComponent<csPlayGameController>();
	    mPlayerObject = mPlayGameController.mPlayerObject;
	}

	void Update () 
	{
	    
	    if(mIsClear == true)
	    return;
	    
	    for(int i =0; i<mMonsterContainer.Count; i++)
	    {
	        GameObject _monster = mMonsterContainer[i];
	        
	        if(_monster == null)
	        Debug.Log ("ratObject == NULL");
	        
	        Vector2 _v = transform.position;
	        Vector2 _monster_v = _monster.transform.position;
	        
	        float _distance =Vector2.Distance(_v, _monster_v);
	        
	        // A rat counts as reached when its centre is within 0.1 units of this object in 2D, so
	        // z is ignored.
	        if(_distance < 0.1f)
	        {
	            Debug.Log ("Enter_If");
	            if(mFollowContainer.Contains(_monster) == false)
	            {
	                AudioController.Play("sound_3_136_behesht1_cartoon_open_and_close_eye");
	                Debug.Log ("Enter_Contains");
	                mPlayGameController.ShowEmotionPopup(csCharacterEmotionController.EmotionType.EmotionAddCoin, 1, mPlayGameController.gameObject, 0.3f);
		            csCashItemInfoManager.GetInstance().AddItemCount("CURRENT_PLAYER_GOLD", "50");
	                csCharacterFollow _follow = _monster.GetComponent<csCharacterFollow>();
	                // With an empty chain the new rat follows the player; otherwise it follows the
	                // last rat added, which forms a line.
	                GameObject _target_object = mFollowContainer.Count == 0 ?
	                mPlayerObject : mFollowContainer[mFollowContainer.Count -1];
	                _follow.mTargetFollow = _target_object.GetComponent<csCharacterFollow>();
	                
	                

                    csCharacterFollow _target_follow = _target_object.GetComponent<csCharacterFollow>();
                    // The new rat starts on its leader's previous tile if there is one, otherwise
                    // on the leader's current tile, so it appears just behind the leader.
                    GameObject _start_tile = _target_follow.mAgoTarget == null ? _target_follow.mCurrentTarget : _target_follow.mAgoTarget;

                    _monster.GetComponent<csMonsterNavAni>().mStartPosition = _start_tile;
                    _monster.transform.position = _start_tile.transform.position;

	                // The leader now reports MOVEDONE to the new rat, and this is how movement
	                // passes down the chain.
	                _target_follow.mListener = _follow;
	                _target_follow.mTag ="MOVEDONE";
	                _follow.mIsPlay = true;
	                _follow.mIsMoving = false;
	                
	                
	                mFollowContainer.Add(_monster);
	                
	                // Exactly nine collected rats clear the game; at 50 gold each, that pays 450
	                // in all.
	                if(mFollowContainer.Count == 9)
	                {
	                    mTileMapController.MiniGameClear();
	                    mIsClear = true;
	                    return;
	                }
	            }
	            else
	            {
	                // Reaching a rat that is already in the chain kills the player and ends the
	                // game.
	                AudioController.Play("sound_3_140_timgormly_8_bit_bump");
	                csCharacterController _character = mPlayGameController.mPlayerObject.GetComponent<csCharacterController>();
                    _character.CharacterDie("Default",0.5f, false);
                    Debug.Log ("CharacterDie");
                    mIsClear = true;
	                break;
	            }
	            
	        }
	    }
	    
	    // Runs after the loop every frame: the player coming within 0.1 units of this object also
	    // means death.
	    Vector2 _play_v2 = mPlayGameController.mPlayerObject.transform.position;
	        Vector2 _v2 = transform.position;
	        float _play_distance = Vector2.Distance(_play_v2, _v2);
	        if(_play_distance < 0.1f)
	        {
	             csCharacterController _character = mPlayGameController.mPlayerObject.GetComponent<csCharacterController>();
                _character.CharacterDie("Default",0.5f, false);
                Debug.Log ("CharacterDie");
                mIsClear = true;
                return;
	        }
	}
	
	/// <summary>
	/// Removes rats from the front until the list is empty, destroying each one, then destroys this
	/// object.
	/// </summary>
	public void ClearChildMonster()
	{
	    while(mMonsterContainer.Count > 0)
	    {
	        GameObject _rat = mMonsterContainer[0];
	        mMonsterContainer.RemoveAt(0);
	        Destroy(_rat);
	    }
	    
	    Destroy(gameObject);
	}
}
public class csEvent_3_7_key : csEventObjectBase 
{
    public GameObject mKeyObject = null;
	public override void CustomStart ()
	{
		base.CustomStart ();
		
		RefreshState();
	}
	public override void Listener (string _tag, Dictionary<string, string> _info)
	{
        base.Listener (_tag, _info);
        
        if(_tag == "ACTION")
        {
            AudioController.Play("sound_3_144_Hamster_house");
            bool _enable = mInfoController.ItemEnableGetState("item_3_7_cafe_key");
            if(_enable == true)
            {
                mPlayController.ShowMessagePopup(LO.String("text_3_7_9"), this, "EVENT_1");
            }
        }
        
        else if(_tag == "EVENT_1")
        {
            mPlayController.ShowMessagePopup(LO.String("text_3_7_10"), this, "EVENT_NOTHING");
            
            mInfoController.AddItemCount("item_3_7_cafe_key", "1");
            mInfoController.SetItemDisable("item_3_7_cafe_key");
            RefreshState();
        }
	}
	
	/// <summary>
	/// Hides the key model once the key can no longer be obtained.
	/// </summary>
	public void RefreshState()
	{
	    bool _enable = mInfoController.ItemEnableGetState("item_3_7_cafe_key");
	    
	    mKeyObject.SetActive(_enable);
	}
}
public class csEvent_3_7_monster : csEventObjectBase 
{

    public csTileMap_3_7_Controller mTileController = null;
    public override void CustomStart ()
    {
        base.CustomStart ();
    }
	public override void Listener (string _tag, Dictionary<string, string> _info)
	{
        base.Listener (_tag, _info);
        
        if(_tag == "ACTION")
        {

        }
        
        else if(_tag == "ITEMUSE")
        {
            // The cheese is used up and the mini-game starts; other items are ignored.
            string _item =_info["ITEM"];
            if(_item == "item_3_10_cheese")
            {
                mInfoController.SubItemCount("item_3_10_cheese", "1");
                mTileController.StartMiniGame();
            }
        }
	}
}
public class csEvent_3_7_serv_rat : MonoBehaviour {

    public bool mIsFollowingMode = false;
    public GameObject mCurrentStartTile = null;
    
	void Start () {
	
	}
	

	void Update () 
	{
	   
	}
}
