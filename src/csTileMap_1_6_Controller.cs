using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Map 1_6, the room puzzle: fish in both bowls, the book in the empty bookcase, the three
/// bookcases set, the flower pushed into place and the penguin doll placed. Each event checks the
/// eight flags and calls Listener("Map_1_6_Set") when all are "Y"; the saved flag lets the
/// octopus hand out the pickaxe. CustomStart puts back what earlier visits changed.
/// </summary>
public class csTileMap_1_6_Controller : csEventTileMapBase
{
	public List<csEvent_1_6_Fishbowl> mFishbowl = new List<csEvent_1_6_Fishbowl>();
	public List<csEvent_1_6_BookCase> mBookCase = new List<csEvent_1_6_BookCase>();
	public List<csEvent_1_6_GetItem> mGetItem = new List<csEvent_1_6_GetItem>();
	public csEvent_1_6_EmptyBookCase mEmptyBookCase;
	public csEvent_1_6_PenguinDoll mPenguinDoll;
	public csEvent_1_6_FlowerSet mFlowerSet;
	// The flower that is pushed to (1, 9): the object mFlowerSet shows.
	public csMoveableObject mFlower;

	public override void CustomStart()
	{
		for(int i = 0; i < mFishbowl.Count; i++)
		{
			if(mInfoController.GetStringData("UsedItemFish" + mFishbowl[i].mIndex_.ToString()) == "Y")
				mFishbowl[i].mFullFish.SetActive(true);
		}

		// Only the looks are put back; each bookcase's toggle starts unset again.
		for(int i = 0; i < mBookCase.Count; i++)
		{
			if(mInfoController.GetStringData("SetBookCase" + mBookCase[i].mIndex_.ToString()) == "Y")
			{
				mBookCase[i].mBookCase[0].SetActive(true);
				mBookCase[i].mBookCase[1].SetActive(false);
			}
		}

		for(int i = 0; i < mGetItem.Count; i++)
		{
			if(mInfoController.GetStringData("Get" + mGetItem[i].mItemKey) == "Y")
			{
				mGetItem[i].mShadowObject.SetActive(false);
				if(mGetItem[i].mItemKey == "item_1_6_book")
				{
					mGetItem[i].gameObject.GetComponent<csTileInfo>().mEnableMove = true;
					mGetItem[i].gameObject.GetComponent<csTileInfo>().mHaveEvent = false;
				}
			}
		}

		if(mInfoController.GetStringData("UsedItem_1_6_Book") == "Y")
			mEmptyBookCase.mFullBookCase.SetActive(true);

		// The doll stays until toy 10 is taken from it.
		if(mInfoController.GetStringData("SetPenguinDoll") == "Y"
			&& mInfoController.GetStringData("GetItem_item_1_6_toy_10") == string.Empty)
			mPenguinDoll.mPenguinDoll.SetActive(true);

		if(mInfoController.GetStringData("UsedItemFlower") == "Y")
		{
			mFlowerSet.mShowFlower.SetActive(true);
			mFlowerSet.gameObject.GetComponent<csTileInfo>().mEnableMove = true;

			// Placed on its end tile, the flower event locks it there again.
			if(mInfoController.GetStringData("SetItemFlower") == "Y")
				mFlower.mCurrentIndex = new Vector2(1, 9);
		}
	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if(_tag == "Map_1_6_Set")
		{
			mInfoController.SetStringData("Map_1_6_Set", "Y");
		}
	}
}
