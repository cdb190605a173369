using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The result screen and its level-up and rank-up dialogs, the roulette, the ads and the hack check,
/// each as a player reaches it from the main menu.
/// </summary>
public class ResultRouletteAdsTests
{
	/// Waits until the frame has the enabled button `what`, then taps it.
	static void TapWhenReady(GameRun run, string what)
	{
		for (int i = 0; i < 80 && !Regex.IsMatch(run.Show(), @"^Button .*" + Regex.Escape(what) + @"$", RegexOptions.Multiline); i++)
		{
			run.Do("wait 0.25");
		}
		run.Tap(what);
	}

	/// Taps the first enabled button `what` of the frame (a message box's OK, left of its cancel).
	static void TapFirst(GameRun run, string what)
	{
		Match m = null;
		for (int i = 0; i < 80 && !(m = Regex.Match(run.Show(), @"^Button \((\d+),(\d+) (\d+)x(\d+)\) .*" + Regex.Escape(what) + "$", RegexOptions.Multiline)).Success; i++)
		{
			run.Do("wait 0.25");
		}
		Assert.True(m.Success, run.Show());
		run.Do("tap " + (int.Parse(m.Groups[1].Value) + int.Parse(m.Groups[3].Value) / 2) + " " + (int.Parse(m.Groups[2].Value) + int.Parse(m.Groups[4].Value) / 2));
	}

	/// A game from the main menu (a new player's, unless `menu` is already up), played to the
	/// result screen: the clock runs out and the last-fever offer is closed. `during` runs while
	/// the game is on.
	static void ToResult(GameRun run, Action during = null, bool menu = false)
	{
		if (!menu)
		{
			run.ToMainMenu("Alice");
		}
		GamePlayTests.ToPlay(run);
		during?.Invoke();
		for (int i = 0; i < 300 && Main.I.mainState != Main.MainState.RESULT; i++)
		{
			run.Do("wait 0.5");
			if (run.Show().Contains("img_pop_last-fever"))
			{
				run.Do("tap 405 159");
			}
		}
		Assert.Equal(Main.MainState.RESULT, Main.I.mainState);
	}

	[Fact]
	public void ResultOkShowsAnInterstitialAndReturnsToTheMenu()
	{
		using (GameRun run = new GameRun())
		{
			ToResult(run);
			TapWhenReady(run, "btn_146-green]");
			run.Do("wait 2");
			Assert.Contains("Admob_ShowInterstitialAd", run.log);
			Assert.Equal(Main.MainState.MAIN_MENU, Main.I.mainState);
		}
	}

	[Fact]
	public void ResultStoreButtonOpensTheStore()
	{
		using (GameRun run = new GameRun())
		{
			ToResult(run);
			TapWhenReady(run, "btn_146-blue]");
			run.Until("text_start");
			Assert.Equal(Main.MainState.STORE, Main.I.mainState);
		}
	}

	[Fact]
	public void LevelUpGivesItsBonusCandy()
	{
		using (GameRun run = new GameRun())
		{
			// The exp of level 2 already gathered: the game's end levels the player up.
			ToResult(run, () => Main.I.user.exp_ = (uint)LevelInfo.FindLevelSpec(2).needExp);
			uint cash = Main.I.user.GetCash();
			TapWhenReady(run, "btn_146-green]");
			run.Until("text_level-up");
			TapWhenReady(run, "btn_146-green]");
			run.Do("wait 2");
			Assert.Contains("CS_SET_LEVELUP_BONUS_REQ", run.server.received);
			Assert.Equal(cash + (uint)LevelInfo.FindLevelSpec(2).bonusCash, Main.I.user.GetCash());
			Assert.Equal(Main.MainState.MAIN_MENU, Main.I.mainState);
		}
	}

	[Fact]
	public void RankUpSharesOnFacebookAndKakaoStory()
	{
		using (GameRun run = new GameRun())
		{
			// Another player is ahead until this game's score passes theirs.
			run.server.users.Add(new UserRecord { id = 99, name = "Bob", score = 1, weekScore = 1, bestScore = 1 });
			ToResult(run, () => GamePlayTests.Drag(run, GamePlayTests.FindChain(new List<Cell>(), 3).ToArray()));
			TapWhenReady(run, "btn_146-green]");
			// The player's row shows the score that now ranks first.
			string frame = run.Until("text_rank-up");
			Assert.Contains("\"" + run.server.users.Find(u => u.name == "Alice").score.ToString("#,##0") + "\"", frame);

			TapWhenReady(run, "btn_facebook]");
			TapWhenReady(run, "btn_facebook]");
			Assert.Contains("Facebook_Login", run.log);
			Assert.Contains("Facebook_Shared", run.log);

			TapWhenReady(run, "btn_kakao]");
			Match share = Regex.Match(run.log, @"KakaoStory_SendPostingImage\(""?([^"")]*)");
			Assert.True(share.Success, run.log);
			Assert.True(File.Exists(share.Groups[1].Value), share.Groups[1].Value);

			TapWhenReady(run, "btn_146-green]");
			run.Do("wait 2");
			Assert.Equal(Main.MainState.MAIN_MENU, Main.I.mainState);
		}
	}

	/// The roulette screen, opened by the main menu's roulette button.
	static string ToRoulette(GameRun run)
	{
		for (int i = 0; i < 40 && Main.I.mainState != Main.MainState.ROULETTE; i++)
		{
			run.Do("tap 81 576");
			run.Do("wait 0.25");
		}
		string frame = run.Until("tittle_(us)lucky-spin");
		Assert.Equal(Main.MainState.ROULETTE, Main.I.mainState);
		return frame;
	}

