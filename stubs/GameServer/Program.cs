// Starts the game server stand-in: GameServer <port> listens on 127.0.0.1:<port> until stopped.
using System;
using System.Threading;

public static class Program
{
	public	static void	Main( string[] args )
	{
		GameServer	server = new GameServer( int.Parse( args[0] ) );
		server.Start();
		Console.WriteLine( "listening on 127.0.0.1:" + server.port );
		Thread.Sleep( Timeout.Infinite );
	}
}
