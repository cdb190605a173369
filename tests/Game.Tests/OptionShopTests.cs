/*
 * Each test drives a GameRun from the main menu with taps, typed keys and waits, then checks the
 * frame text, the log and the requests and records kept by run.server. Request counts are read
 * with Received before and after an action, so an assertion covers only what that action sent.
 * Several tests change run.server.users[0] and then call Restart and ToMenuReady, so the client
 * logs in again and loads the changed record. Taps given as coordinates assume that a dialog has
 * finished opening, which is why most of them follow a wait.
 */
using System.Text.RegularExpressions;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The option dialog, the coin and candy shops and the Kakao version's reward, as a player has them
/// from the main menu.
/// </summary>
public class OptionShopTests
{
	// The option dialog's controls, in the layout's coordinates once it has slid in.
	private const string MUSIC = "tap 210 176", SOUND = "tap 416 176", VIBRATION = "tap 210 236",
		PUSH = "tap 416 236", OPENING = "tap 210 296", KOREAN = "tap 240 407",
		TUTORIAL = "tap 102 636", YOUTUBE = "tap 240 636", WEBSITE = "tap 378 636";
	// The message box's YES when it offers YES and NO.
	private const string YES = "tap 174 404";

	/// <summary>
	/// Taps the settings icon, waits a second so the dialog has slid into the position the
	/// coordinate constants assume, and returns the first frame that shows the language flag.
	/// </summary>
	private static string OpenOptions(GameRun run)
	{
		run.Tap("btn_icon_settings");
		run.Do("wait 1");
		return run.Until("icon_flag_language");
	}

	// ---- options ----

	[Fact]
	public void OptionTogglesAreSavedAndKeptAfterARestart()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu();
			OpenOptions(run);
			// All five toggles, push among them, together must add exactly one push-registration
			// request by three seconds after the dialog closes.
			int sent = run.Received("CS_SET_PUSH_REG_ID_REQ");
			foreach (string toggle in new[] { MUSIC, SOUND, VIBRATION, PUSH, OPENING })
			{
				run.Do(toggle);
			}
			run.Tap("btn_close]");
			run.Do("wait 3");
			Assert.Equal(sent + 1, run.Received("CS_SET_PUSH_REG_ID_REQ"));

