/*
 * Drives the play scene through a started host by feeding it pad presses, waits and taps on named
 * buttons, then checks the text that look returns, the saved strings and the game info
 * controller's data. Each test gets its HostRun from Slot or Continue, so save slot "0" is written
 * before the play scene loads; Continue also switches to the scene and fails at once on any engine
 * error. The shared command arrays are passed to Run, and Examine, Next and Use each end on a wait
 * so that a popup or a map change can settle before the next step. Every test disposes its HostRun
 * in a using block, which stops the host and resets the engine before the next test.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The play jobs as a player runs them with the start command's commands, from save
/// slot "0" on a map (the map placeholders put a map's events on row 1 at x = 1, 3, 5, ... in
/// type-name order), then the rules they rest on.
/// </summary>
public class PlayTests
{
	/// <summary>A start with save slot "0" written on a map.</summary>
	static HostRun Slot(string map, int x, int y, string flags = "", string items = "")
	{
		// Only the save is written here and the play scene is not loaded yet, so a caller can
		// still change other prefs before the scene switch, as the speed test does.
		HostRun run = new HostRun();
		run.SaveSlot(map, x, y, flags, items);
		return run;
	}

	/// <summary>The play scene continues slot "0".</summary>
	static HostRun Continue(string map, int x, int y, string flags = "", string items = "")
	{
		// The save must exist before "scene ScenePlayGame" because the play scene continues slot
		// "0" as it starts. The leading wait gives the start-up scene its time before the switch.
		HostRun run = Slot(map, x, y, flags, items);
		run.Run("wait 1", "scene ScenePlayGame", "wait 2");
		// An error during the load fails here, on the map that raised it, and not on some later
		// assertion that trips over its effects.
		Assert.Empty(Engine.Errors);
		return run;
	}

	/// <summary>
	/// UP is pressed and released only to face the tile above, and A then examines it. The examined
	/// event is therefore the one straight above the saved tile, which is why most tests save on
	/// row 2, under the placeholders' row 1.
	/// </summary>
	static readonly string[] Examine = { "press UP", "release", "tap mGamePadController ButtonAction_A", "wait 2" };
	/// <summary>
	/// Advances the message popup by one tap and gives it a moment to redraw.
	/// </summary>
	static readonly string[] Next = { "tap mMessagePopupController MessageButtonAction", "wait 1" };
	// The Kakao door's code on map 1_2, typed on the password popup.
	static readonly string[] KakaoCode = { "tap mPasswordPopup ButtonAction2", "tap mPasswordPopup ButtonAction3", "tap mPasswordPopup ButtonAction3",
		"tap mPasswordPopup ButtonAction1", "tap mPasswordPopup ButtonAction4" };
	// From the Kakao lock (5,2) down to row 6, then left until the door's tile (0,6) stops the walk.
	static readonly string[] ToKakaoDoor = { "press DOWN", "wait 2.45", "release", "wait 1", "press LEFT", "wait 3.5", "release", "wait 1" };

	/// <summary>
	/// B opens the inventory, ItemButton{button} selects that slot, and Use applies the item to the
	/// faced tile. The final wait lets the triggered event show its message.
	/// </summary>
	static string[] Use(int button)
	{
		return new[] { "tap mGamePadController ButtonAction_B", "tap ItemButton" + button + " ButtonAction", "tap mInventoryPopupController ButtonActionUse", "wait 2" };
	}

	/// <summary>Map 1_8: the fallen girl's event (x 5) is given the chicken; her two lines end in the name popup.</summary>
	static HostRun NamePopup()
	{
		// The chicken is the only saved item, so Use(0) below picks it. The two flags set the
		// state this map's girl event runs in.
		HostRun run = Continue("1_8", 5, 2, "<GirlFriendOn>Y</GirlFriendOn><GetItemRefrigeratorKey>Y</GetItemRefrigeratorKey>",
			"<item_1_1_6_chicken_1>1</item_1_1_6_chicken_1>");
		run.Run("press UP", "release");
		// This confirms the chicken reached her event. The two Next taps after it step through her
		// lines until the name popup opens.
		Assert.Contains("label mCharLabel0: text_1_8_31", run.Run(Use(0)));
		run.Run(Next);
		run.Run(Next);
		return run;
	}

	/// <summary>
	/// Finds the play controller by object name on every call, so it only works while the play
	/// scene is loaded.
	/// </summary>
	static csGameInfoController Info()
	{
		return GameObject.Find("PlayGameController").GetComponent<csGameInfoController>();
	}

	// ---- jobs ----

	[Fact]
	public void J3_TheSavedMapIsEnteredWithThePlayerOnHisTile()
	{
		// Uses Slot rather than Continue, so the screen is read after a short wait instead of
		// Continue's longer one.
		using (HostRun run = Slot("1_2", 5, 3))
		{
			string screen = run.Run("wait 1", "scene ScenePlayGame", "wait 0.5");
			Assert.Contains("map: TileWork_1_2_generated", screen);
			// Tile names give the row first: the player on tile 5,3 stands on object_name_3_5.
			Assert.Contains("player: 5,3 facing DOWN on object_name_3_5", screen);
			Assert.Contains("label mMessageLabel: Floor 1", screen);
		}
	}

	[Fact]
	public void J4_ThePadWalksThePlayerTileByTile()
	{
		// Holding DOWN across one wait moves the player two tiles, from 5,3 to 5,5.
		using (HostRun run = Continue("1_2", 5, 3))
			Assert.Contains("player: 5,5 facing DOWN on object_name_5_5", run.Run("press DOWN", "wait 1", "release", "wait 1"));
	}

	[Fact]
	public void J6_ExaminingAnEventTileShowsItsMessage()
	{
		// Saving at (1,2) puts the placeholder at (1,1) straight above the player, so Examine
		// shows that event's first message.
		using (HostRun run = Continue("1_2", 1, 2))
			Assert.Contains("label mMessageLabel: text_1_1_3_1", run.Run(Examine));
	}

	[Fact]
	public void J7_TakingAnItemPutsItInTheInventory()
	{
		using (HostRun run = Continue("1_1_7", 5, 2))
		{
			// Examine shows the offer, Next brings up the choice, and Choice0 takes the item. The
			// inventory opened afterwards then lists it by name.
			Assert.Contains("label mMessageLabel: text_1_1_7_1", run.Run(Examine));
			run.Run(Next);
			Assert.Contains("label mMessageLabel: text_1_1_7_2", run.Run("tap PlayGameController ButtonActionChoice0", "wait 2"));
			Assert.Contains("label mItemNameLabel: Slingshot", run.Run("tap mMessagePopupController MessageButtonAction", "wait 1", "tap mGamePadController ButtonAction_B"));
		}
	}

	[Fact]
	public void J8_TheInventoryShowsItemsAndMixesTwo()
	{
		using (HostRun run = Continue("1_2", 5, 3, "", "<item_1_1_7_slingshot>1</item_1_1_7_slingshot><item_1_1_8_stone>1</item_1_1_8_stone>"))
		{
			string screen = run.Run("tap mGamePadController ButtonAction_B", "tap ItemButton0 ButtonAction");
			Assert.Contains("label mItemNameLabel: Stone", screen);
			Assert.Contains("label mItemDescLabel: " + LO.SysString("item_1_1_7_slingshot_desc"), screen);

			// Mix followed by the second slot combines the two items into the loaded slingshot,
			// and the stone's name no longer appears.
			screen = run.Run("tap mInventoryPopupController ButtonActionMix", "tap ItemButton1 ButtonAction");
			Assert.Contains("label mItemNameLabel: Loaded slingshot", screen);
			Assert.Contains("label mItemDescLabel: " + LO.SysString("item_1_1_4_sae_chong_mix"), screen);
			Assert.DoesNotContain("label mItemNameLabel: Stone", screen);
		}
	}

	[Fact]
	public void J9_UsingAnItemOnTheFacedTileRunsItsEvent()
	{
		// The lift room's wifi hub (x 7) takes two cables.
		using (HostRun run = Continue("1_7", 7, 2, "", "<item_1_2_cable>2</item_1_2_cable>"))
		{
			// Only turns the player to face the hub; the press is released before Use opens the
			// inventory.
			run.Run("press UP", "release");
			Assert.Contains("label mMessageLabel: text_1_7_3", run.Run(Use(0)));
			// Two cables were saved, so a count of 1 shows that the event took exactly one.
			Assert.Contains("label mItemCountLabel: 1", run.Run("tap mMessagePopupController MessageButtonAction", "wait 1", "tap mGamePadController ButtonAction_B"));
		}
	}

	[Fact]
	public void J10_AnOpenedDoorLeadsToTheNextMap()
	{
		using (HostRun run = Continue("1_2", 5, 2))
		{
			// The lock must be opened by the right code and Done before the door tile leads
			// anywhere; ToKakaoDoor then brings the player onto that tile.
			run.Run(Examine);
			run.Run(KakaoCode);
			run.Run("tap mPasswordPopup ButtonActionDone", "wait 2");
			run.Run(Next);
			run.Run(ToKakaoDoor);
			string screen = run.Run("tap mGamePadController ButtonAction_A", "wait 1");
			Assert.Contains("map: TileWork_1_7_generated", screen);
			Assert.Contains("player: 7,8 facing DOWN", screen);
		}
	}

	[Fact]
	public void J11_TheNewGameConversationAdvancesOnEachTap()
	{
		using (HostRun run = new HostRun())
		{
			// No save is written, so the play scene starts a new game on 1_1_1 with its opening
			// conversation.
			string screen = run.Run("wait 1", "scene ScenePlayGame", "wait 3");
			Assert.Contains("map: TileWork_1_1_1_generated", screen);
			Assert.Contains("label mCharLabel0: text_1_1_1_1", screen);
			// A single Next moves from key text_1_1_1_1 to text_1_1_1_13, so the keys shown are
			// not consecutive.
			Assert.Contains("label mCharLabel0: text_1_1_1_13", run.Run(Next));
			run.Run(Next);
			run.Run(Next);
			Assert.Contains("label mCharLabel0: text_1_1_1_16", run.Run(Next));
			// The last tap closes the popup and gives the pad back.
			screen = run.Run("tap mMessagePopupController MessageButtonAction", "wait 0.5", "press DOWN", "wait 0.5", "release", "wait 1");
			Assert.DoesNotContain("mCharLabel0", screen);
			// Any move at all proves that the pad answers again once the popup is gone.
			Assert.Contains("player: 8,6", screen);
		}
	}

	[Fact]
	public void J12_DoingNothingLeavesTheItemWhereItIs()
	{
		using (HostRun run = Continue("1_1_7", 5, 2))
		{
			run.Run(Examine);
			string screen = run.Run(Next);
			// The second Next shows the two choices before one of them is picked.
			Assert.Contains("label Choice0: Take it", screen);
			Assert.Contains("label Choice1: Do nothing", screen);
			screen = run.Run("tap PlayGameController ButtonActionChoice1", "wait 1");
			// Choice1 closes everything, leaving no label on screen.
			Assert.DoesNotContain("label", screen);
			// Examining again gives the first message, so the item is still offered.
			Assert.Contains("label mMessageLabel: text_1_1_7_1", run.Run(Examine));
		}
	}

	[Fact]
	public void J12_DoingNothingAtTheOctopusLeavesItsPickaxe()
	{
		// Map 1_6 once set: the octopus (x 17) offers the pickaxe.
		using (HostRun run = Continue("1_6", 17, 2, "<Map_1_6_Set>Y</Map_1_6_Set>"))
		{
			run.Run(Examine);
			run.Run(Next);
			run.Run("tap PlayGameController ButtonActionChoice1", "wait 1");
			// ItemCount returns a string; "0" shows the pickaxe was not given.
			Assert.Equal("0", Info().ItemCount("item_1_6_pickaxe"));
			// The octopus repeats its offer line, so its event has not moved on.
			Assert.Contains("label mMessageLabel: text_1_6_17", run.Run(Examine));
		}
	}

	[Fact]
	public void J13_ThePasswordPopupShowsTheDigitsAndTheRightCodeOpensTheLock()
	{
		using (HostRun run = Continue("1_2", 5, 2))
		{
			// The five underscores are the empty entry. Each digit tap fills one place, which
			// gives 23314 after KakaoCode.
			Assert.Contains("label mType_1_Label: _____", run.Run(Examine));
			Assert.Contains("label mType_1_Label: 23314", run.Run(KakaoCode));
			Assert.Contains("label mMessageLabel: text_1_1_4_7", run.Run("tap mPasswordPopup ButtonActionDone", "wait 2"));
			// The right code also starts this sound, checked just after Done's wait.
			Assert.True(AudioController.IsPlaying("sound_0_08_start_enter"));
		}
	}

	[Fact]
	public void J14_TheNamePopupNamesTheHero()
	{
		using (HostRun run = NamePopup())
		{
			// type sends the text to the name input, whose label echoes it before Done is pressed.
			Assert.Contains("label label: Hana", run.Run("type Hana"));
			string screen = run.Run("tap mInputNamePopup ButtonActionDone", "wait 2");
			// After Done, the hero's name shows in both the speech label and the name label.
			Assert.Contains("label mCharLabel0: Hana", screen);
			Assert.Contains("label mCharName0: Hana", screen);
		}
	}

	[Fact]
	public void J15_TheLiftTakesThePlayerToTheChosenFloor()
	{
		// The lift room 1_7: the floor button (x 1) opens the floor choice, the lift door (x 5) rides.
		using (HostRun run = Continue("1_7", 1, 2, "<RoomMoveKeybordOn>Y</RoomMoveKeybordOn><Enter_1_7_Floor>1</Enter_1_7_Floor>"))
		{
			// Examine on the floor button opens the room-move popup. Button_2_Move picks floor 2,
			// and its caption appears.
			run.Run(Examine);
			Assert.Contains("label mMessageLabel: Floor 2", run.Run("tap mRoomMovePopup Button_2_Move", "wait 0.5"));
			// The same held walk that covers four rows in the follower tests takes the player from
			// x 1 to the lift door at x 5.
			run.Run("press RIGHT", "wait 2.45", "release", "wait 1");
			// Examining the lift door rides to floor 2's map, arriving at 16,4.
			string screen = run.Run(Examine);
			Assert.Contains("map: TileWork_2_2_generated", screen);
			Assert.Contains("player: 16,4", screen);
		}
	}

	[Fact]
	public void J15_TheLiftFromFloorOneRidesThereAndBackAndTheOpenedDoorsStayOpen()
	{
		// A restart on 1_2 with both doors opened: the centre door (4,3) rides to the lift room,
		// whose lift door (x 5) brings the player back; the Kakao door (0,6) leads on.
		using (HostRun run = Continue("1_2", 4, 4, "<OpenCenterDoor_1_2>Y</OpenCenterDoor_1_2><OpenKakaoDoor_1_2>Y</OpenKakaoDoor_1_2>"))
		{
			string[] ride = { "press UP", "release", "tap mGamePadController ButtonAction_A", "wait 3" };
			string screen = run.Run(ride);
			Assert.Contains("map: TileWork_1_7_generated", screen);
			Assert.Contains("player: 7,14 facing UP", screen);
			// From the arrival tile 7,14 this walks up and then left to the lift room's lift door,
			// so that the same ride sequence can bring him back.
			run.Run("press UP", "wait 9", "release", "wait 1", "press LEFT", "wait 1.2", "release", "wait 1");
			screen = run.Run(ride);
			Assert.Contains("map: TileWork_1_2_generated", screen);
			Assert.Contains("player: 4,4 facing DOWN", screen);
			// No black cover is left on screen, so the transition has finished.
			Assert.DoesNotContain("mBlackCover", screen);
			// Walks to the Kakao door. Its saved flag keeps it open, so A leads on without the
			// code being entered again.
			run.Run("press DOWN", "wait 1", "release", "wait 1", "press LEFT", "wait 2", "release", "wait 1");
			Assert.Contains("map: TileWork_1_7_generated", run.Run("tap mGamePadController ButtonAction_A", "wait 1"));
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void J30_TheBlackCoverFadesInBeforeTheMapChangesAndOutAfter()
	{
		// Floor 2's lift door (tile 16,3) leads to the lift room behind the black cover.
		using (HostRun run = Continue("2_2", 16, 4, "<Open_2_2_CenterDoor>Y</Open_2_2_CenterDoor>"))
		{
			string screen = run.Run("press UP", "release", "tap mGamePadController ButtonAction_A", "wait 0.2");
			// Shortly after A the cover is up but the map has not changed yet.
			Assert.Contains("sprite mBlackCover: black_cover", screen);
			Assert.Contains("map: TileWork_2_2_generated", screen);
			screen = run.Run("wait 0.5");
			// By the next check the map has become 1_7 while the cover is still showing; one more
			// wait removes it.
			Assert.Contains("map: TileWork_1_7_generated", screen);
			Assert.Contains("sprite mBlackCover: black_cover", screen);
			Assert.DoesNotContain("mBlackCover", run.Run("wait 1"));
		}
	}

	[Fact]
	public void J31_AMapStartsItsMusicAndAnEventItsSound()
	{
		using (HostRun run = Continue("1_7", 7, 2))
		{
			// The map's music is already playing once Continue returns, before any input.
			Assert.True(AudioController.IsPlaying("BGM_floor1_Digital_Stroll"));
			run.Run(Examine);
			Assert.True(AudioController.IsPlaying("sound_1_115_egreen_button_click"));
		}
	}

	[Fact]
	public void J38_TheCompanionTrailsOneTileBehind()
	{
		using (HostRun run = Continue("1_2", 5, 3, "<FollowGirl>Y</FollowGirl>"))
		{
			// The walk covers four rows from 5,3 to 5,7, and the girl stops on the row just behind
			// him.
			string screen = run.Run("press DOWN", "wait 2.45", "release", "wait 2");
			Assert.Contains("player: 5,7", screen);
			Assert.Contains("follower Character_Girl_Base(Clone): 5,6", screen);
		}
	}

	[Fact]
	public void J38_OnAContinuedSaveTheBreadManLeadsAndTheGirlTrailsHimAndTheNextSaveKeepsIt()
	{
		using (HostRun run = Continue("1_2", 5, 3, "<FollowGirl>Y</FollowGirl><FollowBread>Y</FollowBread><WhoFirstFollow>Bread</WhoFirstFollow>"))
		{
			string screen = run.Run("press DOWN", "wait 2.45", "release", "wait 2");
			Assert.Contains("player: 5,7", screen);
			// With WhoFirstFollow set to Bread, the bread man is one row behind the player and the
			// girl is two rows behind.
			Assert.Contains("follower Monster_BreadMan_Base(Clone): 5,6", screen);
			Assert.Contains("follower Character_Girl_Base(Clone): 5,5", screen);
			run.Run("tap mGamePadController ButtonAction_B", "tap mInventoryPopupController ButtonActionSave");
			// Saving from the inventory writes the follow order back into slot "0".
			Assert.Contains("<WhoFirstFollow>Bread</WhoFirstFollow>", csPlayerSecure.GetInstance().GetString("CurrentUserGameDataIndex0"));
		}
	}

	[Fact]
	public void J38_ACompanionBehindAFasterPlayerWalksEachTileOfHisWay()
	{
		// At the bought speed of 20 the hero outwalks the girl: she catches up along his way, not across its corner.
		using (HostRun run = Slot("1_2", 5, 3, "<FollowGirl>Y</FollowGirl>"))
		{
			// Set before the scene switch so that the play scene starts with this speed.
			csPlayerSecure.GetInstance().SetString("CURRENT_PLAYER_SPEED", "20");
			run.Run("wait 1", "scene ScenePlayGame", "wait 2", "press DOWN", "wait 2", "press RIGHT", "wait 1.5", "release");
			// mGirlObject is the girl follower that the scene created for the FollowGirl flag.
			Transform girl = GameObject.Find("PlayGameController").GetComponent<csPlayGameController>().mGirlObject.transform;
			// On each of 150 frames at least one of her coordinates must be whole, so she never
			// cuts diagonally across the corner where he turned from DOWN to RIGHT.
			for (int i = 0; i < 150; i++)
			{
				Engine.Step();
				Assert.True(girl.position.x % 1 == 0 || girl.position.y % 1 == 0, "between rows and columns at " + girl.position);
			}
			// Run with no commands only looks at the screen.
			Assert.Contains("follower Character_Girl_Base(Clone): 7,7", run.Run());
		}
	}

	[Fact]
	public void J5_AScriptedWalkPutsThePlayerOnTheTileHeSetsOffForFromItsFirstStep()
	{
		using (HostRun run = Continue("1_2", 5, 3))
		{
			// As a map's script walks him; followers trail the tile he is on.
			Transform player = GameObject.Find("Player").transform;
			// The loop steps frames while his y is still -3, the value on row 3, and stops at the
			// first change or after 60 frames.
			player.GetComponent<csCharacterNav>().MoveAndShowDirection(new Vector2(5, 6), "DOWN");
			for (int i = 0; i < 60 && player.position.y == -3; i++)
				Engine.Step();
			// object_name_4_5 is row 4, the first tile of the walk, so he counts as on it from his
			// first step.
			Assert.Contains(" on object_name_4_5", run.Run());
		}
	}

	[Fact]
	public void J2_TheInventorysSaveIsContinuedAfterARestart()
	{
		string prefs;
		// The first host saves after a two-tile walk. The second host opens the same prefs file
		// without calling SaveSlot, so 5,5 and the slingshot can only come from that save.
		using (HostRun run = Continue("1_2", 5, 3, "", "<item_1_1_7_slingshot>1</item_1_1_7_slingshot>"))
		{
			prefs = run.PrefsPath;
			run.Run("press DOWN", "wait 1", "release", "wait 1", "tap mGamePadController ButtonAction_B", "tap mInventoryPopupController ButtonActionSave");
		}
		using (HostRun run = new HostRun(prefs))
		{
			string screen = run.Run("wait 1", "scene ScenePlayGame", "wait 2", "tap mGamePadController ButtonAction_B");
			Assert.Contains("map: TileWork_1_2_generated", screen);
			Assert.Contains("player: 5,5", screen);
			Assert.Contains("label mItemNameLabel: Slingshot", screen);
		}
	}

	[Fact]
	public void J12_TheBreadMansQuestionAnsweredYesMakesHimFollow()
	{
		// Map 2_2 after the hooligans, the question asked once before: his event (x 1) asks again.
		using (HostRun run = Continue("2_2", 1, 2, "<EscapeHooligan>Y</EscapeHooligan><AskFollowBread>Y</AskFollowBread>"))
		{
			// The first choice answers yes. After two more taps, FollowBread is set and the sudoku
			// item has been given.
			Assert.Contains("label Choice0: text_2_2_25", run.Run(Examine));
			Assert.Contains("label mCharLabel0: text_2_2_18", run.Run("tap PlayGameController ButtonActionChoice0", "wait 1"));
			run.Run(Next);
			Assert.Contains("label mMessageLabel: text_2_2_20", run.Run(Next));
			Assert.Equal("Y", Info().GetStringData("FollowBread"));
			Assert.Equal("1", Info().ItemCount("item_2_2_sudoku"));
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void J10_TheSpecialRoomKeyOpensTheDoorToTheSpecialRoom()
	{
		// Map 4_7's room door (8,19), faced from below.
		using (HostRun run = Continue("4_7", 8, 20, "", "<item_4_7_special_room_key>1</item_4_7_special_room_key>"))
		{
			// Faces the door, uses the key on it, and A then moves the player to 4_9 at 5,5.
			run.Run("press UP", "release");
			run.Run(Use(0));
			string screen = run.Run("tap mGamePadController ButtonAction_A", "wait 2");
			Assert.Contains("map: TileWork_4_9_generated", screen);
			Assert.Contains("player: 5,5", screen);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void J10_The4_4KeyOpens4_2sLockedDoorTo4_8()
	{
		// Map 4_2's door (0,6), faced from the right: locked until the key is used on it.
		using (HostRun run = Continue("4_2", 1, 6, "", "<item_4_4_del_key>1</item_4_4_del_key>"))
		{
			run.Run("press LEFT", "release");
			// Before the key is used, A on the door only shows a message. After Next and Use(0), A
			// opens the way to 4_8.
			Assert.Contains("label mMessageLabel", run.Run("tap mGamePadController ButtonAction_A", "wait 1"));
			run.Run(Next);
			run.Run(Use(0));
			string screen = run.Run("tap mGamePadController ButtonAction_A", "wait 2");
			Assert.Contains("map: TileWork_4_8_generated", screen);
			Assert.Empty(Engine.Errors);
		}
	}

	// ---- rules ----

	[Fact]
	public void ABlockedTileOrAnOpenPopupStopsTheWalk()
	{
		// Held up from (1,3), the player stops under the centre door's event tile (1,1).
		using (HostRun run = Continue("1_2", 1, 3))
		{
			Assert.Contains("player: 1,2 facing UP", run.Run("press UP", "wait 2", "release", "wait 1"));
			// Its message popup hides the pad.
			run.Run("tap mGamePadController ButtonAction_A", "wait 1");
			// While the popup is open, the DOWN press moves nothing.
			Assert.Contains("player: 1,2 facing UP", run.Run("press DOWN", "wait 1", "release", "wait 1"));
		}
	}

	[Fact]
	public void WalkingDownMap1_1_2ShowsItsLettersRowByRowAndSavesTheLastOne()
	{
		// Rows 12, 14, 16 and 18 each show a letter; row 18 saves the set.
		using (HostRun run = Continue("1_1_2", 6, 10))
		{
			// One held walk goes from row 10 to row 19, passing the letter rows 12 to 18 on the
			// way.
			Assert.Contains("player: 6,19", run.Run("press DOWN", "wait 6", "release", "wait 1"));
			Assert.Empty(Engine.Errors);
			// SetLetter_1 is the flag that row 18 saves.
			Assert.Equal("Y", Info().GetStringData("SetLetter_1"));
		}
	}

	[Fact]
	public void UsingTheWrongItemChangesNothing()
	{
		using (HostRun run = Continue("1_7", 7, 2, "", "<item_1_2_cable>1</item_1_2_cable><item_1_1_8_stone>1</item_1_1_8_stone>"))
		{
			run.Run("press UP", "release");
			// Use(1) picks the second slot rather than the cable. No message appears, and the
			// cable count below stays at 1.
			Assert.DoesNotContain("mMessageLabel", run.Run(Use(1)));
			string screen = run.Run("tap mGamePadController ButtonAction_B");
			Assert.Contains("label mItemNameLabel: Stone", screen);
			Assert.Equal("1", Info().ItemCount("item_1_2_cable"));
			// The hub still says the wifi is off.
			run.Run("tap mInventoryPopupController ButtonActionClose", "wait 1");
			Assert.Contains("label mMessageLabel: text_1_7_2", run.Run(Examine));
		}
	}

	[Fact]
	public void AWrongPasswordKeepsTheDoorShut()
	{
		using (HostRun run = Continue("1_2", 5, 2))
		{
			run.Run(Examine);
			// Five 1s make a wrong code. Done then shows no message and plays the denied sound.
			run.Run("tap mPasswordPopup ButtonAction1", "tap mPasswordPopup ButtonAction1", "tap mPasswordPopup ButtonAction1",
				"tap mPasswordPopup ButtonAction1", "tap mPasswordPopup ButtonAction1");
			Assert.DoesNotContain("mMessageLabel", run.Run("tap mPasswordPopup ButtonActionDone", "wait 2"));
			Assert.True(AudioController.IsPlaying("sound_0_33_suntemple_access_denied"));
			// The lock asks again; the door tile takes nowhere.
			Assert.Contains("label mType_1_Label: _____", run.Run(Examine));
			run.Run("tap mPasswordPopup ButtonActionClose", "wait 1");
			run.Run(ToKakaoDoor);
			// The walk ends at 1,6 facing the door, and A leaves the player on 1_2 because the
			// door stays shut.
			string screen = run.Run("tap mGamePadController ButtonAction_A", "wait 1");
			Assert.Contains("map: TileWork_1_2_generated", screen);
			Assert.Contains("player: 1,6 facing LEFT", screen);
		}
	}

	[Fact]
	public void ClosingTheNamePopupKeepsTheEnteredName()
	{
		using (HostRun run = NamePopup())
		{
			// The input sends what was typed when it is entered (its submit); Close is not Done.
			run.Run("type Hana", "tap mInputNamePopup IntpuName", "tap mInputNamePopup ButtonActionClose", "wait 1");
			// Hero_Name is read from the same string data that holds the save's flags.
			Assert.Equal("Hana", Info().GetStringData("Hero_Name"));
		}
	}
}
