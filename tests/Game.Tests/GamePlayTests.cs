using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The puzzle, from the main menu's ready button through the store's start to the result screen,
/// played by drags over the board.
/// </summary>
public class GamePlayTests
{
	/// A new player's game: from the main menu through the store's start; returns once the clock runs.
	internal static void StartGame(GameRun run)
	{
		run.ToMainMenu("Alice");
		ToPlay(run);
	}

	/// From the main menu or the store: the store's start; returns once the clock runs.
	internal static void ToPlay(GameRun run)
	{
		ToStore(run);
		run.Tap("btn_ready]");
		for (int i = 0; i < 40 && State() != "PLAY"; i++)
		{
			run.Do("wait 0.25");
		}
		Assert.Equal("PLAY", State());
	}

	/// From the main menu, once nothing is over it, to the store (or in the store already) until
	/// it takes input.
	internal static void ToStore(GameRun run)
	{
		if (Main.I.mainState != Main.MainState.STORE)
		{
			run.ToMenuReady();
			run.Tap("btn_ready]");
		}
		for (int i = 0; i < 80 && !InStore(run.Show()); i++)
		{
			run.Do("wait 0.25");
		}
		Assert.True(InStore(run.Show()), run.Show());
	}

	/// The store, taking input: its start button is enabled.
	static bool InStore(string frame)
	{
		return frame.Contains("text_start]") && Regex.IsMatch(frame, @"^Button .*btn_ready\]$", RegexOptions.Multiline);
	}

	internal static object Field(string name)
	{
		return typeof(GamePlay).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main.I.gamePlay);
	}

	internal static string State()
	{
		return Field("state_").ToString();
	}

	internal static Cell[,] Board()
	{
		return (Cell[,])Field("board_");
	}

	/// A cell's centre on the screen, as the host's coordinates.
	internal static string At(Cell c)
	{
		return (6 + 78 * c.cellX_ + 39) + " " + (149 + 78 * c.cellY_ + 39);
	}

	internal static bool Plain(Cell c)
	{
		return c.IsBasicGem() && c.GetMultVal() == 1 && !c.IsCoin() && !c.IsSausage();
	}

	/// A chain of `length` plain gems of one colour, each a neighbour of the one before.
	internal static List<Cell> FindChain(List<Cell> chain, int length)
	{
		Cell[,] board = Board();
		if (chain.Count == length)
		{
			return chain;
		}
		foreach (Cell c in board)
		{
			bool fits = chain.Count == 0 || (chain[^1].IsNeighborCell(c) && c.cellType_ == chain[0].cellType_);
			if (Plain(c) && fits && !chain.Contains(c))
			{
				List<Cell> found = FindChain(new List<Cell>(chain) { c }, length);
				if (found != null)
				{
					return found;
				}
			}
		}
		return null;
	}

	internal static void Drag(GameRun run, params Cell[] cells)
	{
		run.Do("drag " + string.Join(" ", System.Array.ConvertAll(cells, At)));
	}

	static int Score()
	{
		return Main.I.gamePlay.GetTotalScore();
	}

	[Fact]
	public void EachStartOfTheAppDealsAnotherBoard()
	{
		using (GameRun run = new GameRun())
		{
			StartGame(run);
			string first = string.Join(",", Board().Cast<Cell>().Select(c => c.cellType_));
			run.Restart();
			run.ToMenuReady();
			ToPlay(run);
			Assert.NotEqual(first, string.Join(",", Board().Cast<Cell>().Select(c => c.cellType_)));
		}
	}

	[Fact]
	public void LinkRuleScoringAndRefill()
	{
		using (GameRun run = new GameRun())
		{
			StartGame(run);
			Cell[,] before = (Cell[,])Board().Clone();

			// Two gems of one colour: too short, nothing changes.
			List<Cell> two = FindChain(new List<Cell>(), 2);
			Drag(run, two.ToArray());
			// Two of one colour, then a neighbour of another: the link stops at two.
			Cell other = null;
			foreach (Cell c in Board())
			{
				if (other == null && Plain(c) && c.cellType_ != two[0].cellType_ && two[1].IsNeighborCell(c))
				{
					other = c;
				}
			}
			Drag(run, two[0], two[1], other);
			Assert.Equal(before, Board());
			Assert.Equal(0, Score());

			// Three plain gems of one colour: 3 x GEM_SCORE, and the board refills.
			List<Cell> three = FindChain(new List<Cell>(), 3);
			Drag(run, three.ToArray());
			Assert.Equal(3 * Util.GEM_SCORE, Score());
			run.Do("wait 2");
			foreach (Cell c in Board())
			{
				Assert.NotNull(c);
				Assert.DoesNotContain(c, three);
				Assert.False(c.IsMoveFlag());
				Assert.Equal(149 + 78 * c.cellY_, c.y_);
			}
		}
	}

	[Fact]
	public void PauseAndLeavingTheAppPauseThenContinueOrQuit()
	{
		using (GameRun run = new GameRun())
		{
			StartGame(run);
			run.Do("tap 440 40");
			float left = (float)Field("leftTime_");
			run.Do("wait 2");
			Assert.True(Main.I.gamePlay.pause);
			Assert.Equal(left, (float)Field("leftTime_"));

			run.Do("tap 85 490");
			run.Do("wait 1");
			Assert.False(Main.I.gamePlay.pause);
			Assert.True((float)Field("leftTime_") < left);

			// Leaving the app pauses the game at once.
			run.Do("focus off");
			Assert.True(Main.I.gamePlay.pause);
			run.Do("tap 395 490");
			run.ToMenuReady();
			Assert.Equal(Main.MainState.MAIN_MENU, Main.I.mainState);
		}
	}

	[Fact]
	public void TimeUpOffersLastFeverThenResultAndSavedScore()
	{
		using (GameRun run = new GameRun())
		{
			StartGame(run);
			Drag(run, FindChain(new List<Cell>(), 3).ToArray());
			int score = Score();
			Assert.True(score > 0);

			run.Do("wait 61");
			Assert.Equal("LAST_FEVER_OFFER", State());
			Assert.DoesNotContain("CS_SAVE_SCORE_REQ", run.server.received);

			run.Do("wait 2");	// the offer slides in
			run.Do("tap 405 159");
			run.Do("wait 3");
			Assert.Equal(Main.MainState.RESULT, Main.I.mainState);
			Assert.Equal(score, Main.I.guiResultDlg.score);
			Assert.Contains("CS_SAVE_SCORE_REQ", run.server.received);
			Assert.Equal((uint)score, run.server.users[0].score);
		}
	}
}
