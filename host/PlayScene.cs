/*
 * Builds the play scene in code under a root named PlayGameController: the play controller, a
 * player carrying every movement component, a camera that tracks him, a four-button pad, the black
 * cover and each popup, with the numbered children its lists index. References the code needs are
 * set directly, and Wiring.Wire fills the rest for the root and the ending controller. After
 * wiring, the popups and the ending's children are deactivated so play starts with none showing.
 * PadButton finds a pad button by the path built here, and Page and Many add numbered children to
 * a controller's lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ScenePlayGame: the play controller with its popups, the player, the camera, the pad, the black
/// cover and the ending controller (what the scene file held). Objects are named after the fields
/// that point at them; Wiring sets the rest.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// The order matches the mBtn_Up, mBtn_Down, mBtn_Left and mBtn_Right assignments below, which
	/// pick by index.
	/// </summary>
	static readonly string[] PadNames = { "up", "under", "left", "right" };

	/// <summary>The pad's collider for a direction: UP, DOWN, LEFT or RIGHT (found while the pad is hidden too).</summary>
	public static GameObject PadButton(string direction)
	{
		// Transform.Find also reaches inactive children by path, but GameObject.Find needs the
		// root itself active. "DOWN" maps to "under"; other directions are lowercased, so "UP"
		// gives ui_gameplay_up_btn.
		return GameObject.Find("PlayGameController").transform.Find("mGamePadController/mButtonListLeft/ui_gameplay_" + (direction == "DOWN" ? "under" : direction.ToLowerInvariant()) + "_btn").gameObject;
	}

	static void BuildPlayGame()
	{
		GameObject root = Obj("PlayGameController");
		csPlayGameController pg = root.AddComponent<csPlayGameController>();
		root.AddComponent<csGameInfoController>();

		GameObject player = Obj("Player");
		// Seen from above, he falls only in the cat run of map 2_6, whose tiles the box fits.
		player.AddComponent<Rigidbody2D>().gravityScale = 0;
		player.AddComponent<BoxCollider2D>().size = new Vector2(Prefabs.CatTile, Prefabs.CatTile);
		player.AddComponent<Animator>();
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<csCharacterController>();
		player.AddComponent<csCharacterNav>();
		player.AddComponent<csBombPlayerController>();
		// Added disabled; Look reports the cat only while this component is enabled.
		player.AddComponent<csCharacterNyangkkoController>().enabled = false;
		csPlayerFollow follow = player.AddComponent<csPlayerFollow>();
		follow.mCharacterNav = player.GetComponent<csCharacterNav>();
		follow.mMyCharController = player.GetComponent<csCharacterController>();
		pg.mPlayerObject = player;

		GameObject camera = Obj("Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<csCameraTracking>().mTargetObject = player;
		pg.mPlayerCamera = camera;

		// The pad's buttons lie apart from the map, one screen point each, on the list that
		// HideKeyPad hides while a popup is open.
		csGameJoyPadController pad = Add<csGameJoyPadController>("mGamePadController", root);
		pad.mUICamera = camera.GetComponent<Camera>();
		GameObject list = Obj("mButtonListLeft", pad.gameObject);
		SpriteRenderer[] buttons = new SpriteRenderer[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject button = Obj("ui_gameplay_" + PadNames[i] + "_btn", list);
			// Each button gets its own point two units apart, e.g. up at (-100,100) and right at
			// (-106,100), so a touch on one point hits only that button.
			button.transform.position = new Vector3(-100 - 2 * i, 100, 0);
			button.AddComponent<BoxCollider2D>();
			buttons[i] = button.AddComponent<SpriteRenderer>();
		}
		pad.mBtn_Up = buttons[0];
		pad.mBtn_Down = buttons[1];
		pad.mBtn_Left = buttons[2];
		pad.mBtn_Right = buttons[3];

		csBlackCoverComponent cover = Add<csBlackCoverComponent>("mBlackCover", root);
		cover.gameObject.AddComponent<UISprite>();
		// This collider blocks touches while the cover shows; Look treats a sprite whose collider
		// is disabled as faded out.
		cover.gameObject.AddComponent<BoxCollider>();
		Animator coverAnimator = cover.gameObject.AddComponent<Animator>();
		// Each cover trigger calls its done handler half a second after the animation starts.
		coverAnimator.BindEvent("EnableCover", "ShowAnimationDone", 0.5f);
		coverAnimator.BindEvent("DisableCover", "HideAnimationDone", 0.5f);

		csPopupMessage message = Add<csPopupMessage>("mMessagePopupController", root);
		message.gameObject.AddComponent<csPopupMessageBackground>().mMessageController = message;
		Many(message.mCharLabel, message.gameObject, "mCharLabel", 4);
		Many(message.mCharName, message.gameObject, "mCharName", 3);
		Many(message.mBackGround, message.gameObject, "mBackGround", 2);
		Many(message.mAtlas, message.gameObject, "mAtlas", 6);
		Many(message.mClothesSprite, message.gameObject, "mClothesSprite", 3);
		for (int i = 0; i < 12; i++)
			message.mClotheskey.Add("clothes_" + i + "_1");

		csPopupPassword password = Add<csPopupPassword>("mPasswordPopup", root);
		Many(password.mTypePassword, password.gameObject, "mTypePassword", 3);
		Add<UILabel>("mType_1_Label", password.gameObject);
		Add<UILabel>("mType_2_Label", password.gameObject);
		foreach (UIButton lockCover in Many(password.mLockCover, password.gameObject, "mLockCover", 10))
			lockCover.normalSprite = "ui_lock_cover_1";

		csCashStorePopupController store = Add<csCashStorePopupController>("mCashPopupController", root);
		// The second layer is created hidden; it is not a child that the loop below deactivates.
		Add<csCashShopSecondLayerController>("mMessageControllerLayer", root).gameObject.SetActive(false);
		// HeartPage's buttons carry indexes 1 to 4, GoldPage's 0 to 3; SpeedPage gets one
		// unindexed button.
		Page<csHeartBaseController>(store, "HeartPage", 1, 4);
		Page<csChargeBaseController>(store, "GoldPage", 0, 4);
		Page<csSpeedBaseController>(store, "SpeedPage", -1, 1);
		Page<csPopupWater>(store, "WaterPage", 0, 1);

		csInventoryPopupController inventory = Add<csInventoryPopupController>("mInventoryPopupController", root);
		Many(inventory.mItemButtons, inventory.gameObject, "ItemButton", 12);
		foreach (csInventoryButtonItem item in inventory.mItemButtons)
			item.mControllerListener = inventory;

		GameObject choices = Obj("mActionPopup", root);
		Many(pg.mActionLabels, choices, "Choice", 3);
		Add<csPopupRoomMove>("mRoomMovePopup", root);
		UIInput nameInput = Add<UIInput>("mUiInput", Add<csPopupInputName>("mInputNamePopup", root).gameObject);
		nameInput.label = Add<UILabel>("label", nameInput.gameObject);
		csStoryPopupController story = Add<csStoryPopupController>("mStoryPopupController", root);
		Add<UISprite>("mSpriteObject1", story.gameObject);
		Add<UISprite>("mSpriteObject2", story.gameObject);
		Add<csPopupCenterMessage>("mCenterMessagePopup", root);
		csPopupCustomizeBuy customize = Add<csPopupCustomizeBuy>("mCustomize", root);
		Many(customize.mPriceButton, customize.gameObject, "mPriceButton", 10);
		Add<csPopupChicken>("mChickenPopup", root);
		Add<csPopupBombItem>("mBombPopup", root);
		Add<csDairyController>("mDairyPopup", root);
		Add<csShadowController>("mShadowController", root);
		Obj("mGameOverRetryButton", Obj("mGameOverPanel", root));

		Add<csPlayEndingController>("EndingGameController");

		// The popups are still active during both Wire calls; Transform.Find reaches them
		// afterwards by name.
		Wiring.Wire(root);
		Wiring.Wire(GameObject.Find("EndingGameController"));
		foreach (string hidden in new[] { "mMessagePopupController", "mPasswordPopup", "mCashPopupController", "mInventoryPopupController",
			"mActionPopup", "mRoomMovePopup", "mInputNamePopup", "mStoryPopupController", "mCenterMessagePopup", "mCustomize",
			"mChickenPopup", "mBombPopup", "mDairyPopup", "mGameOverPanel", "mQuizPopup" })
			root.transform.Find(hidden).gameObject.SetActive(false);
		// Only the direct children are deactivated; the controller itself stays active, so
		// GameObject.Find can still reach it.
		foreach (Transform t in GameObject.Find("EndingGameController").transform)
			t.gameObject.SetActive(false);
	}

	/// <summary>A store page: its controller and its buy buttons, TRYBUY&lt;first&gt; on (no index when first is -1).</summary>
	static void Page<T>(csCashStorePopupController store, string name, int first, int count) where T : csEventReceiver
	{
		T page = Add<T>(name, store.gameObject);
		store.mTabPage.Add(page.gameObject);
		for (int i = 0; i < count; i++)
		{
			// With first 0 and count 4 this makes GoldPageBuy0 to GoldPageBuy3 with indexes "0" to
			// "3"; with first -1 the name is just name + "Buy" and the index empty.
			csDefaultButtonListener button = Add<csDefaultButtonListener>(name + "Buy" + (first < 0 ? "" : (first + i).ToString()), page.gameObject);
			// The page receives the button's index, which tells it which item to buy.
			button.mListener = page;
			button.mIndex = first < 0 ? string.Empty : (first + i).ToString();
		}
	}

	/// <summary>
	/// Appends to the list it is given rather than replacing it, and returns that same list so
	/// callers can loop over it, as the lock covers do. Names run from name + "0" up.
	/// </summary>
	static List<T> Many<T>(List<T> list, GameObject parent, string name, int count) where T : Component
	{
		for (int i = 0; i < count; i++)
			list.Add(Add<T>(name + i, parent));
		return list;
	}

	/// <summary>
	/// Overload for lists of plain objects: each entry is an empty child with no component added.
	/// </summary>
	static List<GameObject> Many(List<GameObject> list, GameObject parent, string name, int count)
	{
		for (int i = 0; i < count; i++)
			list.Add(Obj(name + i, parent));
		return list;
	}
}