	/// The count of free spins the roulette screen shows.
	static string SpinsShown(GameRun run)
	{
		return Regex.Match(run.Show(), @"^Label \(296,573 36x36\) ""(\d+)""", RegexOptions.Multiline).Groups[1].Value;
	}

	[Fact]
	public void RouletteSpinPaysItsPrizeAndListsTheWinner()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu("Alice");
			// Two free spins the server gave meanwhile: the roulette shows the server's count.
			run.server.users[0].roulette = 2;
			ToRoulette(run);
			Assert.Equal("2", SpinsShown(run));

			TapWhenReady(run, "btn_174-green]");
			string result = run.Until("img_pop_lucky-gift");
			Assert.Contains("\"50 coins!\"", result);
			TapWhenReady(run, "btn_174-green]");
			run.Do("wait 2");
			Assert.Equal(50u, Main.I.user.GetCoin());
			Assert.Equal("1", SpinsShown(run));
			Assert.Matches(@"Label \(194,17 93x42\) ""50""", run.Show());

			// The winners button lists today's winners, this player among them.
			run.Do("tap 77 94");
			run.Until("\"Alice\"");
			Assert.Contains("CS_ROULETTE_GET_WINNER_LIST_REQ", run.server.received);
		}
	}

	[Fact]
	public void RouletteFreeSpinByVideo()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu("Alice");
			ToRoulette(run);
			Assert.Equal("0", SpinsShown(run));

			// The video button asks first, the video plays to its end, then the reward is confirmed.
			run.Do("tap 332 668");
			TapFirst(run, "btn_108-green]");
			TapFirst(run, "btn_108-green]");
			run.Do("wait 2");
			Assert.Contains("CS_EARN_CASH_REQ", run.server.received);
			Assert.Contains("CS_UPDATE_DAILY_COUNT_REQ", run.server.received);
			Assert.Equal("1", SpinsShown(run));

			TapWhenReady(run, "btn_174-green]");
			run.Until("img_pop_lucky-gift");
			Assert.Equal(0, run.server.users[0].roulette);
		}
	}

	[Fact]
	public void RouletteTodaysGiftOpensTheWebView()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu("Alice");
			ToRoulette(run);
			run.Do("tap 77 151");
			run.Do("wait 1");
			Assert.True(Main.I.guiWebViewDlg.enable);
			Assert.Contains("WebViewSetting(\"http://blog.example/today-gift/", run.log);
		}
	}

	[Fact]
	public void AdFreePlayerGetsNoBannerNorInterstitial()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu("Alice");
			Assert.Contains("Admob_CreateBanner", run.log);
			// The server marks the player ad-free (as after a purchase); the next start has no ads.
			run.server.users[0].adFree = 1;
			run.Restart();
			run.log = string.Empty;
			run.ToMenuReady();
			ToResult(run, null, true);
			TapWhenReady(run, "btn_146-green]");
			run.Do("wait 2");
			Assert.Equal(Main.MainState.MAIN_MENU, Main.I.mainState);
			Assert.DoesNotContain("Admob_CreateBanner", run.log);
			Assert.DoesNotContain("Admob_ShowBanner", run.log);
			Assert.DoesNotContain("Admob_ShowInterstitialAd", run.log);
		}
	}

	[Fact]
	public void PauseRestartAndQuitShowAnInterstitial()
	{
		using (GameRun run = new GameRun())
		{
			GamePlayTests.StartGame(run);
			run.Do("tap 440 40");
			TapWhenReady(run, "btn_146-blue]");
			run.Until("text_start");
			Assert.Equal(Main.MainState.STORE, Main.I.mainState);
			Assert.Single(Regex.Matches(run.log, "Admob_ShowInterstitialAd"));

			GamePlayTests.ToPlay(run);
			run.Do("tap 440 40");
			TapWhenReady(run, "btn_146-yellow]");
			run.Do("wait 2");
			Assert.Equal(Main.MainState.MAIN_MENU, Main.I.mainState);
			Assert.Equal(2, Regex.Matches(run.log, "Admob_ShowInterstitialAd").Count);
		}
	}

	[Fact]
	public void OfferWallsConnectAndMetapsPointsBecomeCandy()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu("Alice");
			Assert.Contains("DirectTap_Connect(): connected", run.log);
			uint cash = Main.I.user.GetCash();

			// Nothing in the game opens the offer wall; the player completes its offer there.
			MetapsManager.I.LaunchOfferWall(Main.I.user.GetId().ToString(), "candy");
			TapFirst(run, "btn_108-green]");
			run.Do("wait 1");
			Assert.Contains("CS_EARN_CASH_REQ", run.server.received);
			Assert.Equal(cash + 10, Main.I.user.GetCash());
			Assert.Equal(0, MetapsManager.I.metapsPoint);
		}
	}

	[Fact]
	public void ChangedScoreIsReportedWithBlockReq()
	{
		using (GameRun run = new GameRun())
		{
			// Memory changed under the game: the score no longer matches its trace. The check
			// runs every 5 s; the report goes with the next reply from the server, here the
			// saved score's.
			ToResult(run, () =>
			{
				typeof(GamePlay).GetField("score_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.SetValue(Main.I.gamePlay, 5000);
				run.Do("wait 6");
				Assert.Equal("score", Main.I.user.GetHackFlag());
			});
			Assert.Contains("CS_BLOCK_REQ", run.server.received);
			Assert.True(run.server.users[0].blocked);
		}
	}
}
