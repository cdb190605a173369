using System;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The main menu's rank tab and the dialogs of its bottom bar, the announcement and the notices,
/// each run as a player has them.
/// </summary>
public class MenuDialogTests
{
	/// A new player names themselves "Alice" in the name dialog, which then slides away.
	private static void Named(GameRun run)
	{
		// The name dialog is up once its blue button is drawn; the tap then focuses its text field
		// so that the typed name lands there.
		run.Until("btn_146-blue]\n");
		run.Do("tap 240 280");
		run.Do("type Alice");
		run.Tap("btn_174-green");
		// At most 80 quarter-second waits (20 s) while the dialog's background is still drawn;
		// this does not fail if the dialog stays, and the caller's next wait then runs out
		// instead.
		for (int i = 0; i < 80 && run.Show().Contains("bg_pop1_name"); i++)
		{
			run.Do("wait 0.25");
		}
	}

	[Fact]
	public void RankTabSwitchesListsLoadsTop100AndShowsAPlayer()
	{
		using (GameRun run = new GameRun())
		{
			// Rival i gets score 1,000·i, week score 100·i and best score 70,000+i, so the tops
			// are 30,000 and 3,000, and Rival1's best is 70,001; the tab assertions below look for
			// these strings.
			for (uint i = 1; i <= 30; i++)
			{
				UserRecord rival = new UserRecord();
				rival.id = 1000 + i;
				rival.name = "Rival" + i;
				rival.score = 1000 * i;
				rival.weekScore = 100 * i;
				rival.bestScore = 70000 + i;
				run.server.users.Add(rival);
			}
			Named(run);
			run.ToMenuReady();

			run.Tap("tap_world_off");
			string frame = run.Until("tap_world_on");
			Assert.Contains("\"30,000\"", frame);
			Assert.DoesNotContain("\"League 1\"", frame);
			run.Tap("tap_friend_off");
			frame = run.Until("tap_friend_on");
			Assert.Contains("\"Alice\"", frame);
			Assert.DoesNotContain("Rival", frame);
			run.Tap("tap_league_off");
			frame = run.Until("tap_league_on");
			Assert.Contains("\"League 1\"", frame);
			Assert.Contains("\"3,000\"", frame);

			// The world list holds the first 25; the top-100 button ends it.
			run.Tap("tap_world_off");
			// 25 of the 30 rivals are held before the top-100 load; afterwards 31, one more than
			// the rivals, so the player's own record is in the list too.
			Assert.Equal(25, Main.I.worldRankerList.Count);
			// Each drag from y 450 up to 150 scrolls the list; at most ten drags are made, until
			// the top-100 button's label is drawn in full.
			for (int i = 0; i < 10 && !run.Show().Contains("btn_380-top100]\n"); i++)
			{
				run.Do("drag 240 450 240 150");
			}
			run.Tap("btn_380-top100");
			// Rival1 has the lowest score, so its name is drawn only once the longer list has
			// arrived.
			run.Until("\"Rival1\"");
			Assert.Equal(1, run.Received("CS_GET_MORE_TOTAL_RANK_REQ"));
			Assert.Equal(31, Main.I.worldRankerList.Count);
			Assert.DoesNotContain("btn_380-top100", run.Show());

			// The last view button shown is the lowest rival's: their info comes from the server.
			run.Tap("btn_view");
			run.Until("\"70,001\"");
			Assert.Equal(1, run.Received("CS_GET_USER_INFO_REQ"));
		}
	}

	[Fact]
	public void ProfileChangesNameAndFlag()
	{
		using (GameRun run = new GameRun())
		{
			Named(run);
			run.ToMenuReady();
			UserRecord alice = run.server.users.Find(u => u.name == "Alice");
			run.Tap("btn_icon_profile");
			run.Until("btn_refresh]\n");

			// The name's button (the flag's is the last); an unchanged name only closes the dialog.
			run.Do("tap 300 182");
			run.Until("btn_174-green]\n");
			run.Tap("btn_174-green");
			run.Do("wait 1");
			// No TextField in the frame means the dialog closed.
			Assert.DoesNotContain("TextField", run.Show());
			Assert.Equal(0, run.Received("CS_CHANGE_USER_NAME_REQ"));

			run.Do("tap 300 182");
			run.Until("btn_174-green]\n");
			// The field opens with the name: a backspace takes its last letter.
			run.Do("tap 240 280");
			// "Alice" loses its "e" and gains "ia", giving "Alicia", which is checked both on the
			// client and in the server's record.
			run.Do("key Backspace");
			run.Do("type ia");
			run.Tap("btn_174-green");
			run.Until("\"Alicia\"");
			Assert.Equal("Alicia", Main.I.user.GetName());
			Assert.Equal("Alicia", alice.name);

			byte oldFlag = alice.flag;
			run.Until("btn_refresh]\n");
			run.Tap("btn_refresh]");
			run.Until("btn_174-green]\n");
			run.Do("tap 262 272");
			run.Tap("btn_174-green");
			run.Do("wait 1");
			Assert.Equal(1, run.Received("CS_CHANGE_NATIONAL_FLAG_REQ"));
			Assert.NotEqual(oldFlag, alice.flag);
			// The server's flag byte and the client's country code must now name the same flag.
			Assert.Equal(alice.flag, Util.GetFlagIndex(Main.I.user.countryCode_));
			Assert.DoesNotContain("icon_flag_on", run.Show());
		}
	}

