using System;
using System.Net.Sockets;

/** TCP link to the game server carrying Msg frames. Only Connect waits;
 * GetMsg takes what has arrived so far and returns a message once the
 * whole frame is there. */
public class Net
{
	public	Net()
	{
		socket_ = null;
		buf_ = new byte[4096];
		count_ = 0;
	}

	/** Returns false if the server could not be reached */
	public	bool		Connect( string ip, ushort port )
	{
		try
		{
			socket_ = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
			socket_.NoDelay = true;
			socket_.Connect( ip, port );
		}
		catch ( SocketException )
		{
			Close();
			return	false;
		}

		return	true;
	}

	/** Closed by Close, by a failed send or receive, or by the server */
	public	bool		IsClosed()
	{
		if ( socket_ == null )
		{
			return	true;
		}

		// Readable with nothing to read means the server has closed its side.
		return	socket_.Poll( 0, SelectMode.SelectRead ) && socket_.Available == 0;
	}

	public	void		SendMsg( Msg msg )
	{
		if ( socket_ == null )
		{
			return;
		}

		try
		{
			socket_.Send( msg.ToBytes() );
		}
		catch ( SocketException )
		{
			Close();
		}
	}

	/** Returns the next whole message, or null if none has arrived yet */
	public	Msg			GetMsg()
	{
		if ( socket_ == null )
		{
			return	null;
		}

		try
		{
			int		available = socket_.Available;
			if ( available > 0 )
			{
				if ( buf_.Length < count_ + available )
				{
					Array.Resize( ref buf_, count_ + available );
				}
				count_ += socket_.Receive( buf_, count_, available, SocketFlags.None );
			}
		}
		catch ( SocketException )
		{
			Close();
			return	null;
		}

		int		size = Msg.FrameSize( buf_, count_ );
		if ( size == 0 || count_ < size )
		{
			return	null;
		}

		Msg		msg = new Msg( buf_ );
		count_ -= size;
		Buffer.BlockCopy( buf_, size, buf_, 0, count_ );
		return	msg;
	}

	public	void		Close()
	{
		if ( socket_ != null )
		{
			socket_.Close();
			socket_ = null;
		}
		count_ = 0;
	}


	// member variables

	Socket	socket_;
	byte[]	buf_;
	int		count_;
}
