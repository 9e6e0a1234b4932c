/*
 * Controls map 2_1. A screen door animates as the player arrives and leaves. The entrance on tile
 * 10_2 stays blocked until 100 gold is paid once. The payment is saved as Map_2_1_Enter = Y, which
 * CustomStart checks on later loads to open the tile.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_2_1_Controller : csEventTileMapBase {
	public csTileInfo mTile_10_2_info;

	public Animator mDoorAnim;
	public Animator mEnterAnim;

	/// <summary>
	/// True while mEnterAnim was last sent open; every open or close trigger flips it.
	/// </summary>
	bool EnterState = false;

	public override void CustomStart ()
	{
		////////////Bgm
		csBGMManager.GetInstance().PlayBGM("bgm_prologue_subway");

		string tOpen = mInfoController.GetStringData ("Map_2_1_Enter");
		if (tOpen == "Y") {
			mTile_10_2_info.mEnableMove = true;
			mTile_10_2_info.mHaveEvent = false;
		}
	}


	public override void Listener (string _tag = "", Dictionary<string,string> _info = null)
	{
		if (_tag == "Arrival") {
			// Sends open only when the door's layer-0 state is not already the open state, so
			// repeated arrivals do not replay the sound or the trigger.
			if (mDoorAnim.GetCurrentAnimatorStateInfo (0).nameHash != Animator.StringToHash ("Base layer.Floor_2_1_Door_Open")) {
				AudioController.Play("sound_2_112_amszala_screen_door");
				mDoorAnim.SetTrigger ("open");
			}
		} else if (_tag == "GoAway") {
			if (mDoorAnim.GetCurrentAnimatorStateInfo (0).nameHash == Animator.StringToHash ("Base layer.Floor_2_1_Door_Open")) {
				mDoorAnim.SetTrigger ("close");
			}
		} else if (_tag == "EnterArrival") {
			string tOpen = mInfoController.GetStringData ("Map_2_1_Enter");
			if (tOpen == string.Empty) {
				mPlayController.ShowMessagePopup(LO.String("text_2_1_1"), this, "Next");
				AudioController.Play("sound_2_110_tu");	
			} else if (tOpen == "Y") {
				if(EnterState == true){
					mEnterAnim.SetTrigger ("close");
					EnterState = !EnterState;
				}else {
					AudioController.Play("sound_2_109_prev2");	
					mEnterAnim.SetTrigger ("open");
					EnterState = !EnterState;
				}	
			}
		} else if (_tag == "EnterGoAway") { 
			if(EnterState == true){
				mEnterAnim.SetTrigger ("close");
				EnterState = !EnterState;
			}
		} else if (_tag == "Next") {
			string tGoldCount = csCashItemInfoManager.GetInstance().GetItemCount("CURRENT_PLAYER_GOLD");
			// int.Parse throws if the stored count is not a whole number. With fewer than 100 gold
			// nothing happens, and the tile stays blocked with its event.
			int tCount = int.Parse (tGoldCount);
			if (tCount >= 100) {
				AudioController.Play("sound_2_111_creek23_cha_ching");
				mTile_10_2_info.mEnableMove = true;
				mTile_10_2_info.mHaveEvent  = false;
				csCashItemInfoManager.GetInstance().SubItemCount("CURRENT_PLAYER_GOLD", "100");
				mInfoController.SetStringData("Map_2_1_Enter", "Y");

				mEnterAnim.SetTrigger ("open");
				EnterState = !EnterState;
			}
		}
	}
}
