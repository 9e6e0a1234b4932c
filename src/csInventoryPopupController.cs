using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The inventory popup: the held items on csInventoryButtonItem buttons, the chosen item's name and
/// description, mixing two items, using the chosen item on the tile the player faces, and saving
/// to slot "0".
/// </summary>
public class csInventoryPopupController : csEventReceiver
{
	public List<csInventoryButtonItem> mItemButtons = new List<csInventoryButtonItem>();
	public UILabel mItemNameLabel;
	public UILabel mItemDescLabel;
	public GameObject mSaveButton;

	private csPlayGameController mPlayController;
	private csGameInfoController mInfoController;
	private List<string> mItemKeys = new List<string>();
	private int mSelectIndex = -1;
	// Set by the Mix button: the next item chosen is mixed with the selected one.
	private bool mMixMode = false;

	public void ShowInventory()
	{
		GameObject playObject = GameObject.Find("PlayGameController");
		mPlayController = playObject.GetComponent<csPlayGameController>();
		mInfoController = playObject.GetComponent<csGameInfoController>();

		mSelectIndex = -1;
		mMixMode = false;
		gameObject.SetActive(true);
		RefreshItems();
	}

	/// <summary>
	/// One button per held item, in the order of the item list; buttons beyond it are hidden.
	/// </summary>
	void RefreshItems()
	{
		Dictionary<string, string> items = mInfoController.GetItemList();
		mItemKeys = new List<string>(items.Keys);

		for(int i = 0; i < mItemButtons.Count; ++i)
		{
			csInventoryButtonItem button = mItemButtons[i];
			button.gameObject.SetActive(i < mItemKeys.Count);
			if(i >= mItemKeys.Count)
			{
				continue;
			}
			button.mItemInfo = csItemTableController.GetInstance().GetItemInfoKey(mItemKeys[i]);
			button.mItemNameLabel.text = button.mItemInfo.mItemName;
			button.mItemCountLabel.text = items[mItemKeys[i]];
			button.mCurrentIndex = i.ToString();
			button.mControllerListener = this;
			button.ItemIsSelected(i == mSelectIndex);
		}

		if(mSelectIndex >= 0)
		{
			PlayerItemInfo info = csItemTableController.GetInstance().GetItemInfoKey(mItemKeys[mSelectIndex]);
			mItemNameLabel.text = info.mItemName;
			mItemDescLabel.text = info.mItemDesc;
		}
		else
		{
			mItemNameLabel.text = string.Empty;
			mItemDescLabel.text = string.Empty;
		}
	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		if(_tag == "InventoyButtonClick")
		{
			AudioController.Play("sound_0_09_ui_click");
			int index = int.Parse(_info["INDEX"]);
			if(mMixMode)
			{
				MixItem(index);
			}
			else
			{
				mSelectIndex = index;
				RefreshItems();
			}
		}
	}

	/// <summary>
	/// Only an item marked MIX in the item table can be mixed.
	/// </summary>
	public void ButtonActionMix()
	{
		if(mSelectIndex < 0)
		{
			return;
		}
		AudioController.Play("sound_0_09_ui_click");
		PlayerItemInfo info = csItemTableController.GetInstance().GetItemInfoKey(mItemKeys[mSelectIndex]);
		mMixMode = (info.mEventType == "MIX");
	}

	/// <summary>
	/// When _index is the selected item's partner, one of each becomes the mix result, which is
	/// then selected and its message shown; any other choice only selects _index.
	/// </summary>
	void MixItem(int _index)
	{
		mMixMode = false;
		string first = mItemKeys[mSelectIndex];
		string second = mItemKeys[_index];
		MixItemInfo mix = csItemTableController.GetInstance().GetMixItemInfo(first);

		if(mix == null || mix.mMixItemKey != second)
		{
			mSelectIndex = _index;
			RefreshItems();
			return;
		}

		mInfoController.SubItemCount(first, "1");
		mInfoController.SubItemCount(second, "1");
		mInfoController.AddItemCount(mix.mResultItemKey, "1");

		mSelectIndex = new List<string>(mInfoController.GetItemList().Keys).IndexOf(mix.mResultItemKey);
		RefreshItems();
		mItemDescLabel.text = mix.mResultMessage;
	}

