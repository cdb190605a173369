using Xunit;

/// <summary>
/// From a clean start to the main menu, as a new player has it.
/// </summary>
public class OpeningTests
{
	[Fact]
	public void NewPlayerReachesTheMainMenu()
	{
		using (GameRun run = new GameRun())
		{
			string menu = run.ToMainMenu("Alice");
			Assert.Contains("btn_ready", menu);
			Assert.Contains("CS_NEW_USER_DATA_REQ", string.Join(" ", run.server.received));
		}
	}
}
