using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs played through the host's scenes as a player would: costumes, ending food and
/// endings (J16-J20, J33), the shop (J22-J25), the bomb game (J26, J27), coins (J28), monsters
/// and the invincibility switch (J29, J36), the diary (J34); and the rules under them.
/// </summary>
public class GameJobsTests
{
	static string Saved(string key)
	{
		return csPlayerSecure.GetInstance().GetString(key);
	}

	static void Save(string key, string value)
	{
		csPlayerSecure.GetInstance().SetString(key, value);
	}

	static HostRun Run()
	{
		HostRun run = new HostRun();
		run.Run("wait 0.1");
		return run;
	}

	/// <summary>Continues save slot "0" on a map: the player on tile x,y; flags and items as XML elements.</summary>
	static string Play(HostRun run, string map, int x, int y, string flags = "", string items = "")
	{
		run.SaveSlot(map, x, y, flags, items);
		return run.Run("scene ScenePlayGame", "wait 1");
	}

	/// <summary>Plays the map with the player below the tile of event T, turned to face it.</summary>
	static string Face<T>(HostRun run, string map, string flags = "", string items = "") where T : Component
	{
		Play(run, map, 1, 2, flags, items);
		int x = Engine.Objects.Select(o => o.GetComponent<T>()).First(e => e != null).GetComponent<csTileInfo>().mTileIndexX;
		Play(run, map, x, 2, flags, items);
		return run.Run("press UP", "release");
	}

	static csCharacterController Player()
	{
		return GameObject.Find("Player").GetComponent<csCharacterController>();
	}

	/// <summary>Taps through the messages until the screen shows the text (for at most max seconds).</summary>
	static string Until(HostRun run, string text, int max)
	{
		string screen = run.Run();
		for (int i = 0; i < max && !screen.Contains(text); i++)
			screen = run.Run(GameObject.Find("mMessagePopupController") != null ? "tap mMessagePopupController MessageButtonAction" : "wait 0.5", "wait 0.5");
		return screen;
	}

	// ---- J16: costumes ----

	[Fact]
	public void J16_GoldBuysACostumeInTheSpecialRoomAndThePlayerWearsIt()
	{
		using (HostRun run = Run())
		{
			Save("CURRENT_PLAYER_GOLD", "60000");
			Face<csEvent_4_9_ShowCustomize>(run, "4_9");
			run.Run("tap mGamePadController ButtonAction_A");
			Assert.NotNull(GameObject.Find("mCustomize"));

			run.Run("tap mCustomize Button1", "tap mCustomize ButtonClose");
			Assert.Equal("10000", Saved("CURRENT_PLAYER_GOLD"));
			Assert.Equal("0 0", Saved("PlayerClothes_0") + " " + Saved("PlayerCurrentAcc"));
			Assert.Null(GameObject.Find("mCustomize"));
		}
	}

	[Fact]
	public void GoldShortOfACostumeBuysNothingAndTheStoreItLeadsToRefusesAnUnpaidCoinPack()
	{
		using (HostRun run = Run())
		{
			Save("CURRENT_PLAYER_GOLD", "49999");
			Face<csEvent_4_9_ShowCustomize>(run, "4_9");
			string screen = run.Run("tap mGamePadController ButtonAction_A", "tap mCustomize Button1");
			Assert.Equal("49999", Saved("CURRENT_PLAYER_GOLD"));
			Assert.Equal(" 11", Saved("PlayerClothes_0") + " " + Saved("PlayerCurrentAcc"));
			Assert.Contains("label mMessageaLabel: Not enough coins. Go to the coin store?", screen);

			// OK leads to the gold page, where the store refuses the pack (J23).
			run.Run("tap mMessageControllerLayer ButtonActionOk");
			Assert.NotNull(GameObject.Find("GoldPage"));
			Assert.Null(GameObject.Find("HeartPage"));
			screen = run.Run("tap GoldPageBuy0 ButtonAction", "wait 1");
			Assert.Equal("49999", Saved("CURRENT_PLAYER_GOLD"));
			Assert.Contains("label mMessageLabel: The purchase was not paid. No coins were added.", screen);
		}
	}

