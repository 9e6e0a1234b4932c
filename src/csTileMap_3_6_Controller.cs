/*
 * Plays this floor's music at start. Once the "SettingDoneListener" tag arrives, it checks the
 * saved "MonsterFollowMode_Floor3" flag. If that flag is "Y", it waits one second and then spawns
 * a chasing ghost on the player's start tile, aimed at the player. A second saved flag decides
 * whether the ghost moves slowly or fast.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_3_6_Controller : csEventTileMapBase
{
	public GameObject mMonster;
	
	public override void CustomStart()
    {
        base.CustomStart();
        
        csBGMManager.GetInstance().PlayBGM("BGM_3floor");
    }
	
	public override void Listener(string _tag  , Dictionary<string, string> _info)
    {
        base.Listener(_tag, _info);
		
        if("SettingDoneListener" == _tag)
        {
			CheckMonsterFollowMode();
		}
    }
    
	public void CheckMonsterFollowMode()
	{
		string iMonsterFollow = this.mInfoController.GetStringData("MonsterFollowMode_Floor3");
    	// Only the exact string "Y" turns the chase on; any other stored value, including an empty
    	// one, spawns nothing.
    	if(iMonsterFollow == "Y")
		{
  			// Invoke finds the method by its name after one second, so renaming
  			// CreateMonsterShuttle stops the call without a compile error.
  			Invoke("CreateMonsterShuttle" , 1.0f);
    	}
	}
    
	public void CreateMonsterShuttle()
	{
    	// Stopping the whisper first makes it restart from the beginning instead of playing a
    	// second copy on top of the first.
    	if(AudioController.IsPlaying("sound_3_138_artist_one_ghost_whispers"))
        	AudioController.Stop("sound_3_138_artist_one_ghost_whispers");
    	AudioController.Play("sound_3_138_artist_one_ghost_whispers");
		
        csBGMManager.GetInstance().PlayBGM("BGM_guest_artist_two_8bit_drum_loop");
    	
		GameObject _PlayController = GameObject.Find("PlayGameController");
    	csPlayGameController iPlayGameController = _PlayController.GetComponent<csPlayGameController>();
    	GameObject _Char = iPlayGameController.mPlayerObject;
    
    	mMonster = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("monster_shuttle_ghost_Base");
    	mMonster.transform.parent = iPlayGameController.mMapContainer.transform;
    
		csCharacterController _CharController = _Char.GetComponent<csCharacterController>();
		
    	csMonsterNav _MonsterNav = mMonster.GetComponent<csMonsterNav>();
    	_MonsterNav.mTileController = this.gameObject.GetComponent<csTileController>();
    	// The ghost appears on the tile where the player started, not on the tile the player
    	// stands on now.
    	GameObject _Pos = _CharController.mPlayerStartTile;
    	_MonsterNav.mStartPosition = _Pos;
    	mMonster.transform.position = _MonsterNav.mStartPosition.transform.position;

		csMonsterDirection _Direction = mMonster.GetComponent<csMonsterDirection>();
		_Direction.mPlayerObject = _Char;
		
		/// 아이템 해프닝 여부
		string iEventItemGoosle = this.mInfoController.GetStringData("Event_Item_Goosle_Used_Floor_3");
    	// The slow speed of 0.3 applies only when the flag is "Y"; otherwise the ghost moves four
    	// times as fast, at 1.2.
    	if(iEventItemGoosle == "Y")
		{
        	_MonsterNav.mSpeed = 0.3f;
    	}
		else
		{
        	_MonsterNav.mSpeed = 1.2f;
    	}		
	}

}
