using System;
using System.Text;
using System.Buffers.Binary;

/** A protocol message: an id and its fields. Add* appends fields, Get* reads them
 * back from the start in the same order.
 * On the wire a message is one frame: a u32 size of the whole frame, the u16 id,
 * then the fields. Numbers are little-endian; a string is a u16 byte count
 * followed by its UTF-8 bytes. */
public class Msg
{
	/** Size field and id */
	public	const int	HEADER_SIZE = 6;

	public	Msg( ushort id )
	{
		id_ = id;
		buf_ = new byte[64];
		size_ = HEADER_SIZE;
		pos_ = HEADER_SIZE;
	}

	/** Takes the frame at the start of buf, as Net received it */
	public	Msg( byte[] buf )
	{
		size_ = FrameSize( buf, buf.Length );
		buf_ = new byte[size_];
		Buffer.BlockCopy( buf, 0, buf_, 0, size_ );
		id_ = BinaryPrimitives.ReadUInt16LittleEndian( buf_.AsSpan( 4 ) );
		pos_ = HEADER_SIZE;
	}

	/** Size of the frame that starts buf, once its size field is among the
	 * first count bytes; 0 before. */
	public	static int	FrameSize( byte[] buf, int count )
	{
		if ( count < 4 )
		{
			return	0;
		}

		return	(int)BinaryPrimitives.ReadUInt32LittleEndian( buf );
	}

	/** The whole frame, ready to send */
	public	byte[]		ToBytes()
	{
		BinaryPrimitives.WriteUInt32LittleEndian( buf_, (uint)size_ );
		BinaryPrimitives.WriteUInt16LittleEndian( buf_.AsSpan( 4 ), id_ );

		byte[]	frame = new byte[size_];
		Buffer.BlockCopy( buf_, 0, frame, 0, size_ );
		return	frame;
	}

	public	ushort		GetId()
	{
		return	id_;
	}

	public	void		AddUInt8( byte v )
	{
		Grow( 1 )[0] = v;
	}

	public	void		AddUInt16( ushort v )
	{
		BinaryPrimitives.WriteUInt16LittleEndian( Grow( 2 ), v );
	}

	public	void		AddUInt32( uint v )
	{
		BinaryPrimitives.WriteUInt32LittleEndian( Grow( 4 ), v );
	}

	public	void		AddUInt( uint v )
	{
		AddUInt32( v );
	}

	public	void		AddUInt64( ulong v )
	{
		BinaryPrimitives.WriteUInt64LittleEndian( Grow( 8 ), v );
	}

	public	void		AddInt( int v )
	{
		BinaryPrimitives.WriteInt32LittleEndian( Grow( 4 ), v );
	}

	public	void		AddString( string v )
	{
		byte[]	bytes = Encoding.UTF8.GetBytes( v );
		AddUInt16( (ushort)bytes.Length );
		bytes.CopyTo( Grow( bytes.Length ) );
	}

	public	byte		GetUInt8()
	{
		return	Take( 1 )[0];
	}

	public	ushort		GetUInt16()
	{
		return	BinaryPrimitives.ReadUInt16LittleEndian( Take( 2 ) );
	}

	public	uint		GetUInt32()
	{
		return	BinaryPrimitives.ReadUInt32LittleEndian( Take( 4 ) );
	}

	public	uint		GetUInt()
	{
		return	GetUInt32();
	}

	public	ulong		GetUInt64()
	{
		return	BinaryPrimitives.ReadUInt64LittleEndian( Take( 8 ) );
	}

	public	int			GetInt32()
	{
		return	BinaryPrimitives.ReadInt32LittleEndian( Take( 4 ) );
	}

	public	int			GetInt()
	{
		return	GetInt32();
	}

	public	string		GetString()
	{
		int		count = GetUInt16();
		return	Encoding.UTF8.GetString( Take( count ) );
	}

	/** Internal use only: room for n more bytes at the end */
	private	Span<byte>	Grow( int n )
	{
		if ( buf_.Length < size_ + n )
		{
			Array.Resize( ref buf_, Math.Max( buf_.Length * 2, size_ + n ) );
		}

		Span<byte>	span = buf_.AsSpan( size_, n );
		size_ += n;
		return	span;
	}

	/** Internal use only: the next n bytes to read; reading past the end throws */
	private	ReadOnlySpan<byte>	Take( int n )
	{
		ReadOnlySpan<byte>	span = buf_.AsSpan( 0, size_ ).Slice( pos_, n );
		pos_ += n;
		return	span;
	}


	// member variables

	ushort	id_;
	byte[]	buf_;
	int		size_;
	int		pos_;
}
