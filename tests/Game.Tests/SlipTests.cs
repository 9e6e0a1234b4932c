/*
 * Checks single behaviours by building only the objects each one needs on a fresh engine and an
 * empty PlayerPrefs file. Only the toy test runs the whole program through HostRun scripts. xUnit
 * makes a new instance for each fact, so each test gets its own prefs file and a reset engine, and
 * Dispose removes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each mended slip: each fails on the first commit's line.
/// </summary>
public class SlipTests : IDisposable
{
	readonly string mPrefs = Path.GetTempFileName();

	public SlipTests()
	{
		// GetTempFileName creates the file, so it is deleted again so that each test starts with
		// no stored prefs.
		File.Delete(mPrefs);
		PlayerPrefs.FilePath = mPrefs;
		Engine.Reset();
		// Clearing the singleton keeps costume state from passing from one test to the next.
		csCustomizeInfoManger._instance = null;
	}

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(mPrefs);
	}

	[Fact]
	public void SavingKeepsTheFollowersYPositions()
	{
		csGameInfoController info = new GameObject("PlayGameController").AddComponent<csGameInfoController>();
		// Follower X and Y positions are passed in separate maps, and the test checks that the Y
		// value comes back after a load into a second controller.
		info.SaveData("0", "TileWork_2_3_generated", "4", "5", false, false,
		              new Dictionary<string, string> { { "GirlCurrentMapPosX", "6" } },
		              new Dictionary<string, string> { { "GirlCurrentMapPosY", "7" } }, "Girl");

		csGameInfoController loaded = new GameObject("Loaded").AddComponent<csGameInfoController>();
		loaded.LoadData("0");
		Assert.Equal("7", loaded.GetStringData("GirlCurrentMapPosY"));
	}

	[Fact]
	public void DoingNothingAtTheToyLeavesIt()
	{
		// The toy's event is the only one of map 4_7 without a tile of its own: row 1, x 1.
		using (HostRun run = new HostRun())
		{
			run.SaveSlot("4_7", 1, 2);
			run.Run("wait 1", "scene ScenePlayGame", "wait 1", "press UP", "release", "tap mGamePadController ButtonAction_A", "wait 1",
			        "tap mMessagePopupController MessageButtonAction", "wait 1");
			// Choice 1 is the do-nothing answer: the toy's text must not show and no toy item is
			// given.
			string screen = run.Run("tap PlayGameController ButtonActionChoice1", "wait 1");
			Assert.DoesNotContain("text_4_7_1", screen);
			Assert.Equal("0", GameObject.Find("PlayGameController").GetComponent<csGameInfoController>().ItemCount("item_4_7_toy_10"));
			// The next A press brings up text_4_5_3, so play goes on after the choice.
			Assert.Contains("label mMessageLabel: text_4_5_3", run.Run("tap mGamePadController ButtonAction_A", "wait 1"));
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void CostumeZeroBoughtOnceIsNotChargedAgainOnTheNextOpening()
	{
		PlayerPrefs.SetString("CURRENT_PLAYER_GOLD", "100000");
		OpenCustomize().Button1();
		// 100000 − 50000 leaves 50000, so costume zero costs 50000.
		Assert.Equal("50000", PlayerPrefs.GetString("CURRENT_PLAYER_GOLD"));

		// A new popup on the same stored prefs must see the costume as already bought.
		OpenCustomize().Button1();
		Assert.Equal("50000", PlayerPrefs.GetString("CURRENT_PLAYER_GOLD"));
	}

	static csPopupCustomizeBuy OpenCustomize()
	{
		csPopupCustomizeBuy popup = new GameObject("PopupCustomizeBuy").AddComponent<csPopupCustomizeBuy>();
		for (int i = 0; i < 10; i++)
			popup.mPriceButton.Add(new GameObject("Price" + i).AddComponent<UIButton>());
		// One engine step runs the popup's Start once its ten price buttons are in place.
		Engine.Step();
		return popup;
	}

	[Fact]
	public void TogglingALockDigitOffRemovesIt()
	{
		csPopupPassword popup = new GameObject("PopupPassword").AddComponent<csPopupPassword>();
		for (int i = 0; i < 10; i++)
			popup.mLockCover.Add(new GameObject("Lock" + i).AddComponent<UIButton>());
		foreach (UIButton cover in popup.mLockCover)
			cover.normalSprite = "ui_lock_cover_1";
		popup.ShowPassWordPopup(4, null, "LOCK", 2);

		popup.ButtonAction1();
		popup.ButtonAction2();
		// Pressing digits 1, 2, 1 turns digit 1 on and off again, leaving "2", and cover 1 goes
		// back to its first sprite.
		popup.ButtonAction1();
		Assert.Equal("2", popup.mStrPassWord);
		Assert.Equal("ui_lock_cover_1", popup.mLockCover[1].normalSprite);
	}

	[Fact]
	public void TheShopButtonBuysWater()
	{
		PlayerPrefs.SetString("CURRENT_PLAYER_ZEM", "20");
		csPopupWater water = new GameObject("PopupWater").AddComponent<csPopupWater>();
		csDefaultButtonListener button = new GameObject("BuyButton").AddComponent<csDefaultButtonListener>();
		button.mListener = water;

		// The button has no index set, and pressing it buys one water, spending all 20.
		button.ButtonAction();
		Assert.Equal(1, csWaterInfoManager.GetInstance().GetCurrentWaterCount());
		Assert.Equal("0", PlayerPrefs.GetString("CURRENT_PLAYER_ZEM"));
	}

	[Fact]
	public void AStoryTypesItsTextAndTurnsToTheNextPage()
	{
		csStoryPopupController story = new GameObject("StoryPopup").AddComponent<csStoryPopupController>();
		story.mLabel = new GameObject("Label").AddComponent<UILabel>();
		story.mSpriteObject1 = new GameObject("Sprite1");
		story.mSpriteObject2 = new GameObject("Sprite2");
		story.mSpriteObject2.AddComponent<UISprite>();
		List<StoryData> pages = new List<StoryData> { StoryData.CreateStoryData("UI_EndingImage_1", "page_1"),
		                                              StoryData.CreateStoryData("UI_EndingImage_1", "page_2") };
		pages[0].mMessageContainer.Add("Hello");
		pages[1].mMessageContainer.Add("World");

		story.ShowUserMessagePopup(pages);
		// One second of engine time lets the page's text finish typing.
		Engine.Run(1);
		Assert.Equal("Hello", story.mLabel.text);

		// Moves to the second page, which also changes the sprite on mSpriteObject2.
		story.MessageButtonAction();
		Engine.Run(1);
		Assert.Equal("World", story.mLabel.text);
		Assert.Equal("page_2", story.mSpriteObject2.GetComponent<UISprite>().spriteName);
	}
}
