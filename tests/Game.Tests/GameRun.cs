using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// A run of the game as a player has it: the server stand-in on a free loopback port, and the game
/// started through the host with a data folder of its own. Commands are the host's; `log` keeps all
/// that the host printed (device lines, scene loads).
/// </summary>
public sealed class GameRun : IDisposable
{
	public readonly GameServer server = new GameServer(0);
	public readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-run-" + Guid.NewGuid().ToString("N"));
	public Host host;
	public string log = string.Empty;
	private readonly string country;

	public GameRun(string country = "us")
	{
		this.country = country;
		server.Start();
		Restart();
	}

	/// Starts the app again on the same device (its PlayerPrefs kept), as after closing it.
	public void Restart()
	{
		if (host != null)
		{
			UnityEngine.Frames.Shutdown();
			ResetStatics(typeof(Main).Assembly);
		}
		host = new Host("127.0.0.1", (ushort)server.port, dataPath, country);
	}

	/// As a new process would have them: every static field of the game is cleared and each
	/// static initializer runs again (as Unity's domain reload does at each start).
	private static void ResetStatics(Assembly game)
	{
		foreach (Type type in game.GetTypes())
		{
			if (type.ContainsGenericParameters)
			{
				continue;
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!field.IsLiteral && !field.IsInitOnly)
				{
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				}
			}
			if (type.TypeInitializer != null)
			{
				// Reflection would not run an initializer twice; a call from emitted code does.
				DynamicMethod rerun = new DynamicMethod("Rerun", null, null, type.Module, true);
				ILGenerator il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				((Action)rerun.CreateDelegate(typeof(Action)))();
			}
		}
	}

	public string Do(string command)
	{
		string printed = host.Do(command);
		log += printed;
		return printed;
	}

	/// The last frame's draw list.
	public string Show()
	{
		return host.Do("show");
	}

	/// Waits in steps of a quarter second until the frame draws `text`; returns that frame.
	public string Until(string text, float seconds = 20f)
	{
		for (float t = 0; t < seconds; t += 0.25f)
		{
			Do("wait 0.25");
			string frame = Show();
			if (frame.Contains(text))
			{
				return frame;
			}
		}
		Assert.Fail("not drawn within " + seconds + " s: " + text + "\n" + Show());
		return null;
	}

	/// Taps the middle of the last enabled button whose line in the frame holds `what`.
	public void Tap(string what)
	{
		Match found = null;
		foreach (Match m in Regex.Matches(Show(), @"^Button \((-?\d+),(-?\d+) (\d+)x(\d+)\)(.*)$", RegexOptions.Multiline))
		{
			if (m.Groups[5].Value.Contains(what) && !m.Groups[5].Value.Contains("(disabled)"))
			{
				found = m;
			}
		}
		Assert.True(found != null, "no enabled button " + what + "\n" + Show());
		Do("tap " + (int.Parse(found.Groups[1].Value) + int.Parse(found.Groups[3].Value) / 2)
			+ " " + (int.Parse(found.Groups[2].Value) + int.Parse(found.Groups[4].Value) / 2));
	}

	/// From a new device's first start: names the player in the name dialog, then waits for the
	/// main menu with its ready button enabled, closing the announcement and notices on the way.
	public string ToMainMenu(string name = "Alice")
	{
		Until("btn_146-blue]\n");
		Do("tap 240 280");
		Do("type " + name);
		Tap("btn_174-green");
		return ToMenuReady();
	}

	/// Waits until the main menu's ready button has taken input for a second with nothing over it,
	/// closing the announcement and the notices that open over it (one may open after the button is
	/// first enabled); returns that frame.
	public string ToMenuReady()
	{
		for (int i = 0, quiet = 0; i < 160; i++)
		{
			Do("wait 0.25");
			string frame = Show();
			quiet++;
			if (frame.Contains("img_notice_top02") && frame.Contains("btn_close]\n"))
			{
				Tap("btn_close]");
				quiet = 0;
			}
			else if (Regex.IsMatch(frame, @"^Button .*btn_146-\w+\]$", RegexOptions.Multiline) && frame.Contains("text_ok]"))
			{
				Tap("btn_146-");
				quiet = 0;
			}
			else if (Regex.IsMatch(frame, @"^Button .*btn_108-green\]$", RegexOptions.Multiline))
			{
				Tap("btn_108-green]");
				quiet = 0;
			}
			else if (!Regex.IsMatch(frame, @"^Button .*btn_ready\]$", RegexOptions.Multiline))
			{
				quiet = 0;
			}
			else if (quiet == 4)
			{
				return frame;
			}
		}
		Assert.Fail("the main menu did not take input\n" + Show());
		return null;
	}

	/// How many of `request` the server has received.
	public int Received(string request)
	{
		lock (server.received)
		{
			return server.received.Count(r => r == request);
		}
	}

	public void Dispose()
	{
		host.Do("quit");
		server.Stop();
		if (Directory.Exists(dataPath))
		{
			Directory.Delete(dataPath, true);
		}
	}
}
