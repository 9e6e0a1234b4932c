using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes, built as the engine's scene files would hold them: objects, components, and the
/// inspector references (component fields by type, object fields by name).
/// </summary>
public static partial class Scenes
{
	public const string Intro = "SceneIntro";

	public static void Register()
	{
		Engine.RegisterScene(Intro, () => Obj("IntroController").AddComponent<csIntroController>());
		Engine.RegisterScene("SceneMain", BuildMain);
		Engine.RegisterScene("ScenePlayGame", BuildPlayGame);
	}

	static void BuildMain()
	{
		csPopupAlbum album = Obj("PopupAlbum").AddComponent<csPopupAlbum>();
		album.mBase = Obj("AlbumBase", album.gameObject);
		for (int i = 0; i < 12; i++)
			album.mAlbumItem.Add(Add<UISprite>("AlbumItem" + i, album.mBase).gameObject.AddComponent<UIButton>());
		album.mBase.SetActive(false);

		csMainMessageSet options = Obj("MainMessageSet").AddComponent<csMainMessageSet>();
		foreach (string name in new[] { "BGMButton", "EffectButton", "VibrationButton" })
		{
			GameObject button = Obj(name, options.gameObject);
			button.AddComponent<Animator>();
			options.mButtonObject.Add(button);
		}

		// What the main scene started: the hearts, brought up to the timer server's time, and the house ads.
		csHeartInfoManager.GetInstance().ServerTimeRefresh();
		csSolrofenLibManager.GetInstance();

		// The developers' invincibility switch.
		csTestMuzukButton invincible = Obj("TestMuzukButton").AddComponent<csTestMuzukButton>();
		invincible.mSpriteObject = Obj("mSpriteObject", invincible.gameObject);
	}

	/// <summary>A new object in the scene, under a parent if one is given.</summary>
	public static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A new object with a component, returned.</summary>
	public static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}
}
