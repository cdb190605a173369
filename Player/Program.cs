using System;

/// <summary>
/// Player [host] port [--country CODE] [--data FOLDER]: starts the game against the game server
/// at host:port (127.0.0.1 by default) and runs the commands read from standard input, one a line.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string ip = "127.0.0.1";
		string country = null;
		string data = null;
		System.Collections.Generic.List<string> plain = new System.Collections.Generic.List<string>();
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--country" && i + 1 < args.Length)
				country = args[++i];
			else if (args[i] == "--data" && i + 1 < args.Length)
				data = args[++i];
			else
				plain.Add(args[i]);
		}

		ushort port;
		if (plain.Count < 1 || plain.Count > 2 || !ushort.TryParse(plain[plain.Count - 1], out port))
		{
			Console.Error.WriteLine("usage: Player [host] port [--country CODE] [--data FOLDER]");
			return 2;
		}
		if (plain.Count == 2)
		{
			ip = plain[0];
		}

		Host host = new Host(ip, port, data, country);
		Console.WriteLine("commands: " + Host.COMMANDS);
		string line;
		while (!host.quit && (line = Console.ReadLine()) != null)
		{
			Console.Write(host.Do(line));
		}
		if (!host.quit)
		{
			Console.Write(host.Do("quit"));
		}
		return 0;
	}
}
