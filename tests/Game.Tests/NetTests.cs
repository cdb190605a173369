using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>
/// Ptp's rules, through Net and Msg, against the server stand-in on a free loopback port.
/// </summary>
public class NetTests : IDisposable
{
	private readonly GameServer server = new GameServer(0);

	public NetTests()
	{
		server.Start();
	}

	public void Dispose()
	{
		server.Stop();
	}

	private ushort Port
	{
		get { return (ushort)server.port; }
	}

	/// A request the game sends when it starts: who is this device?
	private static Msg GetUserIdReq(string deviceId)
	{
		Msg msg = new Msg((ushort)PROTO.CS_GET_USER_ID_REQ);
		msg.AddUInt32((uint)PROTO.RANKSVR_PROTOCOL_VERSION);
		msg.AddString(deviceId);
		msg.AddUInt8(1);
		return msg;
	}

	/// Polls as the game does once a frame, for at most the given seconds.
	private static Msg WaitMsg(Ptp ptp, double seconds)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (watch.Elapsed.TotalSeconds < seconds)
		{
			Msg msg = ptp.GetMsg();
			if (msg != null)
			{
				return msg;
			}
			Thread.Sleep(10);
		}
		return null;
	}

	private int Received(string name)
	{
		lock (server.received)
		{
			return server.received.FindAll(r => r == name).Count;
		}
	}

	[Fact]
	public void ConnectsToTheServerAndFailsWhereNoneListens()
	{
		Ptp ptp = new Ptp("127.0.0.1", Port, 5f, 30f);
		Assert.True(ptp.IsConnected());
		ptp.Cleanup();

		// A port nobody listens on: take a free one and let it go.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		ushort port = (ushort)((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();

		Ptp none = new Ptp("127.0.0.1", port, 5f, 30f);
		Assert.True(none.IsClosed());
		Assert.False(none.SendSafe(GetUserIdReq("device-a")));
	}

	[Fact]
	public void TheReplyArrivesFieldByField()
	{
		Ptp ptp = new Ptp("127.0.0.1", Port, 5f, 30f);

		Assert.True(ptp.SendSafe(GetUserIdReq("device-a")));
		Msg ack = WaitMsg(ptp, 5);

		Assert.NotNull(ack);
		Assert.Equal(PROTO.CS_GET_USER_ID_ACK, (int)ack.GetId());
		Assert.Equal((uint)PROTO.CS_GET_USER_ID_ACK_NOT_FOUND, ack.GetUInt());
		Assert.Equal(1, Received("CS_GET_USER_ID_REQ"));

		// A name registers the device; its id and login key follow the result.
		Msg msg = new Msg((ushort)PROTO.CS_NEW_USER_DATA_REQ);
		msg.AddUInt32((uint)PROTO.RANKSVR_PROTOCOL_VERSION);
		msg.AddString("device-a");
		msg.AddString("Tester");
		msg.AddUInt8(0);
		msg.AddUInt8(0);
		msg.AddUInt8(1);
		Assert.True(ptp.SendSafe(msg));
		ack = WaitMsg(ptp, 5);

		Assert.Equal(PROTO.CS_NEW_USER_DATA_ACK, (int)ack.GetId());
		Assert.Equal(0u, ack.GetUInt());
		Assert.Equal(server.users[0].id, ack.GetUInt());
		Assert.Equal(server.users[0].loginKey, ack.GetUInt());
		Assert.True(ptp.IsConnected());
	}

	[Fact]
	public void SendSafeReconnectsAfterTheLinkDrops()
	{
		// The default timeout of zero: the reply alone must end the wait for it.
		Ptp ptp = new Ptp("127.0.0.1", Port);
		ptp.SendSafe(GetUserIdReq("device-a"));
		Assert.NotNull(WaitMsg(ptp, 5));

		// The server goes away and comes back on the same port.
		server.Stop();
		Stopwatch watch = Stopwatch.StartNew();
		while (!ptp.IsClosed() && watch.Elapsed.TotalSeconds < 5)
		{
			ptp.GetMsg();
			Thread.Sleep(10);
		}
		Assert.True(ptp.IsClosed());
		server.Start();

		Assert.True(ptp.SendSafe(GetUserIdReq("device-a")));
		Assert.True(ptp.IsConnected());
		Msg ack = WaitMsg(ptp, 5);
		Assert.NotNull(ack);
		Assert.Equal(PROTO.CS_GET_USER_ID_ACK, (int)ack.GetId());
		Assert.Equal(2, Received("CS_GET_USER_ID_REQ"));
	}

	[Fact]
	public void AMissingReplyClosesTheLinkAfterTheTimeout()
	{
		Ptp ptp = new Ptp("127.0.0.1", Port, 0.5f, 30f);

		// The stand-in answers only what the game sends; this request the game never sends.
		Msg msg = new Msg((ushort)PROTO.CS_RESTORE_SCORE_REQ);
		msg.AddUInt32((uint)PROTO.RANKSVR_PROTOCOL_VERSION);
		Assert.True(ptp.SendSafe(msg));

		Stopwatch watch = Stopwatch.StartNew();
		Assert.Null(ptp.GetMsg());
		Assert.True(ptp.IsConnected());

		while (ptp.IsConnected() && watch.Elapsed.TotalSeconds < 5)
		{
			Assert.Null(ptp.GetMsg());
			Thread.Sleep(10);
		}
		Assert.True(ptp.IsClosed());
		Assert.InRange(watch.Elapsed.TotalSeconds, 0.4, 2.0);
		Assert.Equal(1, Received("CS_RESTORE_SCORE_REQ"));

		// The game goes on after a lost reply: the next request connects again and is answered.
		Assert.True(ptp.SendSafe(GetUserIdReq("device-a")));
		Msg ack = WaitMsg(ptp, 5);
		Assert.NotNull(ack);
		Assert.Equal(PROTO.CS_GET_USER_ID_ACK, (int)ack.GetId());
	}

	[Fact]
	public void AMessageIsHandedOverOnlyOnceAllOfItHasArrived()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Net net = new Net();
		Assert.True(net.Connect("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port));
		Socket peer = listener.AcceptSocket();

		Msg reply = new Msg((ushort)PROTO.CS_GET_MAIL_ACK);
		reply.AddUInt(0);
		reply.AddString("Welcome");
		reply.AddUInt64(ulong.MaxValue);
		reply.AddInt(-7);
		byte[] frame = reply.ToBytes();
		Msg second = new Msg((ushort)PROTO.CS_SET_LOG_ACK);
		second.AddUInt(0);
		byte[] next = second.ToBytes();

		peer.Send(frame, 0, 3, SocketFlags.None);
		Thread.Sleep(100);
		Assert.Null(net.GetMsg());
		peer.Send(frame, 3, frame.Length - 4, SocketFlags.None);
		Thread.Sleep(100);
		Assert.Null(net.GetMsg());

		// The last byte, and the next message with it.
		byte[] rest = new byte[1 + next.Length];
		rest[0] = frame[frame.Length - 1];
		next.CopyTo(rest, 1);
		peer.Send(rest);
		Thread.Sleep(100);

		Msg msg = net.GetMsg();
		Assert.Equal(PROTO.CS_GET_MAIL_ACK, (int)msg.GetId());
		Assert.Equal(0u, msg.GetUInt());
		Assert.Equal("Welcome", msg.GetString());
		Assert.Equal(ulong.MaxValue, msg.GetUInt64());
		Assert.Equal(-7, msg.GetInt32());
		Assert.Equal(PROTO.CS_SET_LOG_ACK, (int)net.GetMsg().GetId());
		Assert.Null(net.GetMsg());
		Assert.False(net.IsClosed());

		peer.Close();
		Thread.Sleep(100);
		Assert.True(net.IsClosed());
		net.Close();
		listener.Stop();
	}
}