	// ---- J17, J18: ending food and the ending it chooses ----

	[Fact]
	public void J17_GoldBuysEndingFoodOnceInTheChickenShop()
	{
		using (HostRun run = Run())
		{
			Save("CURRENT_PLAYER_GOLD", "30000");
			Face<csEvent_4_8_ShowChicken>(run, "4_8");
			string screen = run.Run("tap mGamePadController ButtonAction_A", "tap mChickenPopup Chicken_1", "wait 1");
			Assert.Equal("20000", Saved("CURRENT_PLAYER_GOLD"));
			Assert.Contains("label mMessageLabel: text_4_8_9", screen);
			csGameInfoController info = GameObject.Find("PlayGameController").GetComponent<csGameInfoController>();
			Assert.Equal("1 Y", info.ItemCount("item_4_8_basak_chichen") + " " + info.GetStringData("GetEndingChicken"));

			// The shop opens only until the ending food is bought.
			run.Run("tap mMessagePopupController MessageButtonAction", "tap mMessagePopupController MessageButtonAction", "wait 1", "tap mGamePadController ButtonAction_A");
			Assert.Null(GameObject.Find("mChickenPopup"));
		}
	}

	const string At44 = "<Map_4_4_StartAni>Y</Map_4_4_StartAni><FollowGirl>Y</FollowGirl><FollowSubboy>Y</FollowSubboy>";

	/// <summary>On map 4_4, dressed as given, uses the only item held on the chicken tile.</summary>
	static string FeedChicken(HostRun run, string item, string clothes, string acc)
	{
		Save("PlayerCurrentClothes", clothes);
		Save("PlayerCurrentAcc", acc);
		Face<csEvent_4_4_UsedChicken>(run, "4_4", At44, "<" + item + ">1</" + item + ">");
		return run.Run("tap mGamePadController ButtonAction_B", "tap ItemButton0 ButtonAction", "tap mInventoryPopupController ButtonActionUse", "wait 2");
	}