	/// <summary>
	/// Closes the popup and sends ITEMUSE with the chosen item to the event of the tile the player
	/// faces; nothing happens there when that tile has no event.
	/// </summary>
	public void ButtonActionUse()
	{
		if(mSelectIndex < 0)
		{
			return;
		}
		string itemKey = mItemKeys[mSelectIndex];
		ButtonActionClose();

		csCharacterController charController = mPlayController.mPlayerObject.GetComponent<csCharacterController>();
		GameObject facedTile = null;
		charController.mCurrentPlayerTile.GetComponent<csTileInfo>().mFriendTiles.TryGetValue(charController.mCurrCharDirection, out facedTile);
		if(facedTile == null)
		{
			return;
		}
		csItemHaveEvent tileEvent = facedTile.GetComponent<csItemHaveEvent>();
		if(tileEvent != null)
		{
			Dictionary<string, string> info = new Dictionary<string, string>();
			info.Add("ITEM", itemKey);
			tileEvent.Listener("ITEMUSE", info);
		}
	}

	/// <summary>
	/// Saves to slot "0": the current map and the player's tile, or, in the lift room, the floor
	/// it leads back to; with the followers.
	/// </summary>
	public void ButtonActionSave()
	{
		if(!mSaveButton.activeSelf)
		{
			return;
		}
		AudioController.Play("sound_0_09_ui_click");

		string mapName = mInfoController.GetStringData("UserCurrentMapName");
		string posX = mInfoController.GetStringData("UserCurrentMapPosX");
		string posY = mInfoController.GetStringData("UserCurrentMapPosY");
		if(mapName == mPlayController.mCurrentMapString)
		{
			Vector2 index = mPlayController.mPlayerObject.GetComponent<csCharacterController>().mCurrentIndex;
			posX = ((int)index.x).ToString();
			posY = ((int)index.y).ToString();
		}

		Dictionary<string, string> infoX = new Dictionary<string, string>();
		Dictionary<string, string> infoY = new Dictionary<string, string>();
		string whoFirst = string.Empty;
		if(mPlayController.mBreadManObject != null && mInfoController.GetStringData("FollowBread") == "Y")
		{
			csCharacterFollow bread = mPlayController.mBreadManObject.GetComponent<csCharacterFollow>();
			infoX["BreadCurrentMapPosX"] = ((int)bread.mCurrentIndex.x).ToString();
			infoY["BreadCurrentMapPosY"] = ((int)bread.mCurrentIndex.y).ToString();
			if(bread.mFirst)
			{
				whoFirst = "Bread";
			}
		}
		if(mPlayController.mGirlObject != null && mInfoController.GetStringData("FollowGirl") == "Y")
		{
			csCharacterFollow girl = mPlayController.mGirlObject.GetComponent<csCharacterFollow>();
			infoX["GirlCurrentMapPosX"] = ((int)girl.mCurrentIndex.x).ToString();
			infoY["GirlCurrentMapPosY"] = ((int)girl.mCurrentIndex.y).ToString();
			if(whoFirst == string.Empty)
			{
				whoFirst = "Girl";
			}
		}

		mInfoController.SaveData("0", mapName, posX, posY,
		                         mInfoController.GetStringData("FollowGirl") == "Y",
		                         mInfoController.GetStringData("FollowSubboy") == "Y",
		                         infoX, infoY, whoFirst);
	}

	public void ButtonActionClose()
	{
		AudioController.Play("sound_0_09_ui_click");
		mMixMode = false;
		gameObject.SetActive(false);
		mPlayController.ShowKeyPad();
	}

	public void ShowSaveButton()
	{
		mSaveButton.SetActive(true);
	}

	public void HideSaveButton()
	{
		mSaveButton.SetActive(false);
	}
}
