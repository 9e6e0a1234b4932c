/*
 * Drives the game's services through whole program runs under the test engine, one fact per
 * behaviour, with each run opened and disposed inside a using block. Most tests enter through
 * Start, which steps past the intro to SceneMain. Tests of what lasts from one run to the next
 * keep the first run's PrefsPath and open a second run on it, so the second run reads only what
 * the first one stored. Fixtures build just the scene objects a controller reads, then press
 * buttons or step Engine time. Results are checked against stored strings read back through
 * csPlayerSecure, against labels and against controller counts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Store;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's services: save slots (J2), path-finding (J5), the item table and mixing (J8), hearts
/// (J21, J22), the coin store (J23) and the options (J32).
/// </summary>
public class ServicesTests
{
	/// <summary>A start of the program, on to SceneMain, whose hearts have heard the timer server.</summary>
	static HostRun Start(string prefsPath = null)
	{
		HostRun run = new HostRun(prefsPath);
		// A tenth of a second of engine time is enough for the hand-over, and the assert stops the
		// test here if the scene did not change.
		Engine.Run(0.1f);
		Assert.Equal("SceneMain", Engine.CurrentScene);
		return run;
	}

	static string Saved(string key)
	{
		// Reads the stored value through the csPlayerSecure singleton, so asserts see what was
		// written to the store rather than a controller's own copy.
		return csPlayerSecure.GetInstance().GetString(key);
	}

	// ---- J2: save slots ----

	[Fact]
	public void J2_ASavedSlotLoadsInTheNextStartOfTheProgram()
	{
		// Declared outside the first using block so that the second run can open the same store
		// after the first is disposed.
		string prefs;
		using (HostRun run = Start())
		{
			prefs = run.PrefsPath;
			csGameInfoController info = new GameObject("PlayGameController").AddComponent<csGameInfoController>();
			info.SetStringData("Hero_Name", "Mina");
			info.AddItemCount("item_1_2_cable", "2");
			info.SetItemDisable("item_1_2_cable");
			// Play time goes on for 3.5 seconds before the save, and the saved timer is later read
			// back as "3".
			Engine.Run(3.5f);
			// Saves to slot 2 with map name and position X 4, Y 5; the trailing true goes with the
			// later check that CurrentSaveDataFollowGirl2 is "Y".
			info.SaveData("2", "TileWork_1_2_generated", "4", "5", true);
		}
		using (Start(prefs))
		{
			// The first run's objects are gone, so a new controller is made before loading.
			csGameInfoController info = new GameObject("PlayGameController").AddComponent<csGameInfoController>();
			Assert.True(info.LoadData("2"));
			Assert.Equal("Mina", info.GetStringData("Hero_Name"));
			Assert.Equal("TileWork_1_2_generated 4 5", info.GetStringData("UserCurrentMapName") + " " + info.GetStringData("UserCurrentMapPosX") + " " + info.GetStringData("UserCurrentMapPosY"));
			Assert.Equal("2", info.ItemCount("item_1_2_cable"));
			Assert.False(info.ItemEnableGetState("item_1_2_cable"));
			// GetSavedDataListInfo is indexed by slot number; entry 2 carries the saved map under
			// NAME.
			Assert.Equal("TileWork_1_2_generated", info.GetSavedDataListInfo()[2]["NAME"]);
			Assert.Equal("Y", Saved("CurrentSaveDataFollowGirl2"));
			// The play time resumes from the saved 3 seconds.
			Assert.Equal("3", info.mStrTimer);
			// The timer counts whole seconds: 3 from the save plus 1.5 seconds gives 4.5, shown as
			// "4".
			Engine.Run(1.5f);
			Assert.Equal("4", info.mStrTimer);
		}
	}

	[Fact]
	public void LoadingASlotReplacesWhatWasHeldAndAnUnusedSlotGivesAFreshGame()
	{
		using (Start())
		{
			csGameInfoController info = new GameObject("PlayGameController").AddComponent<csGameInfoController>();
			info.SetStringData("Open_1_2_CenterDoor", "Y");
			info.AddItemCount("item_1_2_cable", "1");
			info.mStrTimer = "42";
			// Slot 1 is filled before the empty slot is tried, so there is held state for the
			// failed load to clear.
			info.SaveData("1", "TileWork_1_2_generated", "1", "1");

			// Slot 2 was never written in this fresh store, so LoadData returns false, yet the
			// door flag, the items and the timer are all reset as for a new game.
			Assert.False(info.LoadData("2"));
			Assert.Equal("", info.GetStringData("Open_1_2_CenterDoor"));
			Assert.Empty(info.GetItemList());
			Assert.Equal("0", info.mStrTimer);
			List<Dictionary<string, string>> slots = info.GetSavedDataListInfo();
			// Slots 0 to 9 are checked and only index 1 has any fields, so the failed load wrote
			// nothing into slot 2.
			Assert.Equal(new[] { 1 }, Enumerable.Range(0, 10).Where(i => slots[i].Count > 0));

			// The values stored before the wipe come back, including the timer of 42 that was set
			// by hand.
			Assert.True(info.LoadData("1"));
			Assert.Equal("Y", info.GetStringData("Open_1_2_CenterDoor"));
			Assert.Equal("1", info.ItemCount("item_1_2_cable"));
			Assert.Equal("42", info.mStrTimer);
		}
	}

	// ---- J5: path-finding ----

	/// <summary>Each step of the path goes to a tile next to the one before.</summary>
	static void AssertWalk(List<string> cells, string from, string to)
	{
		Assert.Equal(from, cells.First());
		Assert.Equal(to, cells.Last());
		for (int i = 1; i < cells.Count; i++)
		{
			int[] a = cells[i - 1].Split(',').Select(int.Parse).ToArray();
			int[] b = cells[i].Split(',').Select(int.Parse).ToArray();
			// The sum of the x and y differences must be exactly 1, so the path has no diagonal
			// steps, no jumps and no tile repeated twice in a row.
			Assert.Equal(1, Math.Abs(a[0] - b[0]) + Math.Abs(a[1] - b[1]));
		}
	}

	[Fact]
	public void J5_APathGoesTileByTileFromStartToTarget()
	{
		using (Start())
		{
			csTileController map = TestGrid.Build(".....", ".....", ".....");
			List<string> cells = TestGrid.Cells(map.FindPath(0, 0, 4, 2));
			AssertWalk(cells, "0,0", "4,2");
			// On an open grid the shortest walk from 0,0 to 4,2 takes 4 + 2 = 6 steps, which is 7
			// cells with the start.
			Assert.Equal(7, cells.Count);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void APathGoesRoundBlockedTilesAndBombsTheShortestWay()
	{
		using (Start())
		{
			// Column 2 is blocked at rows 0 and 1 and holds a bomb at row 2, so row 3 is the only
			// way across.
			csTileController map = TestGrid.Build(
				"..#..",
				"..#..",
				"..B..",
				".....");
			List<string> cells = TestGrid.Cells(map.FindPath(0, 0, 4, 0));
			AssertWalk(cells, "0,0", "4,0");
			Assert.DoesNotContain("2,0", cells);
			Assert.DoesNotContain("2,1", cells);
			Assert.DoesNotContain("2,2", cells);
			// Down 3 to 0,3, right 4 to 4,3 and up 3 to 4,0 makes 10 steps and 11 cells; that is
			// the shortest route only if the bomb tile counts as closed.
			Assert.Equal(11, cells.Count);
		}
	}

	[Fact]
	public void ABlockedOrWalledOffTargetGivesAnEmptyPath()
	{
		using (Start())
		{
			csTileController map = TestGrid.Build(
				".#.#.",
				"...#.");
			// Target 1,0 is itself blocked; TestGrid.FindPath gives null when no answer comes, and
			// Assert.Empty would then throw, so this also checks that an empty list arrived.
			Assert.Empty(map.FindPath(0, 0, 1, 0));
			// Tile 4,1 is open but column 3 is blocked in both rows, which cuts it off from the
			// start.
			Assert.Empty(map.FindPath(0, 0, 4, 1));
		}
	}

	// ---- J8: item table and mixing ----

	/// <summary>The inventory popup with its item buttons, its fields set as in the scene.</summary>
	static csInventoryPopupController Inventory(int buttons)
	{
		csInventoryPopupController inventory = Scenes.Add<csInventoryPopupController>("InventoryPopup");
		for (int i = 0; i < buttons; i++)
			inventory.mItemButtons.Add(Scenes.Add<csInventoryButtonItem>("InventoryItem" + i, inventory.gameObject));
		Wiring.Wire(inventory.gameObject);
		// The popup starts switched off, and each test then opens it with ShowInventory.
		inventory.gameObject.SetActive(false);
		return inventory;
	}

	[Fact]
	public void J8_MixingTheStoneWithTheSlingshotInTheInventoryGivesTheLoadedSlingshot()
	{
		using (Start())
		{
			csGameInfoController info = new GameObject("PlayGameController").AddComponent<csGameInfoController>();
			info.AddItemCount("item_1_1_7_slingshot", "1");
			info.AddItemCount("item_1_1_8_stone", "1");
			// Three buttons for two items; the asserts below show button 0 holding the slingshot
			// and button 1 the stone.
			csInventoryPopupController inventory = Inventory(3);
			inventory.ShowInventory();

			inventory.mItemButtons[1].ButtonAction();
			Assert.Equal("Stone: A stone.", inventory.mItemNameLabel.text + ": " + inventory.mItemDescLabel.text);
			// Mix is pressed with the stone chosen, and the slingshot is chosen next, so the stone
			// is the item taken to the mix.
			inventory.ButtonActionMix();
			inventory.mItemButtons[0].ButtonAction();

			// Both inputs are used up and only the result item is left in the list.
			Assert.Equal(new[] { "item_1_1_4_sae_chong" }, info.GetItemList().Keys);
			Assert.Equal("Loaded slingshot", inventory.mItemNameLabel.text);
			Assert.Equal("You put the stone in the slingshot.", inventory.mItemDescLabel.text);
		}
	}

	[Fact]
	public void EveryMixWorksBothWaysRoundAndItsItemsAreMarkedForMixing()
	{
		using (Start())
		{
			csItemTableController table = csItemTableController.GetInstance();
			string[][] pairs =
			{
				new[] { "item_1_1_7_slingshot", "item_1_1_8_stone", "item_1_1_4_sae_chong" },
				new[] { "item_6_6_deep_water_room_key_body", "item_6_8_deep_water_room_key_head", "item_6_8_deep_water_room_key" },
			};
			foreach (string[] p in pairs)
				for (int i = 0; i < 2; i++)
				{
					MixItemInfo mix = table.GetMixItemInfo(p[i]);
					Assert.Equal(p[1 - i] + " " + p[2], mix.mMixItemKey + " " + mix.mResultItemKey);
					Assert.Equal("MIX", table.GetItemInfoKey(p[i]).mEventType);
				}
			// An item with no mix gives null mix info and an empty event type, not "MIX".
			Assert.Null(table.GetMixItemInfo("item_1_2_cable"));
			Assert.Equal("", table.GetItemInfoKey("item_1_2_cable").mEventType);
		}
	}

	[Fact]
	public void AWrongPairOrAnItemThatDoesNotMixChangesNothing()
	{
		using (Start())
		{
			csGameInfoController info = new GameObject("PlayGameController").AddComponent<csGameInfoController>();
			info.AddItemCount("item_1_1_7_slingshot", "1");
			info.AddItemCount("item_1_2_cable", "1");
			csInventoryPopupController inventory = Inventory(2);
			inventory.ShowInventory();

			// The slingshot with the cable: the cable is only chosen.
			inventory.mItemButtons[0].ButtonAction();
			inventory.ButtonActionMix();
			// After Mix a pair that does not combine just moves the choice to the item pressed.
			inventory.mItemButtons[1].ButtonAction();
			Assert.Equal("Cable", inventory.mItemNameLabel.text);
			// The cable mixes with nothing: the slingshot is only chosen.
			inventory.ButtonActionMix();
			inventory.mItemButtons[0].ButtonAction();
			Assert.Equal("Slingshot", inventory.mItemNameLabel.text);

			// Both counts stay at 1, and no result item is added.
			Assert.Equal("1 1", info.ItemCount("item_1_1_7_slingshot") + " " + info.ItemCount("item_1_2_cable"));
			Assert.Equal(2, info.GetItemList().Count);
		}
	}

	[Fact]
	public void EveryItemTheCodeNamesHasARowWithANameAndADescription()
	{
		string src = AppContext.BaseDirectory;
		// Climbs from the test's output folder until a parent holds src/Game.csproj, so the scan
		// reads the game's sources.
		while (!File.Exists(Path.Combine(src, "src", "Game.csproj")))
			src = Path.GetDirectoryName(src.TrimEnd(Path.DirectorySeparatorChar));
		// Item keys written whole in the code; "_mix" keys are messages, keys ending in "_" prefixes.
		List<string> keys = Directory.GetFiles(Path.Combine(src, "src"), "*.cs")
			.SelectMany(f => Regex.Matches(File.ReadAllText(f), "\"(item_[0-9][A-Za-z0-9_]*)\"").Select(m => m.Groups[1].Value))
			.Where(k => !k.EndsWith("_") && !k.EndsWith("_mix")).Distinct().ToList();
		// Requiring more than 40 keys stops a broken search or pattern from passing by checking
		// almost nothing.
		Assert.True(keys.Count > 40);
		using (Start())
		{
			foreach (string key in keys)
			{
				PlayerItemInfo item = csItemTableController.GetInstance().GetItemInfoKey(key);
				Assert.True(item != null, key + " has no row");
				// A name equal to its key, or a description still holding "_desc", means the row's
				// text did not turn into words.
				Assert.NotEqual(key, item.mItemName);
				Assert.DoesNotContain("_desc", item.mItemDesc);
			}
		}
	}

	// ---- J21: hearts over time ----

	[Fact]
	public void J21_AHeartComesBackEveryTenMinutesUpToFive()
	{
		using (Start())
		{
			csHeartInfoManager hearts = csHeartInfoManager.GetInstance();
			// Five hearts go down to four, which starts the ten-minute countdown.
			hearts.SubHeartCount("1");
			// A pause saves the countdown; the focus got back later keeps it running on.
			hearts.gameObject.SendMessage("OnApplicationPause");
			// Three hundred seconds pass while paused; with the focus back, 299 more seconds leave
			// four hearts and one more second gives five, 600 seconds in all.
			Engine.Run(300);
			hearts.gameObject.SendMessage("OnApplicationFocus");
			Engine.Run(299);
			Assert.Equal("4", hearts.GetHeartCount());
			Engine.Run(1);
			Assert.Equal("5", hearts.GetHeartCount());
			// Full: the countdown holds and no heart is added.
			Engine.Run(601);
			Assert.Equal("5", hearts.GetHeartCount());
			// Once the hearts are full the countdown stays at its full 600 seconds.
			Assert.Equal("600", hearts.GetChargeCount());
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void TheHeartCountdownIsKeptOverAQuitWithTheTimerServerOutOfReach()
	{
		string prefs;
		using (HostRun run = Start())
		{
			prefs = run.PrefsPath;
			// Five hearts less two leaves three, and the following 590 seconds leave about 10
			// seconds of the countdown.
			csHeartInfoManager.GetInstance().SubHeartCount("2");
			Engine.Run(590);
		}
		// The quit kept the countdown; the next start takes it up again as it gets the focus.
		using (new HostRun(prefs))
		{
			WWW.HostMap.Remove("timer.example");
			Engine.Run(0.1f);
			int left = int.Parse(Saved("QuitTime"));
			// About 600 − 590 = 10 seconds are left; the range allows for rounding to whole
			// seconds and for frame steps.
			Assert.InRange(left, 9, 11);
			csHeartInfoManager hearts = csHeartInfoManager.GetInstance();
			// The two checks put the fourth heart within about a second of the stored time left,
			// counted from this run's start.
			Engine.Run(left - 1.5f);
			Assert.Equal("3", hearts.GetHeartCount());
			Engine.Run(1);
			Assert.Equal("4", hearts.GetHeartCount());
		}
	}

	[Fact]
	public void TimeAwayFromTheServerClockGivesItsHeartsCappedAtFive()
	{
		using (Start())
		{
			csHeartInfoManager hearts = csHeartInfoManager.GetInstance();
			// Five less four leaves one heart.
			hearts.SubHeartCount("4");
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			// 25 minutes away: two hearts, and 5 of the next 10 minutes already gone.
			csPlayerSecure.GetInstance().SetString("CurrentTimerFromServer", (now - 1500).ToString());
			hearts.ServerTimeRefresh();
			Engine.Run(0.5f);
			Assert.Equal("3", hearts.GetHeartCount());
			Assert.InRange(int.Parse(hearts.GetChargeCount()), 295, 300);
			// A day away fills the hearts to five and no more.
			csPlayerSecure.GetInstance().SetString("CurrentTimerFromServer", (now - 86400).ToString());
			hearts.ServerTimeRefresh();
			Engine.Run(0.5f);
			Assert.Equal("5", hearts.GetHeartCount());
			Assert.Empty(Engine.Errors);
		}
	}

	// ---- J22: hearts for gold ----

	/// <summary>The hearts page of the store, with the not-enough message and the store's tabs.</summary>
	static csHeartBaseController HeartShop()
	{
		csCashShopSecondLayerController message = Scenes.Add<csCashShopSecondLayerController>("CashShopSecondLayer");
		message.mMessageaLabel = Scenes.Add<UILabel>("Message", message.gameObject);
		message.gameObject.SetActive(false);
		csCashStorePopupController store = Scenes.Add<csCashStorePopupController>("CashStorePopup");
		for (int i = 0; i < 2; i++)
			store.mTabPage.Add(Scenes.Obj("Tab" + i, store.gameObject));
		store.mMessageControllerLayer = message;
		store.gameObject.SetActive(false);
		csHeartBaseController shop = Scenes.Add<csHeartBaseController>("HeartBase");
		shop.mMessageControllerLayer = message;
		shop.mPopupController = store;
		// The store and the hearts page share one message layer, so the OK on it can lead on to
		// the store.
		return shop;
	}

	/// <summary>A shop button that sends TRYBUY+index to the listener.</summary>
	static csDefaultButtonListener Button(csEventReceiver listener, string index)
	{
		csDefaultButtonListener button = Scenes.Add<csDefaultButtonListener>("BuyButton" + index, listener.gameObject);
		button.mListener = listener;
		button.mIndex = index;
		return button;
	}

	[Fact]
	public void GoldShortOfThePriceBuysNothingAndOffersTheGoldStore()
	{
		using (Start())
		{
			csCashItemInfoManager.GetInstance().AddItemCount("CURRENT_PLAYER_GOLD", "6999");
			csHeartBaseController shop = HeartShop();
			// Presses buy button 4 with 6999 coins, which is not enough: coins and hearts (5) stay
			// as they were.
			Button(shop, "4").ButtonAction();
			Assert.Equal("6999 5", Saved("CURRENT_PLAYER_GOLD") + " " + csHeartInfoManager.GetInstance().GetHeartCount());
			Assert.Equal("Not enough coins. Go to the coin store?", GameObject.Find("CashShopSecondLayer/Message").GetComponent<UILabel>().text);

			// GameObject.Find only finds active objects, so these asserts mean that Tab1 is shown,
			// Tab0 is hidden and the message layer is closed.
			shop.mMessageControllerLayer.ButtonActionOk();
			Assert.NotNull(GameObject.Find("CashStorePopup/Tab1"));
			Assert.Null(GameObject.Find("CashStorePopup/Tab0"));
			Assert.Null(GameObject.Find("CashShopSecondLayer"));
		}
	}

	// ---- J23: coins for money ----

	[Fact]
	public void J23_ACoinPackThatTheStoreDoesNotPayForAddsNoCoins()
	{
		using (Start())
		{
			csChargeBaseController charge = Scenes.Add<csChargeBaseController>("ChargeBase");
			// No payment was set up, so the pack adds nothing and the coins stay at "0".
			Button(charge, "0").ButtonAction();
			Assert.Equal("0", csCashItemInfoManager.GetInstance().GetItemCount("CURRENT_PLAYER_GOLD"));
		}
	}

	[Fact]
	public void APaidCoinPackAddsItsCoinsOnceAndTheNextIsRefusedAgain()
	{
		using (Start())
		{
			csCashItemInfoManager.GetInstance().AddItemCount("CURRENT_PLAYER_GOLD", "500");
			csChargeBaseController charge = Scenes.Add<csChargeBaseController>("ChargeBase");
			Dictionary<string, string> pack = new Dictionary<string, string> { { "RESULT", "3" } };
			// Only the next purchase is paid, which is why the second call below adds nothing.
			InAppStore.PayNextPurchaseForTest();
			charge.Listener("ButtonActionListener", pack);
			// 500 coins held plus pack 3 gives 10500, so the pack adds 10000.
			Assert.Equal("10500", Saved("CURRENT_PLAYER_GOLD"));
			charge.Listener("ButtonActionListener", pack);
			Assert.Equal("10500", Saved("CURRENT_PLAYER_GOLD"));
		}
	}

	// ---- J32: options ----

	[Fact]
	public void J32_TheOptionsSwitchedOffShowOffInTheNextStart()
	{
		string prefs;
		using (HostRun run = Start())
		{
			prefs = run.PrefsPath;
			// The options are written straight to the store, as the options page would leave them,
			// before the next start reads them.
			csPlayerSecure.GetInstance().SetString("BGM_AudioOption", "N");
			csPlayerSecure.GetInstance().SetString("Effect_AudioOption", "Y");
			csPlayerSecure.GetInstance().SetString("VibrationOption", "N");
		}
		using (Start(prefs))
		{
			GameObject.Find("MainMessageSet").GetComponent<csMainMessageSet>().Setting();
			Func<string, string> state = name => GameObject.Find(name).GetComponent<Animator>().currentState;
			Assert.Equal("OffDefault", state("BGMButton"));
			// An option left on ("Y") sets no animator state, which leaves it empty.
			Assert.Equal("", state("EffectButton"));
			Assert.Equal("OffDefault", state("VibrationButton"));
		}
	}
}
