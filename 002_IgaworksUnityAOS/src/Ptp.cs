using System;

/** Peer-to-peer handling class. Although the communication 
 * is based on tcp, it works in a p2p way in that the tcp is
 * once established it is used to exchange some data the 
 * same way as udp (one request expecting one reply, reconnect 
 * on demand)
 * After SendSafe or GetMsg is used IsConnected can be used to 
 * check if the object is still capable of communication.
 * With a timeout of zero the connection is never closed for inactivity. */
public class Ptp
{
	public	Ptp( string ip, ushort port, float timeout = 0.0f, float connDura = 0.0f )
	{
		ip_ = ip;
		port_ = port;
		timeout_ = timeout;
		connDura_ = connDura;
		net_ = null;
		ackRequired_ = false;
		
		Connect();
	}
	
	/** Internal use only */
	private	bool			Connect()
	{
		// ackRequired_ is cleared when GetMsg receives a message or gives up waiting for it.
		if ( ackRequired_ )
		{
			return	false;
		}
		
		if ( net_ != null )
		{
			Cleanup();
		}
		
		// The idle clock starts at connect time.
		preTime_ = DateTime.Now;
		
		net_ = new	Net();
		if ( !net_.Connect( ip_, port_ ) )
		{
			Cleanup();
			return	false;
		}
		
		return	true;
	}
	
	/** Returns the time measured by the last GetMsg call since the last send, receive or connect */
	private	float		GetElapsedTime()
	{
		return	elapsedTime_;
	}
	
	/** Check connection and reconnect if closed.
	 * 1. empty function if connected
	 * 2. tries to establish another connection only if connection was closed
	 * 3. fails while an ack is still required */
	public	bool		Reconnect()
	{
		if ( IsConnected() )
		{
			return	true;
		}
		
		return	Connect();
	}
	
	/** Sends a message. When ackRequired is set, the reply should be
	 * checked via GetMsg; until it arrives or the wait times out,
	 * reconnecting fails.
	 * Returns false if there is no open connection. */
	public	bool Send( Msg msg, bool ackRequired )
	{
		if ( net_ == null )
		{
			return	false;
		}
		
		if ( net_.IsClosed() )
		{
			return	false;
		}

		net_.SendMsg( msg );
		// This overwrites any pending wait, so a send with false drops the earlier ack
		// requirement.
		ackRequired_ = ackRequired;
		preTime_ = DateTime.Now;
		
		return	true;
	}
	
	/** Similar to Send(). The usage different from Send() is 
	 * that it tries to reconnect when the connection is closed
	 * or the first send fails, then sends again.
	 * Return true on success otherwise false. */
	public	bool SendSafe( Msg msg, bool ackRequired = true )
	{
		if ( IsClosed() && !Reconnect() )
		{
			return	false;
		}
		
		bool	r = Send( msg, ackRequired );
		if ( !r )
		{
			// Drops the closed Net so Connect builds a fresh one.
			Cleanup();
			if ( !Reconnect() )
			{
				return	false;
			}
			return	Send( msg, ackRequired );
		}
		
		return	true;
	}
	
	/* Opposite of IsClosed() */
	public	bool		IsConnected()
	{
		return	!IsClosed();
	}
	
	/** Returns whether the socket has been closed or not. */
	public	bool		IsClosed()
	{
		if ( net_ == null )
		{
			return	true;
		}
		
		if ( net_.IsClosed() )
		{
			return	true;
		}
		
		return	false;
	}
	
	/** Checks if there's any message which should be handled. */
	public	Msg			GetMsg()
	{
		if ( net_ == null )
		{
			return	null;
		}
		
		Msg	msg = net_.GetMsg();
		if ( msg != null )
		{
			ackRequired_ = false;
		}
		// A zero timeout turns off both clocks, so connDura_ is only checked when timeout_ is
		// nonzero. With timeout 5 and connDura 30, a missing reply closes the link after 5 s, and
		// an idle link closes after 30 s.
		if ( timeout_ != 0.0f )
		{
			DateTime	now = DateTime.Now;
			TimeSpan	t = now.Subtract( preTime_ );
			elapsedTime_ = (float)t.TotalSeconds;
			
			if ( msg != null )
			{
				preTime_ = now;
			}
			else if ( ackRequired_ )
			{
				if ( timeout_ <= elapsedTime_ )
				{
					Cleanup();
					ackRequired_ = false;
				}
			}
			else
			{
				// If connDura_ is zero, the first empty poll with no ack pending closes the link.
				if ( connDura_ <= elapsedTime_ )
				{
					Cleanup();
				}
			}
		}
		
		return	msg;
	}
	
	/** Cleanups, for internal and debug use */
	public	void		Cleanup()
	{
		if ( net_ != null )
		{
			net_.Close();
			net_ = null;
		}
	}


	// member variables	

	Net		net_;
	string	ip_;
	ushort	port_;

	float	timeout_;
	float	connDura_;
	float	elapsedTime_;
	bool	ackRequired_;
	DateTime	preTime_;
}