	[Fact]
	public void J18_FeedingTheChickenInTheRightOutfitChoosesItsEnding()
	{
		using (HostRun run = Run())
		{
			string screen = FeedChicken(run, "item_4_8_basak_chichen", "7", "4");
			Assert.Equal("Y", Saved("PlayerEndingSuccess_1"));
			Assert.Contains("map: TileWork_5_1_generated", screen);
			csGameInfoController info = GameObject.Find("PlayGameController").GetComponent<csGameInfoController>();
			Assert.Equal("0 ENDING_TYPE_1", info.ItemCount("item_4_8_basak_chichen") + " " + info.GetStringData("CURRENT_ENDING_STATE_LEVEL"));
			Assert.Null(GameObject.Find("PlayGameController").GetComponent<csPlayGameController>().mGirlObject);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void AnEndingIsRecordedForTheAlbumOnlyWhenTheOutfitReachesIt()
	{
		using (HostRun run = Run())
		{
			// The clothes of ending 6 without its accessory: nothing happens and the food is kept.
			string screen = FeedChicken(run, "item_4_8_gay_chichen", "2", "11");
			Assert.Contains("map: TileWork_4_4_generated", screen);
			Assert.All(Enumerable.Range(1, 12), i => Assert.Equal("", Saved("PlayerEndingSuccess_" + i)));
			Assert.Equal("1", GameObject.Find("PlayGameController").GetComponent<csGameInfoController>().ItemCount("item_4_8_gay_chichen"));
		}
	}

	// ---- J19, J33: an ending's cutscene chain, with its picture ----

	[Fact]
	public void J19_AnEndingPlaysItsScenesAcrossMapsShowsItsPictureAndReturnsToTheMainScene()
	{
		using (HostRun run = Run())
		{
			// Ending 1 as the ending controller starts it on its first map.
			Play(run, "5_1", 6, 8, "<CURRENT_ENDING_STATE_LEVEL>ENDING_TYPE_1</CURRENT_ENDING_STATE_LEVEL>");
			Assert.Contains("map: TileWork_5_15_generated", Until(run, "map: TileWork_5_15_generated", 30));
			// J33: the ending's picture, which closes by itself.
			string screen = Until(run, "sprite mSpriteObject2", 60);
			Assert.Contains("map: TileWork_5_16_generated", screen);
			Assert.Contains("sprite mSpriteObject2: fling_fin", screen);
			Assert.Contains("scene: SceneMain", Until(run, "scene: SceneMain", 20));
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void TheEndingThroughTheBombRoomAndTheMonitorPlaysToItsEnd()
	{
		using (HostRun run = Run())
		{
			// Ending 10, chosen by the ending food in its outfit: 1_7, the bomb on 1_5, 5_7, the monitor on 1_7, 2_6.
			FeedChicken(run, "item_4_8_basak_chichen", "8", "11");
			Assert.Equal("Y", Saved("PlayerEndingSuccess_10"));
			Assert.Contains("map: TileWork_1_5_generated", Until(run, "map: TileWork_1_5_generated", 60));
			Assert.Contains("map: TileWork_5_7_generated", Until(run, "map: TileWork_5_7_generated", 60));
			string screen = Until(run, "text_5_5_92", 200);
			Assert.Contains("text_5_5_92", screen);
			Assert.Contains("map: TileWork_1_7_generated", screen);
			Assert.Contains("map: TileWork_2_6_generated", Until(run, "map: TileWork_2_6_generated", 200));
			Assert.Contains("scene: SceneMain", Until(run, "scene: SceneMain", 60));
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void ClosingTheLinesOfEnding6sPushWhileTheBoyStepsAsideGoesOnToTheNextTalk()
	{
		using (HostRun run = Run())
		{
			Play(run, "1_7", 7, 14, "<CURRENT_ENDING_STATE_LEVEL>ENDING_TYPE_6</CURRENT_ENDING_STATE_LEVEL>");
			Until(run, "text_5_5_42", 80);
			// The girl's fall ends and the boy steps aside; the push's two lines are closed meanwhile.
			GameObject boy = Engine.Objects.Select(o => o.GetComponent<csTileMap_1_7_Ending_Type_6>()).First(e => e != null).mBoyObject;
			Vector3 at = boy.transform.position;
			for (int i = 0; i < 40 && boy.transform.position == at; i++)
				run.Run("wait 0.1");
			run.Run("tap mMessagePopupController MessageButtonAction", "tap mMessagePopupController MessageButtonAction", "wait 0.1",
			        "tap mMessagePopupController MessageButtonAction", "tap mMessagePopupController MessageButtonAction", "wait 1");
			Assert.Contains("label mCharLabel0: text_5_5_44", run.Run());
			Assert.Contains("map: TileWork_4_3_generated", Until(run, "map: TileWork_4_3_generated", 30));
			Assert.Empty(Engine.Errors);
		}
	}

	const string GirlLeftOn44 = "<GetOutGirl>Y</GetOutGirl><Map_4_4_StartAni>Y</Map_4_4_StartAni>";

	[Fact]
	public void ASavedEndingOnMap4_4StartsOnceAndEatsOneChicken()
	{
		using (HostRun run = Run())
		{
			Play(run, "4_4", 1, 11, GirlLeftOn44 + "<FollowSubboy>Y</FollowSubboy><CURRENT_ENDING_STATE_LEVEL>ENDING_TYPE_9</CURRENT_ENDING_STATE_LEVEL>",
			     "<item_4_8_die_chichen>1</item_4_8_die_chichen>");
			Assert.Equal("0", GameObject.Find("PlayGameController").GetComponent<csGameInfoController>().ItemCount("item_4_8_die_chichen"));
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void TheDeadEndingPlaysWithoutTheSubBoy()
	{
		using (HostRun run = Run())
		{
			Play(run, "4_4", 1, 11, GirlLeftOn44 + "<CURRENT_ENDING_STATE_LEVEL>ENDING_TYPE_12</CURRENT_ENDING_STATE_LEVEL>");
			Assert.Contains("text_5_6_97", Until(run, "text_5_6_97", 10));
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void TheLastEndingsTalkAtTheDoorGivesTheGirlHerOwnLine()
	{
		using (HostRun run = Run())
		{
			Play(run, "5_20", 12, 20);
			Until(run, "text_5_19_32", 80);
			Assert.Contains("label mCharLabel0: text_5_19_33", run.Run("tap mMessagePopupController MessageButtonAction", "wait 0.5"));
		}
	}

	// ---- J20: the album ----

	[Fact]
	public void J20_TheAlbumShowsAndReplaysOnlyFinishedEndings()
	{
		using (HostRun run = new HostRun())
		{
			Save("PlayerEndingSuccess_1", "Y");
			string screen = run.Run("wait 0.1", "tap PopupAlbum ShowAlbum");
			Assert.Contains("sprite AlbumItem0: ui_album_ending_1", screen);
			Assert.DoesNotContain("AlbumItem1:", screen);

			Assert.Contains("scene: SceneMain", run.Run("tap PopupAlbum ButtonActionAlbum1", "wait 1"));
			screen = run.Run("tap PopupAlbum ButtonActionAlbum0", "wait 3");
			Assert.Contains("map: TileWork_5_1_generated", screen);
			Assert.Equal("ENDING_TYPE_1", GameObject.Find("PlayGameController").GetComponent<csGameInfoController>().GetStringData("CURRENT_ENDING_STATE_LEVEL"));
		}
	}

	// ---- J22, J24, J25: gold buys hearts, gems buy speed and water ----

	/// <summary>Short of gold for a costume, the player follows the message to the store, then picks a page by its tab.</summary>
	static void OpenStorePage(HostRun run, string tab)
	{
		Face<csEvent_4_9_ShowCustomize>(run, "4_9");
		run.Run("tap mGamePadController ButtonAction_A", "tap mCustomize Button1", "tap mMessageControllerLayer ButtonActionOk",
			"tap mCashPopupController ButtonActionTab" + tab, "wait 0.1");
	}

	[Fact]
	public void J22_TheHeartPageBuysHeartsForGoldAndTheStoreClosesBackIntoPlay()
	{
		using (HostRun run = Run())
		{
			Save("CURRENT_PLAYER_GOLD", "2700");
			OpenStorePage(run, "0");
			Assert.Null(GameObject.Find("GoldPage"));
			run.Run("tap HeartPageBuy2 ButtonAction", "tap HeartPageBuy1 ButtonAction");
			Assert.Equal("0 11", Saved("CURRENT_PLAYER_GOLD") + " " + csHeartInfoManager.GetInstance().GetHeartCount());

			// Short again, the page's own "OK" turns the store to its gold page.
			run.Run("tap HeartPageBuy1 ButtonAction", "tap mMessageControllerLayer ButtonActionOk");
			Assert.NotNull(GameObject.Find("GoldPage"));

			// The store, opened from the costume shop, closes back into play: the player walks.
			Vector2 from = Player().mCurrentIndex;
			run.Run("tap mCashPopupController ButtonActionClose", "wait 0.5", "press DOWN", "release", "wait 1");
			Assert.NotEqual(from, Player().mCurrentIndex);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void J24_GemsBuyTheNextSpeedLevelAndThePlayerWalksFaster()
	{
		using (HostRun run = Run())
		{
			Save("CURRENT_PLAYER_ZEM", "70");
			OpenStorePage(run, "2");
			run.Run("tap SpeedPageBuy ButtonAction", "tap SpeedPageBuy ButtonAction", "tap SpeedPageBuy ButtonAction");
			// 20 gems for level 16, 40 for 17; the 10 left buy nothing.
			Assert.Equal("17 10", Saved("CURRENT_PLAYER_SPEED") + " " + Saved("CURRENT_PLAYER_ZEM"));
			Assert.Equal(1.7f, Player().mSpeed, 3);
			Assert.NotNull(GameObject.Find("mSpeedLevelGuage17"));
			Assert.Null(GameObject.Find("mSpeedLevelGuage18"));
			// At the top speed of 20 no more is sold.
			Save("CURRENT_PLAYER_SPEED", "20");
			Save("CURRENT_PLAYER_ZEM", "70");
			run.Run("tap SpeedPageBuy ButtonAction");
			Assert.Equal("20 70", Saved("CURRENT_PLAYER_SPEED") + " " + Saved("CURRENT_PLAYER_ZEM"));
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void J25_GemsBuyWaterUpToFiveAndNoGemsGoPastIt()
	{
		using (HostRun run = Run())
		{
			Save("CURRENT_PLAYER_ZEM", "100");
			Save("CURRENT_PLAYER_WATER", "4");
			OpenStorePage(run, "3");
			run.Run("tap WaterPageBuy0 ButtonAction", "tap WaterPageBuy0 ButtonAction");
			Assert.Equal("5 80", Saved("CURRENT_PLAYER_WATER") + " " + Saved("CURRENT_PLAYER_ZEM"));
		}
	}

	// ---- J26, J27: the bomb game on map 1_5 ----

	/// <summary>Map 1_5 with the bomb game started at its start tile; bombs reach fire tiles.</summary>
	static void StartBombGame(HostRun run, string fire)
	{
		Save("BombFireCount", fire);
		Face<csEvent_1_5_BombStart>(run, "1_5");
		run.Run("tap mGamePadController ButtonAction_A", "wait 1", "tap mMessagePopupController MessageButtonAction", "wait 0.5", "tap mMessagePopupController MessageButtonAction", "wait 1");
	}

	[Fact]
	public void J26_ABombBlowsUpThreeSecondsLaterAndKillsThePlayerStandingOnIt()
	{
		using (HostRun run = Run())
		{
			StartBombGame(run, "1");
			run.Run("tap mGamePadController ButtonAction_A", "wait 2.5");
			Assert.Null(GameObject.Find("mGameOverPanel"));
			run.Run("wait 1.5");
			Assert.NotNull(GameObject.Find("mGameOverPanel"));
			Assert.NotNull(GameObject.Find("mGameOverRetryButton"));
		}
	}

	[Fact]
	public void ABombsBlastStopsAtAWallAndItsFlamesGoOut()
	{
		using (HostRun run = Run())
		{
			// The bomb under the blocked tile above the player, which reaches three tiles.
			StartBombGame(run, "3");
			Vector2 bomb = Player().mCurrentIndex;
			run.Run("tap mGamePadController ButtonAction_A", "press DOWN", "release", "wait 1", "press RIGHT", "release", "wait 2");
			Vector3[] flames = Engine.Objects.Where(o => o.name == "BombEffect(Clone)").Select(o => o.transform.position).ToArray();
			Assert.Contains(new Vector3(bomb.x, -bomb.y - 3, 0), flames);
			Assert.Contains(new Vector3(bomb.x + 3, -bomb.y, 0), flames);
			Assert.DoesNotContain(new Vector3(bomb.x, -bomb.y + 2, 0), flames);
			Assert.Equal(10, flames.Length);

			// Once the flames are out, the player walks through the blast's tiles.
			run.Run("wait 1", "press LEFT", "release", "wait 1");
			Assert.Equal(new Vector2(bomb.x, bomb.y + 1), Player().mCurrentIndex);
			run.Run("wait 1");
			Assert.Null(GameObject.Find("mGameOverPanel"));
		}
	}

	[Fact]
	public void J26_ABlastKillsAWalkerAndThePlayerPicksUpItsCoin()
	{
		using (HostRun run = Run())
		{
			Save("CURRENT_PLAYER_GOLD", "0");
			StartBombGame(run, "1");
			Assert.Single(Engine.Objects, o => o.name == "BombEnemy");
			// Down the start column to the box at the mouth of the walker's pen (a wall below it), a
			// bomb there, and back up out of the blast.
			run.Run("press DOWN", "wait 3", "release", "wait 1", "tap mGamePadController ButtonAction_A", "press UP", "wait 3", "release", "wait 2");
			Assert.DoesNotContain(Engine.Objects, o => o.name == "BombEnemy");
			Assert.Equal("0", Saved("CURRENT_PLAYER_GOLD"));
			// Its coin lies where it stood, one step right of the box.
			run.Run("press DOWN", "wait 3", "release", "press RIGHT", "wait 1", "release", "wait 1");
			Assert.Equal("300", Saved("CURRENT_PLAYER_GOLD"));
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void AWalkerHoldsTheTileItIsWalkingTo()
	{
		using (HostRun run = Run())
		{
			StartBombGame(run, "1");
			// The turtle walks free on the field; caught between two tiles, it holds the one it walks to.
			csBombEnemy walker = GameObject.Find("mMonsterTutle").GetComponent<csBombEnemy>();
			GameObject to = null;
			for (int i = 0; i < 300 && to == null; i++)
			{
				Engine.Step();
				GameObject tile = walker.mTileController.GetGameObjectIndex((int)walker.mCurrentTileIndex.x, (int)walker.mCurrentTileIndex.y);
				if ((Vector2)walker.transform.position != (Vector2)tile.transform.position)
					to = tile;
			}
			Assert.Same(walker.gameObject, to.GetComponent<csTileInfo>().mBoomItem);
		}
	}

	[Fact]
	public void TheBombGameEndsWhenTheMapIsEnteredAgainAndTheAButtonExaminesOnceMore()
	{
		using (HostRun run = Run())
		{
			// The bomb kills the player standing on it; the retry enters the map again.
			StartBombGame(run, "1");
			run.Run("tap mGamePadController ButtonAction_A", "wait 4", "tap PlayGameController ButtonActionRetry", "wait 1");
			string screen = run.Run("press UP", "release", "tap mGamePadController ButtonAction_A", "wait 4");
			Assert.Contains("label mMessageLabel: text_1_5_2", screen);
			Assert.Null(GameObject.Find("mGameOverPanel"));
		}
	}

	[Fact]
	public void J27_GoldUpgradesTheBombsFireAndTheNextLevelCostsMore()
	{
		using (HostRun run = Run())
		{
			Save("CURRENT_PLAYER_GOLD", "3500");
			Face<csEvent_1_5_ShowBombItem>(run, "1_5");
			string screen = run.Run("tap mGamePadController ButtonAction_A");
			Assert.Contains("label mFireLabel: 1", screen);

			screen = run.Run("tap mBombPopup ButtonFireAdd", "tap mBombPopup ButtonFireAdd");
			Assert.Equal("500 3", Saved("CURRENT_PLAYER_GOLD") + " " + Saved("BombFireCount"));
			Assert.Contains("label mFireLabel: 3", screen);
			Assert.Contains("sprite mPowerPrice_sprite: ui_boom_btn_4000", screen);
			screen = run.Run("tap mBombPopup ButtonCountAdd");
			Assert.Equal("500 1", Saved("CURRENT_PLAYER_GOLD") + " " + Saved("BombCount"));
			Assert.Contains("label mMessageaLabel: Not enough coins. Go to the coin store?", screen);
		}
	}

	// ---- J28: coins ----

	[Fact]
	public void J28_TheCoinInTheChickenShopIsPickedUpIntoGoldOnce()
	{
		using (HostRun run = Run())
		{
			Save("CURRENT_PLAYER_GOLD", "50");
			Face<csEvent_4_8_GetCoin>(run, "4_8");
			string screen = run.Run("tap mGamePadController ButtonAction_A", "wait 1");
			Assert.Contains("label mMessageLabel: text_4_8_8", screen);
			Assert.Equal("150", Saved("CURRENT_PLAYER_GOLD"));
			run.Run("tap mMessagePopupController MessageButtonAction", "tap mMessagePopupController MessageButtonAction", "wait 1", "tap mGamePadController ButtonAction_A", "wait 1");
			Assert.Equal("150", Saved("CURRENT_PLAYER_GOLD"));
		}
	}

	// ---- J29, J36: monsters, game over and the invincibility switch ----

	const string SkullHunts = "<CreateSkull>Y</CreateSkull>";

	[Fact]
	public void J29_TheSkullReachesThePlayerAndTheGameOverPanelOffersARetry()
	{
		using (HostRun run = Run())
		{
			Play(run, "1_1_2", 6, 6, SkullHunts);
			Assert.Null(GameObject.Find("mGameOverPanel"));
			run.Run("wait 3");
			Assert.NotNull(GameObject.Find("mGameOverPanel"));
			Assert.NotNull(GameObject.Find("mGameOverRetryButton"));
			Assert.False(Player().mIsEnable);
		}
	}

	[Fact]
	public void RetryAfterAGameOverEntersTheMapAgainWhereThePlayerEnteredIt()
	{
		using (HostRun run = Run())
		{
			Play(run, "1_1_2", 6, 6, SkullHunts);
			string screen = run.Run("press LEFT", "release", "wait 3", "tap PlayGameController ButtonActionRetry", "wait 0.5");
			Assert.Null(GameObject.Find("mGameOverPanel"));
			Assert.Contains("player: 6,6", screen);
			Assert.True(Player().mIsEnable);
		}
	}

	[Fact]
	public void J29_OnAReturnToMap4_2ItsThreeMonstersComeBackAndChase()
	{
		using (HostRun run = Run())
		{
			Play(run, "4_2", 4, 4, "<GetOutGirl>Y</GetOutGirl><CreateMap_4_Monster>Y</CreateMap_4_Monster>");
			run.Run("wait 2");
			csMonsterNav[] monsters = Engine.Objects.Select(o => o.GetComponent<csMonsterNav>()).Where(m => m != null).ToArray();
			Assert.Equal(3, monsters.Length);
			Assert.All(monsters, m => Assert.True(m.mSpeed > 0));
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void AMonsterThatTouchedThePlayerWhileHeCouldNotDieKillsHimOnceHeCan()
	{
		using (HostRun run = Run())
		{
			Play(run, "1_2", 6, 6);
			csMonster monster = new GameObject("monster").AddComponent<csMonster>();
			monster.transform.position = Player().transform.position;
			monster.mPlayerObject = Player().gameObject;
			Player().mIsEnable = false;
			run.Run("wait 0.5");
			Player().mIsEnable = true;
			run.Run("wait 1");
			Assert.NotNull(GameObject.Find("mGameOverPanel"));
		}
	}

	[Fact]
	public void J36_WithTheInvincibilitySwitchOnTheSkullKillsNobody()
	{
		using (HostRun run = Run())
		{
			run.Run("tap TestMuzukButton ButtonAction");
			Assert.Equal("Y", Saved("CharDieCheck"));
			Play(run, "1_1_2", 6, 6, SkullHunts);
			run.Run("wait 4");
			Assert.Null(GameObject.Find("mGameOverPanel"));
			Assert.True(Player().mIsEnable);
		}
	}

	// ---- the hamster herd on map 3_7 ----

	[Fact]
	public void TheCheeseStartsTheHamsterHerdAndItsClearGivesThePlayerHisOwnWalkBack()
	{
		using (HostRun run = Run())
		{
			// Below the hamster (5,8) with the one cheese: its talk, then the cheese used on it.
			Play(run, "3_7", 5, 9, "", "<item_3_10_cheese>1</item_3_10_cheese>");
			Until(run, "text_3_7_19", 30);
			run.Run("tap mMessagePopupController MessageButtonAction", "wait 1", "press UP", "release", "tap mGamePadController ButtonAction_B",
			        "tap ItemButton0 ButtonAction", "tap mInventoryPopupController ButtonActionUse", "wait 3");
			// The lead hamster, on the pad, gathers the nine without crossing the line behind it.
			foreach (char c in "LLLUURRRRRRDRRRRRRDDDLLLLLLLLLLDLLDRRRRRURDDLLLDRRD")
				run.Run("press " + (c == 'L' ? "LEFT" : c == 'R' ? "RIGHT" : c == 'U' ? "UP" : "DOWN"), "release", "wait 0.75");
			Assert.Contains("label mMessageLabel: text_3_7_27", Until(run, "text_3_7_27", 40));
			Assert.Equal("1", GameObject.Find("PlayGameController").GetComponent<csGameInfoController>().ItemCount("item_3_7_figures"));
			Assert.DoesNotContain(Engine.Objects, o => o.name.StartsWith("baseHamzzi"));
			// The player follows no one any more and walks on the pad.
			Assert.False(Player().GetComponent<csCharacterFollow>().mIsPlay);
			run.Run("tap mMessagePopupController MessageButtonAction", "wait 1");
			Vector2 from = Player().mCurrentIndex;
			run.Run("press DOWN", "release", "wait 1");
			Assert.Equal(from + new Vector2(0, 1), Player().mCurrentIndex);
			Assert.Empty(Engine.Errors);
		}
	}

	// ---- J34: the diary ----

	[Fact]
	public void J34_TheDiaryShowsAnEntryUntilClosed()
	{
		using (HostRun run = Run())
		{
			Play(run, "1_2", 6, 6);
			// Nothing in the game opens the diary: it is called as its caller would.
			csDairyController diary = GameObject.Find("PlayGameController").transform.Find("mDairyPopup").GetComponent<csDairyController>();
			diary.ShowDairyData(new System.Collections.Generic.Dictionary<string, string> { { "MESSAGE", "Rain all day." }, { "DATE", "3 May" }, { "TITLE", "Day 1" } });
			string screen = run.Run();
			Assert.Contains("label mMessage: Rain all day.", screen);
			Assert.Contains("label mTitle: Day 1", screen);
			Assert.DoesNotContain("Rain all day.", run.Run("tap mDairyPopup ButtonActionClose"));
		}
	}

	// ---- J37: the cat run on map 2_6 ----

	const string CatRun = "<Map_2_6_StartAni>Y</Map_2_6_StartAni>";

	[Fact]
	public void J37_TheFirstVisitPlaysIntoTheCatRunWhoseJumpLandsAndWhoseDoorHandsBackToTheHero()
	{
		using (HostRun run = Run())
		{
			Play(run, "2_6", 17, 6, "<FollowGirl>Y</FollowGirl><FollowBread>Y</FollowBread><WhoFirstFollow>Bread</WhoFirstFollow>");
			// The talk, the bread man's walk into the monsters and their fight, then the black cover.
			Until(run, "text_2_6_18", 80);
			Assert.Contains("cat: 5.60,-2.08 facing LEFT\n", run.Run("tap mMessagePopupController MessageButtonAction", "wait 1.5"));
			// He runs at the monsters coming from the left door and jumps over the first ones.
			run.Run("press LEFT", "wait 1.4", "tap mGamePadController ButtonAction_A", "wait 0.5");
			GameObject first = Engine.Objects.First(o => o.name == "mMonster0");
			Assert.Contains("jumping", run.Run());
			Assert.True(Player().transform.position.y > first.transform.position.y + 0.5f);
			// He lands at the left door: the hero walks on from tile 3,6, the girl after him.
			string screen = run.Run("wait 0.5");
			Assert.Contains("player: 3,6 ", screen);
			Assert.True(Player().enabled);
			Assert.True(Player().transform.position.x < first.transform.position.x);
			screen = run.Run("release", "wait 1");
			Assert.Contains("player: 2,6 ", screen);
			Assert.Contains("follower Character_Girl_Base(Clone): 3,6", screen);
			Assert.Null(GameObject.Find("mGameOverPanel"));
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void TheSubBoyWithoutTheGirlRunsBesideTheCat()
	{
		using (HostRun run = Run())
		{
			Play(run, "2_6", 17, 6, CatRun + "<FollowSubboy>Y</FollowSubboy>");
			run.Run("wait 1");
			Assert.True(GameObject.Find("PlayGameController").GetComponent<csPlayGameController>().mSubBoyObejct.GetComponent<csCharacterFollow>().mNyangkkoPlay);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void AMonsterThatReachesTheCatEndsTheGame()
	{
		using (HostRun run = Run())
		{
			Play(run, "2_6", 17, 6, CatRun);
			run.Run("wait 12");
			Assert.Null(GameObject.Find("mGameOverPanel"));
			run.Run("wait 2");
			Assert.NotNull(GameObject.Find("mGameOverPanel"));
		}
	}
}
