/*
 * Map 2_9 events: a door opened by item_2_9_3page_key, and breakable rocks. Mining a visible rock
 * hides it and may, by random rolls, mark a coin or arm a trap; it then either makes the tile
 * walkable with a 50-gold coin or reveals a hidden item that a second mining picks up. Later
 * passes over the tile fire a one-time tile event, collect the coin or spring the trap through
 * mListener.
 */
using System.Collections.Generic;
using UnityEngine;

public class csEvent_2_9_Door : csEventObjectBase
{

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "ACTION")
		{
			string openDoor = mInfoController.GetStringData("Map_2_9_OpenDoor");
			Debug.Log("Map_2_9_Door ==" + openDoor);
			if (openDoor == string.Empty)
			{
				mPlayController.ShowMessagePopup(LO.SysString("sys_event_close"), this, string.Empty);
			}
		}

		else if (_tag == "ITEMUSE")
		{
			string item = _info["ITEM"];

			if (item == "item_2_9_3page_key")
			{
				gameObject.GetComponent<csItemHaveEvent>().mEventType = "DOOR";

				mInfoController.SetStringData("Map_2_9_OpenDoor", "Y");
				mInfoController.SubItemCount("item_2_9_3page_key", "1");
			}
		}
	}

}

public class csEvent_2_9_Mineral : csEventObjectBase
{

	public GameObject mMineralObject;

	public bool mGetItem;
	public GameObject mGetItemObject;

	public bool mPassTileEvent;

	public csEventReceiver mListener;

	public GameObject mCoinObject;

	public bool mTrapAction;//덫작동

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "Mineral")
		{
			if (mMineralObject.activeSelf)
			{
				AudioController.Play("sound_2_125_sampleuser_pickaxe_mining_stone");

				// -1 is the no-roll value; a tile with a pass event skips both rolls.
				int coinRoll = -1;
				int trapRoll = -1;

				if (!mPassTileEvent)
				{
					// The int overload of Random.Range excludes its upper bound, so this yields 0
					// to 2, giving a one-in-three chance of a coin.
					coinRoll = Random.Range(0, 3);

					// Trap rolls happen only when no hidden item sits under the rock and the tile
					// has no pass event; trapRoll otherwise stays -1 and never matches.
					if (mGetItemObject == null)
					{
						trapRoll = Random.Range(0, 100);

					}

				}

				if (coinRoll == 0)
				{
					gameObject.GetComponent<csTileInfo>().mCoinItem = true;

				}

				// trapRoll is 0 to 99, so these six values give a 6% trap chance; -1 never
				// matches.
				if (trapRoll == 10 || trapRoll == 23 || trapRoll == 34 || trapRoll == 56 || trapRoll == 70 || trapRoll == 92)
				{
					mTrapAction = true;
					// mListener is replaced by the map container's receiver, and later PASSTILE
					// calls use that receiver.
					mListener = mPlayController.mMapContainer.GetComponent<csEventReceiver>();

					GameObject image = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Trap_HallImage");

					image.transform.parent = mListener.gameObject.transform;
					image.transform.position = gameObject.transform.position;

				}

				mMineralObject.SetActive(false);

				// With no hidden item, the coin is spawned on the map container with price 50 if
				// mCoinItem is set, either by this roll or earlier on the tile.
				if (!mGetItem)
				{
					csTileInfo tile = gameObject.GetComponent<csTileInfo>();
					tile.mEnableMove = true;

					if (tile.mCoinItem)
					{
						mCoinObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("Item_Coin_Base");
						tile.mCoinPrice = "50";

						mCoinObject.transform.parent = mPlayController.mMapContainer.transform;
						mCoinObject.transform.position = gameObject.transform.position;
					}
				}

				else
				{
					mGetItemObject.SetActive(true);
				}
			}
			else
			{
				// Mining a rock that is already cleared collects the revealed item once; mGetItem
				// is then cleared, so a third mining does nothing.
				if (mGetItemObject != null && mGetItem)
				{

					if (mGetItemObject.name == "f1_2_chip")
					{
						mPlayController.ShowMessagePopup(LO.String("text_2_9_36"), this, string.Empty);
						mInfoController.AddItemCount("item_1_2_memory_chip", "1");
						mGetItem = false;
						mGetItemObject.SetActive(false);

						csTileInfo tile = gameObject.GetComponent<csTileInfo>();
						tile.mEnableMove = true;

						mInfoController.SetStringData("GetItem_2_9_Chip", "Y");

					}

					else
					{
						mPlayController.ShowMessagePopup(LO.String("text_2_9_1"), this, string.Empty);
						mInfoController.AddItemCount("item_2_9_3page_key", "1");
						mGetItem = false;
						mGetItemObject.SetActive(false);
						csTileInfo tile = gameObject.GetComponent<csTileInfo>();
						tile.mEnableMove = true;

						mInfoController.SetStringData("GetItem_2_9_3page_key", "Y");
					}

				}

			}
		}

		else if (_tag == "PASSTILE")
		{
			if (mPassTileEvent)
			{
				// The object named EVENT_object_name_5_2 sends its own tag; the pass event is then
				// cleared, so it fires only once.
				if (gameObject.name == "EVENT_object_name_5_2")
				{
					mListener.Listener("TileEvent_1");
				}
				else
				{
					mListener.Listener("TileEvent");
				}

				mPassTileEvent = false;
			}

			else
			{
				if (mCoinObject != null)
				{
					csCashItemInfoManager.GetInstance().AddItemCount("CURRENT_PLAYER_GOLD", "50");
					Destroy(mCoinObject);
				}

			}

			// This check runs after either branch, so the trap fires on every pass while
			// mTrapAction is set.
			if (mTrapAction)
			{
				mListener.Listener("TrapAction");
			}
		}

	}

}
