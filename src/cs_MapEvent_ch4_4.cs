/*
 * Map 4_4 events: a doll that restarts its laugh sound, a one-time key pickup that frees the tile
 * and tells mListener GetOutGirl, and a doll shelf that counts placed toys. The shelf count is
 * loaded from Map_4_4_SetDollCount in CustomStart and saved on each placement; placing toy_9 or
 * toy_10 instead triggers ending 12.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_4_4_DollSound : MonoBehaviour
{
	public void MoveSound()
	{

		// Stopping first makes each call restart the clip from the beginning.
		if (AudioController.IsPlaying("sound_4_130_sampleeditor_cartoon_laugh"))
		{
			AudioController.Stop("sound_4_130_sampleeditor_cartoon_laugh");
		}
		AudioController.Play("sound_4_130_sampleeditor_cartoon_laugh");

	}

}

public class csEvent_4_4_GetKey : csEventObjectBase
{
	public GameObject mKeyObject;

	public csEventReceiver mListener;

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
			string getItem = mInfoController.GetStringData("GetItem_item_4_4_del_key");
			if (getItem == string.Empty)
			{
				mPlayController.ShowMessagePopup(LO.String("text_4_4_29"), this, string.Empty);
				mInfoController.AddItemCount("item_4_4_del_key", "1");
				mInfoController.SetStringData("GetItem_item_4_4_del_key", "Y");
				mKeyObject.SetActive(false);
				gameObject.GetComponent<csTileInfo>().mEnableMove = true;
				gameObject.GetComponent<csTileInfo>().mHaveEvent = false;
				mListener.Listener("GetOutGirl");
			}
		}

	}

}

public class csEvent_4_4_SetDoll : csEventObjectBase {

	public csEventReceiver mListener;

	public List<GameObject> mSetDollObject = new List<GameObject>();

	int mSetDollCount;

	public override void CustomStart()
	{
		string savedCount = mInfoController.GetStringData("Map_4_4_SetDollCount");

		if (savedCount != string.Empty)
		{
			// An empty value leaves the count at 0; a saved value must be a plain integer for
			// int.Parse.
			mSetDollCount = int.Parse(savedCount);
		}

	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
			string setDolls = mInfoController.GetStringData("Map_4_4_SetDoll");
			if (setDolls == string.Empty)
			{
				mPlayController.ShowMessagePopup(LO.String("text_4_4_46"), this, string.Empty);

			}

		}

		else if (_tag == "ITEMUSE")
		{

			string item = _info["ITEM"];
			// For item_1_6_toy_9 the parts are item, 1, 6, toy and 9, so index 3 picks toy; item
			// codes need at least four parts.
			string[] splitItemCode = item.Split('_');
			if (splitItemCode[3] == "toy")
			{
				AudioController.Play("sound_2_42_PICK_UP_set_down");

				if (ItemKeyCheck(item))
				{
					mInfoController.SubItemCount(item, "1");
					mSetDollCount++;
					mInfoController.SetStringData("Map_4_4_SetDollCount", mSetDollCount.ToString());

					// Counts 1 to 4 move the single shown doll: count 1 hides index 7 and shows 0,
					// and count 3 hides 1 and shows 2. Counts 6, 8 and 10 add indexes 4, 5 and 6,
					// while counts 5, 7 and 9 show nothing new. The list needs at least 8 entries.
					if (mSetDollCount < 5)
					{
						if (mSetDollCount > 1)
						{
							mSetDollObject[mSetDollCount - 2].SetActive(false);

						}
						else
						{
							mSetDollObject[7].SetActive(false);
						}

						mSetDollObject[mSetDollCount - 1].SetActive(true);
						mInfoController.SetStringData("Map_4_4_SetDollCount", mSetDollCount.ToString());
					}

					else if (mSetDollCount == 6)
					{
						mSetDollObject[4].SetActive(true);
						mInfoController.SetStringData("Map_4_4_SetDollCount", "6");
					}

					else if (mSetDollCount == 8)
					{
						mSetDollObject[5].SetActive(true);
						mInfoController.SetStringData("Map_4_4_SetDollCount", "8");
					}

					else if (mSetDollCount == 10)
					{
						mSetDollObject[6].SetActive(true);
						mInfoController.SetStringData("Map_4_4_SetDollCount", "10");
						// Reaching 10 sets Map_4_4_SetDoll, which stops the ACTION hint popup.
						mInfoController.SetStringData("Map_4_4_SetDoll", "Y");
						mListener.Listener("SetDollComplete");
						Debug.Log("SetDollComplete_Listener");

					}

					Debug.Log("DollCount == " + mSetDollCount.ToString());

				}

				else
				{
					// A refused toy is not spent, and the count stays unchanged.
					csPlayerSecure.GetInstance().SetString("PlayerEndingSuccess_12", "Y");
					mInfoController.SetStringData("CURRENT_ENDING_STATE_LEVEL", "ENDING_TYPE_12");
					mListener.Listener("DeadEnding");
				}

			}

		}


	}

	bool ItemKeyCheck(string _itemKey)
	{
		string invalid1 = "item_1_6_toy_9";
		string invalid2 = "item_1_6_toy_10";

		if (invalid1 == _itemKey || invalid2 == _itemKey)
		{
			return false;
		}
		return true;
	}

}
