using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Sets the engine up (settings, the game's server, scenes, prefabs) and runs the commands.
/// </summary>
public static class GameHost
{
	static GameServer mServer;

	public static void Start()
	{
		mServer = GameServer.Start();
		string address = "127.0.0.1:" + mServer.Port;
		WWW.HostMap["timer.example"] = address;
		WWW.HostMap["ads.example"] = address;
		Scenes.Register();
		Resources.PrefabFactory = Prefabs.Build;
		Engine.LoadScene(Scenes.Intro);
	}

	public static void Stop()
	{
		Engine.Quit();
		mServer.Stop();
	}

	/// <summary>Runs one command; false on quit.</summary>
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		string arg = words.Length > 1 ? words[1] : string.Empty;
		switch (words[0])
		{
		case "wait":
			Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "press":
			if (GameObject.Find("PlayGameController") == null)
			{
				Console.WriteLine("no pad");
				break;
			}
			Input.SetTouch(Scenes.PadButton(arg.ToUpperInvariant()).transform.position);
			Engine.Step();
			break;
		case "release":
			Input.ClearTouch();
			Engine.Step();
			break;
		case "tap":
			Tap(arg);
			Engine.Step();
			break;
		case "type":
			TypeText(arg);
			Engine.Step();
			break;
		case "key":
			Input.PressKey(arg == "space" ? KeyCode.Space : (KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
			Engine.Step();
			break;
		case "scene":
			Application.LoadLevel(arg);
			Engine.Step();
			break;
		case "look":
			Console.Write(Look());
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
		}
		return true;
	}

	/// <summary>A click on a UI button: calls the named handler on the named active object.</summary>
	static void Tap(string arg)
	{
		string[] parts = arg.Split(' ');
		GameObject target = GameObject.Find(parts[0]);
		if (target == null)
		{
			Console.WriteLine("no active object " + parts[0]);
			return;
		}
		// By name, as the engine sends messages: a handler that throws is reported as a script's error.
		target.SendMessage(parts[1]);
	}

	/// <summary>Keyboard text into the active input field.</summary>
	static void TypeText(string text)
	{
		UIInput input = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<UIInput>()).FirstOrDefault(i => i != null);
		if (input == null)
		{
			Console.WriteLine("no active input");
			return;
		}
		input.value = text;
		if (input.label != null)
			input.label.text = text;
	}

	/// <summary>What is on screen: the scene, the map and the player's tile, then the active labels and sprites.</summary>
	public static string Look()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.AppendLine("scene: " + Engine.CurrentScene);
		GameObject pgc = GameObject.Find("PlayGameController");
		csPlayGameController pg = pgc == null ? null : pgc.GetComponent<csPlayGameController>();
		if (pg != null && pg.mPlayerObject != null)
		{
			csCharacterController cc = pg.mPlayerObject.GetComponent<csCharacterController>();
			sb.AppendLine("map: " + pg.mCurrentMapString);
			if (cc != null && cc.mCurrentPlayerTile != null)
				sb.AppendLine("player: " + cc.mCurrentIndex.x + "," + cc.mCurrentIndex.y + " facing " + cc.mCurrCharDirection + " on " + cc.mCurrentPlayerTile.name);
			// In map 2_6's cat run he moves freely, in world units.
			csCharacterNyangkkoController cat = pg.mPlayerObject.GetComponent<csCharacterNyangkkoController>();
			if (cat != null && cat.enabled)
				sb.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "cat: {0:0.00},{1:0.00} facing {2}{3}", pg.mPlayerObject.transform.position.x, pg.mPlayerObject.transform.position.y, cat.mCurrCharDirection, cat.mIsJump ? " jumping" : ""));
			// Companions: the map's tile nearest to them.
			csTileInfo[] grid = cc != null && cc.mCurrentPlayerTile != null ? cc.mCurrentPlayerTile.transform.parent.GetComponentsInChildren<csTileInfo>(true) : new csTileInfo[0];
			foreach (GameObject f in new[] { pg.mGirlObject, pg.mBreadManObject, pg.mSubBoyObejct }.Where(f => f != null && f.activeInHierarchy && grid.Length > 0))
			{
				csTileInfo near = grid.OrderBy(t => Vector2.Distance(t.transform.position, f.transform.position)).First();
				sb.AppendLine("follower " + f.name + ": " + near.mTileIndexX + "," + near.mTileIndexY);
			}
		}
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			UILabel label = o.GetComponent<UILabel>();
			if (label != null && !string.IsNullOrEmpty(label.text))
				sb.AppendLine("label " + o.name + ": " + label.text);
			// A cover whose touch-blocking collider is off has faded out.
			UISprite sprite = o.GetComponent<UISprite>();
			Collider blocker = o.GetComponent<Collider>();
			if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName) && (blocker == null || blocker.enabled))
				sb.AppendLine("sprite " + o.name + ": " + sprite.spriteName);
		}
		return sb.ToString();
	}
}
