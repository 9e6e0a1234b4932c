/*
 * Picks an ending when a chicken item is used. On ITEMUSE it reads the player's current clothes
 * and accessory keys from csPlayerSecure, and the item name plus those keys choose an ending
 * number. A matched case stores PlayerEndingSuccess_N as "Y", sends ENDING_TYPE_N, removes one of
 * the used chicken and destroys the girl and sub-boy followers, except in the basak-chicken case
 * with accessory "0". Combinations with no case do nothing and leave the item in place.
 * CustomStart must run before Listener, because it looks up the ending controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_4_4_UsedChicken : csEventObjectBase
{
	/// <summary>
	/// Only ENDING_TYPE_7 goes through this tile-map controller; every other ending is sent to
	/// mEndingController.
	/// </summary>
	public csTileMap_4_4_Controller mListener = null;

	private csPlayEndingController mEndingController = null;
	/// <summary>
	/// Both keys are read again on every ITEMUSE, so they hold the values from the latest item use.
	/// </summary>
	private string mCurrentClothesKey = string.Empty;
	private string mCurrentAccKey = string.Empty;
	public override void CustomStart()
	{
		// The lookup is by object name; if no such object exists, Find returns null and the
		// GetComponent call throws.
		mEndingController = GameObject.Find ("EndingGameController").GetComponent<csPlayEndingController> ();

	}
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if(_tag == "ITEMUSE")
		{
			mCurrentClothesKey = csPlayerSecure.GetInstance().GetString("PlayerCurrentClothes");
			mCurrentAccKey = csPlayerSecure.GetInstance().GetString("PlayerCurrentAcc");
			Debug.Log("PlayerCurrentClothes==="+mCurrentClothesKey);
			Debug.Log("PlayerCurrentAcc==="+mCurrentAccKey);

			// _info must contain ITEM for this tag, or the dictionary indexer throws
			// KeyNotFoundException.
			string strItem = _info["ITEM"];
			if(strItem == "item_4_8_basak_chichen")
			{
				// With accessory "0" the ending goes to mListener. The followers are kept and the
				// success flag is written after the notification.
				if(mCurrentAccKey == "0")
				{
					mInfoController.SubItemCount("item_4_8_basak_chichen", "1");
					mListener.Listener("ENDING_TYPE_7", null);
					csPlayerSecure.GetInstance().SetString("PlayerEndingSuccess_7","Y");
				}
				else if(mCurrentAccKey == "9")
				{
					csPlayerSecure.GetInstance().SetString("PlayerEndingSuccess_8","Y");
					mEndingController.Listener("ENDING_TYPE_8", null);
					mInfoController.SubItemCount("item_4_8_basak_chichen", "1");
					DestroyGirlBoy();
				}
				else if(mCurrentAccKey == "4")
				{
					// For example, accessory "4" with clothes "7" gives ending 1; any other
					// clothes leave the chicken unused.
					if(mCurrentClothesKey == "7")
					{
						csPlayerSecure.GetInstance().SetString("PlayerEndingSuccess_1","Y");
						mEndingController.Listener("ENDING_TYPE_1", null);
						mInfoController.SubItemCount("item_4_8_basak_chichen", "1");
						DestroyGirlBoy();
					}
				}
				else if(mCurrentAccKey == "1")
				{
					if(mCurrentClothesKey == "5")
					{
						csPlayerSecure.GetInstance().SetString("PlayerEndingSuccess_2","Y");
						mEndingController.Listener("ENDING_TYPE_2", null);
						mInfoController.SubItemCount("item_4_8_basak_chichen", "1");
						DestroyGirlBoy();
					}
				}
				else if(mCurrentAccKey == "11")
				{
					if(mCurrentClothesKey == "8")
					{
						csPlayerSecure.GetInstance().SetString("PlayerEndingSuccess_10","Y");
						mEndingController.Listener("ENDING_TYPE_10", null);
						mInfoController.SubItemCount("item_4_8_basak_chichen", "1");
						DestroyGirlBoy();
					}
					else if(mCurrentClothesKey == "10")
					{
						csPlayerSecure.GetInstance().SetString("PlayerEndingSuccess_3","Y");
						mEndingController.Listener("ENDING_TYPE_3", null);
						mInfoController.SubItemCount("item_4_8_basak_chichen", "1");
						DestroyGirlBoy();
					}
				}
			}
			else if(strItem == "item_4_8_happy_chichen")
			{
				// Clothes "6" gives ending 5 and any other clothes gives ending 4, so this chicken
				// is always consumed.
				if(mCurrentClothesKey == "6")
				{
					csPlayerSecure.GetInstance().SetString("PlayerEndingSuccess_5","Y");
					mEndingController.Listener("ENDING_TYPE_5", null);
					mInfoController.SubItemCount("item_4_8_happy_chichen", "1");
					DestroyGirlBoy();
				}
				else if(mCurrentClothesKey != "6")
				{
					csPlayerSecure.GetInstance().SetString("PlayerEndingSuccess_4","Y");
					mEndingController.Listener("ENDING_TYPE_4", null);
					mInfoController.SubItemCount("item_4_8_happy_chichen", "1");
					DestroyGirlBoy();
				}

			}
			else if(strItem == "item_4_8_gay_chichen")
			{
				// Ending 6 needs both keys to match and ending 3 needs neither to match. When
				// exactly one matches, nothing happens.
				if(mCurrentClothesKey == "2" && mCurrentAccKey == "3")
				{
					csPlayerSecure.GetInstance().SetString("PlayerEndingSuccess_6","Y");
					mEndingController.Listener("ENDING_TYPE_6", null);
					mInfoController.SubItemCount("item_4_8_gay_chichen", "1");
					DestroyGirlBoy();
				}
				else if(mCurrentClothesKey != "2" && mCurrentAccKey != "3")
				{
					csPlayerSecure.GetInstance().SetString("PlayerEndingSuccess_3","Y");
					mEndingController.Listener("ENDING_TYPE_3", null);
					mInfoController.SubItemCount("item_4_8_gay_chichen", "1");
					DestroyGirlBoy();
				}
			}
		}
	}
	/// <summary>
	/// Destroys both follower objects, nulls the controller's references to them, and empties
	/// FollowGirl and FollowSubboy so the stored follow state no longer names them.
	/// </summary>
	private void DestroyGirlBoy()
	{
		Destroy(mPlayController.mGirlObject);
		Destroy(mPlayController.mSubBoyObejct);
		
		mPlayController.mGirlObject = null;
		mPlayController.mSubBoyObejct = null;
		
		mInfoController.SetStringData ("FollowGirl", string.Empty);
		mInfoController.SetStringData ("FollowSubboy", string.Empty);
	}
}