			// The log is cleared so that only the second start is searched; with the opening
			// toggle changed, that start must not name title.mp4.
			run.log = string.Empty;
			run.Restart();
			run.ToMenuReady();
			Assert.DoesNotContain("title.mp4", run.log);
			string frame = OpenOptions(run);
			// Five lines with check-box1 and none with check-box2 mean every toggle came back in
			// the state it was switched to.
			Assert.Equal(5, frame.Split('\n').Count(l => l.Contains("bg_set_check-box1]")));
			Assert.DoesNotContain("bg_set_check-box2]", frame);
		}
	}

	[Fact]
	public void VibrationBuzzesOnlyWhenTurnedOn()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu();
			OpenOptions(run);
			// The first tap must not vibrate and the second must log vibrate(50); each tap's
			// output is joined with the output of its wait, so a buzz reported during the wait
			// still counts.
			Assert.DoesNotContain("vibrate", run.Do(VIBRATION) + run.Do("wait 0.5"));
			Assert.Contains("vibrate(50)", run.Do(VIBRATION) + run.Do("wait 0.5"));
		}
	}

	[Fact]
	public void LanguageSwitchChangesTheTextsAndTellsTheServer()
	{
		using (GameRun run = new GameRun("us"))
		{
			run.ToMainMenu();
			Assert.Contains("\"Music\"", OpenOptions(run));
			// Switching to Korean must send one language request but no push-registration request,
			// so both counts are taken beforehand.
			int sent = run.Received("CS_SET_LANG_REQ"), pushSent = run.Received("CS_SET_PUSH_REG_ID_REQ");
			run.Do(KOREAN);
			run.Do("wait 0.5");
			string frame = run.Show();
			Assert.Contains("\"음악\"", frame);
			Assert.Contains("tittle_main(kr)", frame);
			run.Tap("btn_close]");
			run.Do("wait 3");
			Assert.Equal(sent + 1, run.Received("CS_SET_LANG_REQ"));
			Assert.Equal(pushSent, run.Received("CS_SET_PUSH_REG_ID_REQ"));
		}
	}

	[Fact]
	public void AccountResetAsksFirstThenWithdrawsAndQuits()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu();
			OpenOptions(run);
			// The reset button is absent in this language; it appears only after the switch to
			// Korean.
			Assert.DoesNotContain("btn_reset", run.Show());
			run.Do(KOREAN);
			run.Do("wait 0.5");
			run.Tap("btn_reset");
			run.Until("\"NO\"");
			run.Do("wait 0.5");
			// In this box the green button declines, so no withdrawal request is sent.
			run.Tap("btn_108-green");
			run.Do("wait 1");
			Assert.Equal(0, run.Received("CS_WITHDRAWAL_REQ"));

			run.Tap("btn_reset");
			run.Until("\"NO\"");
			run.Do("wait 0.5");
			// Confirming sends one withdrawal, quits the game, deletes the server record and
			// removes the saved language key.
			run.Do(YES);
			run.Do("wait 2");
			Assert.Equal(1, run.Received("CS_WITHDRAWAL_REQ"));
			Assert.Contains("the game quit", run.log);
			Assert.Empty(run.server.users);
			Assert.False(PlayerPrefs.HasKey("option-language-code"));
		}
	}

	[Fact]
	public void GoogleAndFacebookLogInAndOut()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu();
			OpenOptions(run);
			run.Tap("btn_146-google");
			// The first tap opens a popup; the second tap, on that popup's Google button, logs in.
			run.Until("bg_pop1_s");
			run.Do("wait 1");
			run.Tap("btn_146-google");
			run.Do("wait 1");
			Assert.True(GooglePlayGameServiceManager.I.isLogin);
			// Once logged in, the same button reads Logout, so the next tap on it logs out.
			Assert.Contains("(215,529 90x72) \"Logout\"", run.Show());
			run.Tap("btn_146-google");
			run.Do("wait 0.5");
			Assert.False(GooglePlayGameServiceManager.I.isLogin);

			run.Tap("btn_146-facebook");
			run.Do("wait 1");
			Assert.True(FacebookManager.I.isLogin);
			Assert.Contains("(366,530 90x72) \"Logout\"", run.Show());
			run.Tap("btn_146-facebook");
			run.Do("wait 0.5");
			Assert.False(FacebookManager.I.isLogin);
			Assert.Contains("Facebook_Logout", run.log);
		}
	}

	[Fact]
	public void TutorialTurnsPageByPageAndClosesAfterTheLast()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu();
			OpenOptions(run);
			run.Do(TUTORIAL);
			run.Until("img_tip1]");
			run.Do("wait 1");
			// Next moves through pages 2 to 7; then Prev goes back to 6, and two more taps on Next
			// reach 7 and then close the tutorial.
			for (int page = 2; page <= 7; page++)
			{
				run.Tap("btn_next");
				Assert.Contains("img_tip" + page + "]", run.Show());
			}
			run.Tap("btn_prev");
			Assert.Contains("img_tip6]", run.Show());
			run.Tap("btn_next");
			run.Tap("btn_next");
			run.Do("wait 1");
			Assert.DoesNotContain("img_tip", run.Show());
		}
	}

	[Fact]
	public void BlogOpensInTheWebViewAndTheLinksGoToTheDevice()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu();
			OpenOptions(run);
			run.Tap("btn_146-blue");
			run.Until("img_notice_top02");
			run.Do("wait 1");
			// The blog is opened inside the game's web view, and closing the view is logged as
			// well.
			Assert.Contains("WebViewSetting(\"http://blog.example/studio/50190652175\"", run.log);
			run.Tap("btn_close]");
			run.Do("wait 1");
			Assert.Contains("WebViewClose()", run.log);

			// YouTube and the website are handed to device calls, as the log shows, instead of the
			// web view.
			run.Do(YOUTUBE);
			run.Do(WEBSITE);
			run.Do("wait 0.5");
			Assert.Contains("gotoYoutube(\"http://www.youtube.com/user/ExampleStudio\")", run.log);
			Assert.Contains("gotoWeb(\"http://m.blog.example/studio/50187853223\", 0)", run.log);
		}
	}

	// ---- coin and candy shops ----

	[Fact]
	public void CoinShopBuysCoinsWithCandy()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu();
			// The candy is set on the server record; the restart makes the client load these 100
			// candy when it logs in.
			run.server.users[0].cash = 100;
			run.Restart();
			run.ToMenuReady();
			run.Tap("btn_plus");
			run.Until("btn_108-yellow1");
			run.Do("wait 1");
			// Buys the first coin package; afterwards candy is 90 and coin is 400, on the client
			// and in the server record alike.
			run.Do("tap 369 176");
			run.Until("btn_108-green");
			run.Do("wait 0.5");
			run.Tap("btn_108-green");
			run.Do("wait 1");
			Assert.Equal(1, run.Received("CS_PURCHASE_COIN_REQ"));
			Assert.Equal(90u, Main.I.user.GetCash());
			Assert.Equal(400u, Main.I.user.GetCoin());
			Assert.Equal(90u, run.server.users[0].cash);
			Assert.Equal(400u, run.server.users[0].coin);
		}
	}

	[Fact]
	public void CoinShopWithTooLittleCandyOpensTheCandyShopWithItsPrices()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu();
			run.Tap("btn_plus");
			run.Until("btn_108-yellow1");
			run.Do("wait 1");
			// A new player has no candy, so the first package brings the shortage notice; its OK
			// opens the candy shop, which asks the server to open a purchase and shows its prices.
			run.Do("tap 369 176");
			run.Until("Not enough candy");
			run.Do("wait 0.5");
			run.Tap("btn_108-green");
			string frame = run.Until("btn_108-yellow3");
			Assert.Equal(1, run.Received("CS_PURCHASE_CASH_OPEN_REQ"));
			Assert.Equal(0, run.Received("CS_PURCHASE_COIN_REQ"));
			Assert.Contains("\"￦ 2,200\"", frame);
			Assert.Contains("\"￦ 55,000\"", frame);
		}
	}

	[Fact]
	public void UnpaidCandyPurchaseFailsAndIsLogged()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu();
			// The top bar's candy button opens the candy shop directly.
			run.Do("tap 128 39");
			run.Until("btn_108-yellow3");
			run.Do("wait 1");
			run.Do("tap 369 176");
			run.Until("btn_108-green");
			run.Do("wait 0.5");
			run.Tap("btn_108-green");
			run.Until("Purchase failed.");
			// The purchase call returned -1, so after the ready request only two log requests
			// follow, with no cash request and no candy.
			Assert.Contains("purchaseCandy(\"jalrarex_cash_id_2200\") -> -1!", run.log);
			Assert.Equal(1, run.Received("CS_PURCHASE_CASH_READY_REQ"));
			Assert.Equal(2, run.Received("CS_SET_LOG_REQ"));
			Assert.Equal(0, run.Received("CS_PURCHASE_CASH_REQ"));
			Assert.Equal(0u, Main.I.user.GetCash());

			// A "paid" answer whose signature has the wrong length is refused and logged too.
			Device.purchaseAnswer = "0!jalrarex_cash_id_2200!order-1!AAAA!AAA";
			// The wait lets the failure notice go away before the second attempt, which must add
			// two more log requests while candy and the ad-free flag stay unchanged.
			run.Do("wait 11");
			Assert.DoesNotContain("Purchase failed.", run.Show());
			run.Do("tap 369 176");
			run.Until("btn_108-green");
			run.Do("wait 0.5");
			run.Tap("btn_108-green");
			run.Until("Purchase failed.");
			Assert.Equal(4, run.Received("CS_SET_LOG_REQ"));
			Assert.Equal(0, run.Received("CS_PURCHASE_CASH_REQ"));
			Assert.Equal(0u, Main.I.user.GetCash());
			Assert.Equal(0, Main.I.settingData.ad_free_flag);
		}
	}

	[Fact]
	public void FreeCandyByVideo()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu();
			run.Do("tap 128 39");
			run.Until("btn_146-yellow");
			run.Do("wait 1");
			run.Tap("btn_146-yellow");
			// The offer shows today's count; after one watched video it reads 1 of 10, with one
			// earn-cash request and one daily-count update.
			run.Until("(0/10 today)");
			run.Do("wait 0.5");
			run.Tap("btn_108-green");
			run.Until("You got 1 candy.");
			run.Do("wait 0.5");
			run.Tap("btn_108-green");
			run.Do("wait 1");
			Assert.Equal(1, run.Received("CS_EARN_CASH_REQ"));
			Assert.Equal(1, run.Received("CS_UPDATE_DAILY_COUNT_REQ"));
			Assert.Equal(1u, run.server.users[0].cash);
			Assert.Equal(1u, Main.I.user.GetCash());
			run.Tap("btn_146-yellow");
			run.Until("(1/10 today)");
		}
	}

	// ---- Kakao version ----

	[Fact]
	public void KakaoVersionIsRewardedOnceWhenFoundInstalledOnReturn()
	{
		using (GameRun run = new GameRun())
		{
			run.ToMainMenu();
			// The check string is set on the record before the restart, so the client starts with
			// "1".
			run.server.users[0].checkStr = "1";
			run.Restart();
			run.ToMenuReady();
			// The package the game looks for, as the device stand-in was asked for it.
			string asked = run.Do("focus on");
			run.Do("wait 1");
			Assert.DoesNotContain("Kakao version", run.Show());

			// The package name is taken from the output of the first return; once it is installed,
			// the next return pays the reward once and moves the record's check string to "2".
			Device.installedPackages.Add(Regex.Match(asked, "CheckInstalledPackage\\(\"([^\"]+)\"\\)").Groups[1].Value);
			run.Do("focus on");
			run.Until("Kakao version");
			run.Do("wait 0.5");
			run.Tap("btn_108-green");
			run.Do("wait 1");
			Assert.Equal(1, run.Received("CS_EARN_CASH_REQ"));
			Assert.Equal(1, run.Received("CS_SET_CHECK_STR_REQ"));
			Assert.Equal(100u, run.server.users[0].cash);
			Assert.Equal("2", run.server.users[0].checkStr);

			// With the check string now "2", a further return brings no offer.
			run.Do("focus on");
			run.Do("wait 1");
			Assert.DoesNotContain("Kakao version", run.Show());
		}
	}
}
