/*
 * Checks two server-driven features against saved prefs and a local ad server. Away backdates the
 * saved timer so that ServerTimeRefresh sees a gap, and the heart tests read back the count and
 * the timer it leaves. The first ad test starts GameServer and maps the ads host to it. The ad
 * tests drive the ad popups by taps, then compare the titles shown and the calls and clicks
 * counted.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's servers: hearts earned while away from the timer server's time (J21), and
/// the house ads from the ad server's list (J35), which SceneMain loads as it starts.
/// </summary>
public class ServerTests
{
	static string Saved(string key) { return csPlayerSecure.GetInstance().GetString(key); }

	/// <summary>
	/// Writes the heart count and a last-refresh time set seconds before now, as if the player had
	/// been away that long.
	/// </summary>
	static void Away(string hearts, long seconds)
	{
		csPlayerSecure.GetInstance().SetString("CurrentUserHeartCount", hearts);
		csPlayerSecure.GetInstance().SetString("CurrentTimerFromServer", (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - seconds).ToString());
	}

	[Fact]
	public void HeartsEarnedWhileAwayComeFromTheServersTime()
	{
		using (HostRun run = new HostRun())
		{
			// 1230 seconds at 600 a heart gives 2 hearts, so 2 + 2 = 4. The timer advances by 1200
			// rather than jumping to now.
			Away("2", 2 * 600 + 30);
			long last = long.Parse(Saved("CurrentTimerFromServer"));
			csHeartInfoManager.GetInstance().ServerTimeRefresh();
			run.Run("wait 0.1");
			Assert.Equal("4", Saved("CurrentUserHeartCount"));
			// The 30 seconds left over count towards the next heart.
			Assert.Equal((last + 2 * 600).ToString(), Saved("CurrentTimerFromServer"));
		}
	}

	[Fact]
	public void HeartsFromTheServersTimeStopAtTheMaximum()
	{
		using (HostRun run = new HostRun())
		{
			// 6000 seconds would give 10 hearts, but the count stops at 5 and the timer is set to
			// about now.
			Away("3", 10 * 600);
			csHeartInfoManager.GetInstance().ServerTimeRefresh();
			run.Run("wait 0.1");
			Assert.Equal("5", Saved("CurrentUserHeartCount"));
			Assert.InRange(long.Parse(Saved("CurrentTimerFromServer")) - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -5, 0);
		}
	}

	[Fact]
	public void HouseAdsFromSceneMainsStartShowFromTheServersListAndCountCallsAndClicks()
	{
		using (HostRun run = new HostRun())
		{
			GameServer server = GameServer.Start();
			// Requests to ads.example go to the local server's port.
			WWW.HostMap["ads.example"] = "127.0.0.1:" + server.Port;
			try
			{
				Assert.Contains("sprite mAdImage: http://localhost/ads/sample_puzzle/land.png", run.Run("wait 0.1", "tap SolrofenLibManager ShowSolrofenAd"));
				run.Run("tap PopupSolrofenADFullAD_Land(Clone) ButtonActionClick", "wait 0.1");

				// The dialog's list is sorted by order_mid, highest first.
				Assert.Contains("label mTitleLabel: Sample Runner", run.Run("tap SolrofenLibManager ShowSolrofenAd"));
				run.Run("tap PopupSolrofenADDialog_Land(Clone) ButtonActionClose");

				string list = run.Run("tap SolrofenLibManager ShowpopupSolrofenAdList");
				Assert.Contains("label mTitleLabel_0: Sample Puzzle", list);
				Assert.Contains("label mTitleLabel_1: Sample Runner", list);
				Assert.Contains("label mDescLabel_2: Grow a little farm, one field at a time.", list);
				Assert.Null(GameObject.Find("mItemObject_3"));
				run.Run("tap mButton_1 ButtonAction", "wait 0.1");

				// The totals cover every popup shown above. The last reported state is the list's
				// click: pid 102, type applist.
				Assert.Equal(5, server.CallCount);
				Assert.Equal(2, server.ClickCount);
				Assert.Equal("102 applist", server.LastState["ad_pid"] + " " + server.LastState["ad_type"]);
				Assert.Empty(Engine.Errors);
			}
			finally
			{
				server.Stop();
			}
		}
	}

	[Fact]
	public void AnAdFlaggedNIsLeftOutOfThatList()
	{
		using (HostRun run = new HostRun())
		{
			csSolrofenLibManager ads = csSolrofenLibManager.GetInstance();
			run.Run("wait 0.1");
			// Dialogs: Runner (order 3), Puzzle (order 1), then round again; Farm's enable_mid is "N".
			List<string> titles = new List<string>();
			// Three dialogs in a row cycle through the enabled ads in order, so Farm never
			// appears.
			for (int i = 0; i < 3; i++)
			{
				ads.ShowPopupSolrofenADDialog();
				titles.Add(Regex.Match(run.Run(), "label mTitleLabel: (.*)").Groups[1].Value);
				run.Run("tap PopupSolrofenADDialog_Land(Clone) ButtonActionClose");
			}
			Assert.Equal(new[] { "Sample Runner", "Sample Puzzle", "Sample Runner" }, titles);
		}
	}
}
