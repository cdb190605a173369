using Xunit;

/// <summary>
/// From a clean start to the main menu, as a new player in Korea has it: Logo, loading with tips,
/// the terms, the name dialog, the login chain and the main menu; then a second start, and Escape.
/// </summary>
public class OpeningTests
{
	private const string NAME_DIALOG = "btn_146-blue]\n";

	/// Ticks both boxes of the terms dialog and presses its OK.
	private static void AcceptTerms(GameRun run)
	{
		Assert.Contains("[Textures/btn/btn_174-green] (disabled)", run.Until("tittle_(kr)accept2"));
		run.Do("wait 1");
		run.Do("tap 429 106");
		run.Do("tap 429 319");
		run.Tap("btn_174-green");
	}

	/// Types a name into the name dialog, presses OK and returns the main menu at rest.
	private static string Register(GameRun run, string name)
	{
		run.Until(NAME_DIALOG);
		run.Do("tap 240 280");
		run.Do("type " + name);
		run.Tap("btn_174-green");
		return Settle(run);
	}

	/// Closes the announcement and the new-mail notice, then returns the main menu at rest.
	private static string Settle(GameRun run)
	{
		for (int i = 0; i < 120; i++)
		{
			run.Do("wait 0.25");
			string frame = run.Show();
			if (frame.Contains("img_notice_top02") && frame.Contains("btn_close]\n"))
			{
				run.Tap("btn_close]");
			}
			else if (frame.Contains("\"" + SystemTextInfo.FindSysTextSpec(166).description + "\"") && frame.Contains("btn_108-green]\n"))
			{
				run.Tap("btn_108-green");
				return run.ToMenuReady();
			}
		}
		Assert.Fail("no new-mail notice\n" + run.Show());
		return null;
	}

	[Fact]
	public void NewPlayerInKoreaGoesThroughEveryStageToTheMainMenu()
	{
		using (GameRun run = new GameRun("kr"))
		{
			Assert.Contains("img_logo-google", run.Show());

			// Loading: the tip box shows one of TipInfo's texts.
			string loading = run.Until("bg_tip");
			bool tipShown = false;
			for (int i = 1; i <= TipInfo.GetCount(); i++)
			{
				tipShown |= loading.Contains("\"" + TipInfo.FindTipSpec(i).tip + "\"");
			}
			Assert.True(tipShown, loading);

			AcceptTerms(run);
			Assert.Contains("billing ready", run.log);
			Assert.NotEmpty(Main.I.myPhoneNumber);
			Assert.Empty(run.server.received);

			// Connected, the device is unknown: the name dialog, whose OK stays off while the field is empty.
			string dialog = run.Until(NAME_DIALOG);
			Assert.Equal(new[] { "CS_GET_SVR_INFO_REQ", "CS_GET_USER_ID_REQ" }, run.server.received);
			Assert.Contains("[Textures/btn/btn_174-green] (disabled)", dialog);
			run.Do("tap 240 372");
			run.Do("wait 1");
			Assert.DoesNotContain("CS_NEW_USER_DATA_REQ", run.server.received);
			string menu = Register(run, "Alice");
			Assert.Equal(Main.MainState.MAIN_MENU, Main.I.mainState);
			Assert.Equal("Alice", run.server.users[0].name);
			Assert.Equal(new[] {
				"CS_NEW_USER_DATA_REQ", "CS_SET_MY_PHONE_REQ", "CS_SET_FRIEND_LIST_REQ", "CS_GET_USER_DATA_REQ",
				"CS_GET_DAILY_COUNT_LIST_REQ", "CS_ADD_DAILY_COUNT_LIST_REQ", "CS_GET_ANNOUNCEMENT_REQ",
				"CS_GET_EVENT_REQ", "CS_GET_ROULETTE_REQ", "CS_GET_MAIL_REQ" },
				run.server.received.GetRange(2, 10));

			// The rank tab with the player's own row, the top bar, the bottom bar and the ready button.
			Assert.Contains("Button (259,86 94x47) [Textures/btn/tap_league_on]\n", menu);
			Assert.Contains("\"Alice\"", menu);
			Assert.Contains("[Textures/bg/bg_top]", menu);
			Assert.Contains("Button (11,640 70x74) [Textures/btn/btn_icon_avatar]\n", menu);
			Assert.Contains("Button (161,536 158x92) [Textures/btn/btn_ready]\n", menu);
		}
	}

	[Fact]
	public void SecondStartGoesStraightToTheMainMenu()
	{
		using (GameRun run = new GameRun("kr"))
		{
			AcceptTerms(run);
			Register(run, "Alice");
			int before = run.server.received.Count;
			run.Restart();

			// Neither the terms nor the name dialog comes back: the known device logs straight in.
			run.ToMenuReady();
			Assert.Equal("Alice", Main.I.user.GetName());
			Assert.Equal(new[] { "CS_GET_SVR_INFO_REQ", "CS_GET_USER_ID_REQ", "CS_SET_MY_PHONE_REQ" }, run.server.received.GetRange(before, 3));
			Assert.Single(run.server.users);
		}
	}

	[Fact]
	public void EscapeOpensTheExitDialogAndNoClosesIt()
	{
		using (GameRun run = new GameRun())
		{
			Register(run, "Alice");

			run.Do("key Escape");
			run.Do("wait 1");
			Assert.True(Main.I.guiExitDlg.enable);
			Assert.Contains("\"" + SystemTextInfo.FindSysTextSpec((int)SystemTextInfo.SYSTEX.EXIT).description + "\"", run.Show());
			Assert.Contains("Button (161,536 158x92) [Textures/btn/btn_ready] (disabled)", run.Show());

			run.Do("tap 306 404");
			run.Do("wait 1");
			Assert.False(Main.I.guiExitDlg.enable);
			Assert.Contains("Button (161,536 158x92) [Textures/btn/btn_ready]\n", run.Show());
			Assert.False(run.host.quit);
		}
	}

	[Fact]
	public void NameInUseIsTurnedDownAndAutoGetsAFreeMadeUpName()
	{
		using (GameRun run = new GameRun())
		{
			run.server.users.Add(new UserRecord { id = 100, deviceId = "other-1", name = "Alice" });
			run.server.users.Add(new UserRecord { id = 101, deviceId = "other-2", name = "Player1" });

			// A name in use: the dialog stays, with the server's notice.
			run.Until(NAME_DIALOG);
			run.Do("tap 240 280");
			run.Do("type Alice");
			run.Tap("btn_174-green");
			string refused = run.Until(SystemTextInfo.FindSysTextSpec(2).description);
			Assert.Contains(NAME_DIALOG, refused);
			Assert.Equal(Main.MainState.OPENNING, Main.I.mainState);

			// Auto sends no name: the server makes up one that nobody has.
			run.Tap("btn_146-blue");
			run.ToMenuReady();
			Assert.Equal("Player2", Main.I.user.GetName());
		}
	}
}
