/*
 * Plays the "ENDING_TYPE_8" ending. CustomStart_ spawns a girl, a boy and three hamsters on
 * mStartPos, linking each one to follow the one before, with the girl at the head. It then shows a
 * three-line conversation. The conversation's callback starts the player's walk along a fixed tile
 * loop, one tag per step. After the loop, a black cover leads to loading the map
 * "TileWork_2_4_generated".
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_3_7_Ending_Type_8 : csEventTileMapBase
{
    public GameObject mStartPos;
	
	csCharacterNav mCharNav;
	
    public void CustomStart_()
    {
    	// Switches LO to the FLOOR_5 data type, because the conversation below reads text_5_4_*
    	// keys.
    	LO.InitData(LO.DATA_TYPE.FLOOR_5);
        mPlayController.DisableBlackCoverUnderUI(this, string.Empty);
		
		mCharNav = mPlayController.mPlayerObject.GetComponent<csCharacterNav>();
		// The player and all five followers move at the same speed, 2.0.
		mCharNav.mSpeed = 2.0f;
		
	    GameObject _Girl = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Girl_Base");
	    _Girl.transform.parent = this.transform;
	    _Girl.transform.position = mStartPos.transform.position;
	    csMonsterNavAni _GirlNav = _Girl.GetComponent<csMonsterNavAni>();
	    _GirlNav.mTileController = this.gameObject.GetComponent<csTileController>();
	    _GirlNav.mStartPosition = mStartPos;
	    _GirlNav.SetCharAnimState("RIGHT_idle");
	    _GirlNav.mSpeed = 2.0f;
	    csCharacterFollow _Follow = _Girl.GetComponent<csCharacterFollow>();
	    // The girl heads the chain and has no target to follow.
	    _Follow.mFirst = true;
	    _Follow.mIsPlay = true;
	    
		
	    GameObject _subBoy = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Character_Subboy_Base");
	    _subBoy.transform.parent = this.transform;
	    _subBoy.transform.position = mStartPos.transform.position;
	    csMonsterNavAni _subBoyNav = _subBoy.GetComponent<csMonsterNavAni>();
	    _subBoyNav.mTileController = this.gameObject.GetComponent<csTileController>();
	    _subBoyNav.mStartPosition = mStartPos;
	    _subBoyNav.SetCharAnimState("RIGHT_idle");
	    _subBoyNav.mSpeed = 2.0f;
	    // _PrevFollow holds the previous link and _Follow the newest one while the chain is built.
	    csCharacterFollow _PrevFollow = _Follow;
	    _Follow = _subBoy.GetComponent<csCharacterFollow>();
	    _Follow.mFirst = false;
	    _Follow.mTargetFollow = _PrevFollow;
	    _Follow.mIsPlay = true;
		
		// Runs for i = 1 and 2. At 3, i is set to 4, and the loop then ends on i = 5. This spawns
		// hamster types 1, 2 and 4, and type 3 is never used.
		for(int i = 1; i < 4; i++)
		{
			if(i == 3)
			{
				i = 4;
			}
		    GameObject _Hamzzi = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("baseHamzziType" + i);
		    _Hamzzi.transform.parent = this.transform;
		    _Hamzzi.transform.position = mStartPos.transform.position;
		    csMonsterNavAni _HamziaNav = _Hamzzi.GetComponent<csMonsterNavAni>();
		    _HamziaNav.mTileController = this.gameObject.GetComponent<csTileController>();
		    _HamziaNav.mStartPosition = mStartPos;
		    _HamziaNav.SetCharAnimState("RIGHT_idle");
		    _HamziaNav.mSpeed = 2.0f;
		    // Moves the link along so that each hamster follows the character created just before
		    // it.
		    _PrevFollow = _Follow;
		    _Follow = _Hamzzi.GetComponent<csCharacterFollow>();
		    _Follow.mFirst = false;
		    _Follow.mTargetFollow = _PrevFollow;
		    _Follow.mIsPlay = true;
		}
		
        List<ConversationData> mSaveList = new List<ConversationData>();
        mSaveList.Add(ConversationData.CreateData(LO.String("text_5_4_1"), "girl_smile", false));
        mSaveList.Add(ConversationData.CreateData(LO.String("text_5_4_2"), "boy_lovely", false));
        mSaveList.Add(ConversationData.CreateData(LO.String("text_5_4_3"), "hero_smile", false));
        // When the conversation closes, "EndingAni_1_1" starts the walk.
        mPlayController.ShowCharacterUserMessagePopup(mSaveList, this , "EndingAni_1_1");
    }
    
    public override void Listener(string _tag  , Dictionary<string, string> _info = null)
    {
        if("EndingAni_1_1" == _tag)
        {
        	// The route is (10,10) → (10,13) → (4,13) → (4,10) → (10,10) → (10,15). Each arrival
        	// hands back the next tag.
        	mCharNav.MoveAndShowDirection(new Vector2(10 , 10) , "RIGHT", this, "EndingAni_1", false);
        }
        else if("EndingAni_1" == _tag)
        {
        	mCharNav.MoveAndShowDirection(new Vector2(10 , 13) , "LEFT", this, "EndingAni_2", false);
        }
        else if("EndingAni_2" == _tag)
        {
        	mCharNav.MoveAndShowDirection(new Vector2(4 , 13) , "UP", this, "EndingAni_3", false);
        }
        else if("EndingAni_3" == _tag)
        {
        	mCharNav.MoveAndShowDirection(new Vector2(4 , 10) , "RIGHT", this, "EndingAni_4", false);
        }
        else if("EndingAni_4" == _tag)
        {
        	mCharNav.MoveAndShowDirection(new Vector2(10 , 10) , "DOWN", this, "EndingAni_5", false);
        }
        else if("EndingAni_5" == _tag)
        {
        	mCharNav.MoveAndShowDirection(new Vector2(10 , 15) , "LEFT", this, "EndingAni_6", false);
        }
        else if("EndingAni_6" == _tag)
        {
        	mPlayController.EnableBlackCoverUnderUI(this, "Black");
        }
        
        
        else if("Black" == _tag)
        {
            // Passes the map name, facing direction and tile position to CurrentLoadMap as
            // strings, with the "currentload" mode set before the call.
            Dictionary<string, string> iDataInfo = new Dictionary<string,string>();
            
            iDataInfo["NAME"] = "TileWork_2_4_generated";
            iDataInfo["UserCurrentMapDirection"] = "UP";
            iDataInfo["UserCurrentMapPosX"] = "12";
            iDataInfo["UserCurrentMapPosY"] = "5";
            mPlayController.mCurrentPlayerInfoDic = iDataInfo;
            mPlayController.mIsLoadMode = "currentload";
            mPlayController.CurrentLoadMap();
        }
    }
}
