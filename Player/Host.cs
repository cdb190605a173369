using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// The Unity player's part: registers the scenes, sets the settings, loads Logo and runs frames on
/// the commands it is given (tap, drag, type, key, wait, show, quit). Coordinates are the 480x720
/// layout with the origin at the top left.
/// </summary>
public class Host
{
	/// Frames run after each command so that its effect shows.
	public const int FRAMES_AFTER_COMMAND = 5;

	/// The commands, as the usage line lists them.
	public const string COMMANDS = "tap X Y | drag X1 Y1 X2 Y2 ... | type TEXT | key Escape | key Backspace | focus on | focus off | wait SECONDS | show | quit";

	/// Real time each frame sleeps, so that the server's replies arrive within a wait.
	private const int frameSleepMs = 5;

	public bool quit { get; private set; }

	public Host(string serverIp, ushort serverPort, string dataPath = null, string countryCode = null)
	{
		Util.ip = serverIp;
		Util.port = serverPort;

		Application.persistentDataPath = dataPath ?? "playerdata";
		Application.resourcesPath = FindResources();
		Application.quitRequested = false;
		Device.countryCode = countryCode ?? "kr";

		Scenes.Register("Logo", BuildLogo);
		Scenes.Register("GamePlay", BuildGamePlay);

		Input.SetMouse(0f, 0f, false);
		Application.LoadLevel("Logo");
		Frames.Run();
	}

	private static void BuildLogo()
	{
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("Logo").AddComponent<Logo>();
	}

	private static void BuildGamePlay()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraSetting>();
		camera.AddComponent<BackgroundCamera>();
		new GameObject("VungleAdsHelper").AddComponent<VungleAdsHelper>();
		new GameObject("Main").AddComponent<Main>();
	}

	/// The game's Resources folder, looked for upwards from the program and the current folder.
	private static string FindResources()
	{
		string[] starts = { AppContext.BaseDirectory, Directory.GetCurrentDirectory() };
		foreach (string start in starts)
		{
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
			{
				string path = Path.Combine(dir.FullName, "002_IgaworksUnityAOS", "Resources");
				if (Directory.Exists(path))
				{
					return path;
				}
			}
		}
		return "Resources";
	}

	/// Runs one command and returns what was printed meanwhile.
	public string Do(string commandLine)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(TextWriter.Synchronized(output));
		try
		{
			Run(commandLine.Trim());
			if (Application.quitRequested && !quit)
			{
				Console.Out.WriteLine("[host] the game quit");
				Quit();
			}
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	private void Run(string line)
	{
		if (line.Length == 0)
		{
			return;
		}
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
		float[] n;

		switch (command)
		{
			case "tap":
				n = Numbers(rest);
				if (n == null || n.Length != 2)
				{
					Usage("tap X Y");
					return;
				}
				Press(n[0], n[1], true);
				Press(n[0], n[1], false);
				RunFrames(FRAMES_AFTER_COMMAND);
				break;

			case "drag":
				n = Numbers(rest);
				if (n == null || n.Length < 4 || n.Length % 2 != 0)
				{
					Usage("drag X1 Y1 X2 Y2 ...");
					return;
				}
				for (int i = 0; i < n.Length; i += 2)
				{
					Press(n[i], n[i + 1], true);
				}
				Press(n[n.Length - 2], n[n.Length - 1], false);
				RunFrames(FRAMES_AFTER_COMMAND);
				break;

			case "type":
				Input.TypeText(rest);
				RunFrames(FRAMES_AFTER_COMMAND);
				break;

			case "key":
				KeyCode key;
				if (!Enum.TryParse(rest, out key))
				{
					Usage("key Escape | key Backspace");
					return;
				}
				if (key == KeyCode.Backspace)
				{
					// As a phone's keyboard has it: a backspace in the typed text.
					Input.TypeText("\b");
				}
				Input.SetKey(key, true);
				UnityEngine.Frames.Run();
				Input.SetKey(key, false);
				UnityEngine.Frames.Run();
				RunFrames(FRAMES_AFTER_COMMAND);
				break;

			case "focus":
				if (rest != "on" && rest != "off")
				{
					Usage("focus on | focus off");
					return;
				}
				Frames.SendFocus(rest == "on");
				RunFrames(FRAMES_AFTER_COMMAND);
				break;

			case "wait":
				n = Numbers(rest);
				if (n == null || n.Length != 1)
				{
					Usage("wait SECONDS");
					return;
				}
				RunFrames((int)Math.Round(n[0] / Time.deltaTime));
				break;

			case "show":
				foreach (GUIDraw d in GUI.draws)
				{
					Console.Out.WriteLine(d.ToString());
				}
				break;

			case "quit":
				Quit();
				break;

			default:
				Usage(COMMANDS);
				break;
		}
	}

	/// One frame with the pointer at a layout point, held or released.
	private static void Press(float x, float y, bool held)
	{
		Input.SetMouse(x, Screen.height - y, held);
		UnityEngine.Frames.Run();
		Thread.Sleep(frameSleepMs);
	}

	private void RunFrames(int count)
	{
		for (int i = 0; i < count && !Application.quitRequested; i++)
		{
			UnityEngine.Frames.Run();
			Thread.Sleep(frameSleepMs);
		}
	}

	/// As the player does when the app exits: PlayerPrefs are saved and every object is destroyed.
	private void Quit()
	{
		PlayerPrefs.Save();
		UnityEngine.Frames.Shutdown();
		quit = true;
	}

	private static float[] Numbers(string text)
	{
		string[] parts = text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		float[] n = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			if (!float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]))
			{
				return null;
			}
		}
		return n;
	}

	private static void Usage(string text)
	{
		Console.Out.WriteLine("usage: " + text);
	}
}