	[Fact]
	public void MailAcceptsOneThenAll()
	{
		using (GameRun run = new GameRun())
		{
			Named(run);
			run.ToMenuReady();
			UserRecord alice = run.server.users.Find(u => u.name == "Alice");
			run.Tap("btn_icon_message");
			run.Until("btn_174-green]\n");
			Assert.Contains("\"Welcome gift: coin\"", run.Show());

			// The last row's OK takes the coin gift.
			run.Tap("btn_ok]");
			run.Do("wait 1");
			Assert.DoesNotContain("Welcome gift: coin", run.Show());
			Assert.Equal(1000u, Main.I.user.GetCoin());
			Assert.Equal(0u, Main.I.user.GetCash());
			Assert.Single(alice.mail);

			// The green button accepts the rest: cash goes from 0 to 10, and the two accept
			// requests are the single one and this one.
			run.Tap("btn_174-green");
			run.Until("\"No mail.\"");
			Assert.Equal(10u, Main.I.user.GetCash());
			Assert.Empty(alice.mail);
			Assert.Equal(2, run.Received("CS_ACCEPT_MAIL_REQ"));
		}
	}

	[Fact]
	public void FriendsLogsInToFacebookInvitesAndSendsTheKakaoLink()
	{
		using (GameRun run = new GameRun())
		{
			Named(run);
			run.ToMenuReady();
			run.Tap("btn_icon_friend");
			run.Until("btn_facebook]\n");

			// Signed out, the Facebook button logs in; the next tap invites.
			run.Tap("btn_facebook]");
			run.Do("wait 1");
			Assert.True(FacebookManager.I.isLogin);
			Assert.Equal(1, run.Received("CS_SET_FACEBOOK_REQ"));
			// Before the second tap the log holds no invite call, so the first tap only logged in.
			Assert.DoesNotContain("Facebook_InvitationFriend", run.log);
			run.Tap("btn_facebook]");
			Assert.Contains("Facebook_InvitationFriend(\"Come and play with me!\")", run.log);

			run.Tap("btn_kakao]");
			Assert.Contains("[device] KaKaoTalk_SendAppLink(", run.log);
		}
	}

	[Fact]
	public void AchievementButtonLogsInToGoogleThenShowsLeaderboardAndAchievements()
	{
		using (GameRun run = new GameRun())
		{
			Named(run);
			run.ToMenuReady();
			run.Tap("btn_icon_achievement");
			run.Until("btn_146-google]\n");
			run.Tap("btn_146-google]");
			run.Do("wait 1");
			Assert.True(GooglePlayGameServiceManager.I.isLogin);
			Assert.DoesNotContain("btn_146-google", run.Show());

			run.Tap("btn_icon_achievement");
			run.Until("btn_best]\n");
			run.Tap("btn_best]");
			run.Tap("btn_achievement]");
			Assert.Contains("[device] GooglePlayGameService_ShowLeaderboad()", run.log);
			Assert.Contains("[device] GooglePlayGameService_ShowAchievements()", run.log);
		}
	}

	[Fact]
	public void AnnouncementOpensClosesAndDontShowTodayHoldsAfterARestart()
	{
		using (GameRun run = new GameRun())
		{
			Named(run);
			run.Until("btn_close]\n");
			// The announcement's address carries the run's country, "us" by default.
			Assert.Contains("WebViewSetting(\"http://notice.example/us\"", run.log);
			run.Tap("btn_close]");
			run.Do("wait 1");
			Assert.DoesNotContain("img_notice_top02", run.Show());
			Assert.Contains("WebViewClose()", run.log);

			// Closed without the tick, it comes again at the next start.
			run.Restart();
			run.Until("btn_close]\n");
			// This tap ticks the "don't show today" box; icon_check confirms the tick before
			// closing.
			run.Do("tap 25 700");
			run.Until("icon_check");
			run.Tap("btn_close]");
			run.Do("wait 1");

			// Ticked, not again today.
			int opened = Regex.Matches(run.log, "WebViewCreate").Count;
			run.Restart();
			run.ToMenuReady();
			Assert.Equal(opened, Regex.Matches(run.log, "WebViewCreate").Count);
			Assert.Equal(DateTime.Today.Day, Main.I.flagData.announcementDay);
		}
	}

	[Fact]
	public void MailFlagsShowTheirNoticesOneAtATime()
	{
		using (GameRun run = new GameRun())
		{
			run.server.mailFlags[0] = 1;	// daily gift
			run.server.mailFlags[3] = 1;	// roulette daily gift
			Named(run);
			run.Until("btn_close]\n");
			run.Tap("btn_close]");
			string[] notices = { "You have new mail.", "Your daily gift is in the mailbox.", "You got today's free roulette." };
			// The notices must come in this order, one per frame, each closed before the next is
			// awaited.
			foreach (string notice in notices)
			{
				string frame = run.Until("btn_108-green]\n");
				Assert.Contains("\"" + notice + "\"", frame);
				Assert.Single(notices, n => frame.Contains(n));
				run.Tap("btn_108-green]");
			}
			run.Do("wait 1");
			Assert.DoesNotContain("btn_108-green", run.Show());
			// With every notice dismissed, no notification is left pending.
			Assert.Equal(0, Main.I.GetNotificationCount());
		}
	}
}
