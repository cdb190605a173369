using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The tables and the placeholder assets, as the game's own code reads them. The game runs without
/// a server: it loads, then stops at connect with "Network error.".
/// </summary>
public class TablesTests : IDisposable
{
	private readonly string dataPath = Path.Combine(Path.GetTempPath(), "tables-tests-" + Guid.NewGuid().ToString("N"));

	public void Dispose()
	{
		if (Directory.Exists(dataPath))
		{
			Directory.Delete(dataPath, true);
		}
	}

	/// Starts the game and runs it through Logo and the loading steps. Returns everything it drew
	/// on the way.
	private string StartGame(out Host host)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		ushort closedPort = (ushort)((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();

		host = new Host("127.0.0.1", closedPort, dataPath, "us");
		string drawn = string.Empty;
		for (int i = 0; i < 80 && !drawn.Contains("\"Network error.\""); i++)
		{
			drawn += host.Do("wait 0.25") + host.Do("show");
		}
		Assert.Contains("\"Network error.\"", drawn);
		return drawn;
	}

	[Fact]
	public void LoadersFindEveryAsset()
	{
		Host host;
		StartGame(out host);

		// Both return false at the first texture that is not found.
		Assert.True(GUIResMgr.Init());
		Assert.True(GUIResMgr.LoadAllRes());

		Assert.NotNull(TextMgr.FindFont("nanumfont"));
		Assert.NotNull(TextMgr.FindFont("nanumfont-bold"));

		// AudioMgr.Init keeps whatever Resources.Load gave, null for a missing sound.
		Dictionary<string, AudioClip> clips = (Dictionary<string, AudioClip>)typeof(AudioMgr)
			.GetField("audioClips_", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Assert.Equal(40, clips.Count);
		foreach (KeyValuePair<string, AudioClip> clip in clips)
		{
			Assert.True(clip.Value != null, clip.Key);
		}
	}

	[Fact]
	public void TablesServeTheirCallers()
	{
		Host host;
		string loading = StartGame(out host);

		// The loading screen's tip dialog shows one of the tips.
		bool tipShown = false;
		for (int n = 1; TipInfo.FindTipSpec(n) != null; n++)
		{
			tipShown |= loading.Contains("\"" + TipInfo.FindTipSpec(n).tip + "\"");
		}
		Assert.True(tipShown);
		Assert.Null(TipInfo.FindTipSpec(TipInfo.GetCount() + 1));

		// Escape opens the exit dialog with its text; Escape again closes it.
		Assert.Contains("\"Quit the game?\"", host.Do("key Escape") + host.Do("show"));
		host.Do("key Escape");

		// The store as Main opens it after the server's sale info, which reruns ItemInfo.Init.
		Main.I.settingData.item_purchase_sale_percent = 30;
		Main.I.settingData.item_upgrade_sale_percent = 50;
		ItemInfo.Init(Main.I.optionData.languageCode);
		Main.I.user.SetCoin(1000);
		Main.I.user.SetLevel(1);
		Main.I.user.exp_ = 50;
		Main.I.user.useItemData.item_watch_flag = 1;
		Main.I.SetMainState(Main.MainState.STORE);
		host.Do("wait 0.2");

		// The item tab charges the chosen watch: 300 coins less 30 percent.
		Assert.Equal(790u, Main.I.user.GetCoin());
		Assert.Equal(210, Main.I.store.spentCoin);

		Main.I.store.SetTap(Store.Tap.UPGRADE);
		host.Do("wait 0.1");
		string store = host.Do("show");
		// The upgrade tab's first entry, the second avatar slot: 30 candy less 50 percent.
		Assert.Contains("\"15\"", store);
		// The top bar's exp: 50 of the 100 that level 2 needs.
		Assert.Contains("\"50%\"", store);

		// The tutorial's first page, and the Korean texts after the option dialog's language switch.
		Main.I.guiTutorialDlg.enable = true;
		host.Do("wait 1");
		Assert.Contains("\"Drag across gems of one color to link them.\"", host.Do("show"));
		Main.I.SetLanguageCode("kr");
		host.Do("wait 0.1");
		Assert.Contains("\"같은 색 보석을 드래그해서 연결하세요.\"", host.Do("show"));
		Assert.Contains("\"게임을 종료할까요?\"", host.Do("key Escape") + host.Do("show"));
	}
}
