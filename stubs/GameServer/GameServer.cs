// Stands in for the game's server. It listens on a loopback port and answers each request the
// game sends (PROTO.CS_*_REQ, as Main.SendCS_*_REQ lays it out) with its _ACK, field by field in
// the order Main.OnCS_*_ACK reads it, using the game's own Msg and PROTO. It keeps a small record
// per device (UserRecord) so that a run hangs together. It is plain: no ranking league logic and
// no real events; the rankings show each user's best score.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

public class GameServer
{
	/** After Start, the port listened on (a free one when 0 was given) */
	public	int		port;
	/** Name of each request received, in order */
	public	List<string>		received = new List<string>();
	public	List<UserRecord>	users = new List<UserRecord>();

	public	ushort	avatarSalePercent;
	public	ushort	itemPurchaseSalePercent;
	public	ushort	itemUpgradeSalePercent;
	public	byte	cashSaleOsType;
	public	byte	cashSaleFlag;
	/** The flags sent after the mail list: daily gift, total rank reward, week rank reward, roulette daily gift (no events here: all 0 unless a test sets them) */
	public	byte[]	mailFlags = new byte[4];

	class Winner
	{
		public	DateTime	time;
		public	string		name;
		public	byte		lvl;
		public	byte		flag;
		public	byte		avatar;
	}

	// Roulette prizes as (type, value), given in turn: 1 candy, 2 coin.
	static readonly int[,]	prizes = { { 2, 50 }, { 1, 1 }, { 2, 100 }, { 1, 5 }, { 2, 500 }, { 1, 30 } };

	// The one announcement there is; its key tells the client whether it has seen it.
	const string	ANNOUNCEMENT_KEY = "1";

	const int		RANK_LIST = 25;
	const int		MORE_RANK_LIST = 100;

	public	GameServer( int port )
	{
		this.port = port;
	}

	public	void	Start()
	{
		listener_ = new TcpListener( IPAddress.Loopback, port );
		listener_.Start();
		port = ((IPEndPoint)listener_.LocalEndpoint).Port;

		TcpListener	listener = listener_;
		Thread	t = new Thread( () => Accept( listener ) );
		t.IsBackground = true;
		t.Start();
	}

	/** Stops listening and drops every link; the records stay */
	public	void	Stop()
	{
		listener_.Stop();

		lock ( clients_ )
		{
			foreach ( Socket s in clients_ )
			{
				s.Close();
			}
			clients_.Clear();
		}
	}

	public	UserRecord	FindUser( uint id )
	{
		return	users.Find( u => u.id == id );
	}

	void	Accept( TcpListener listener )
	{
		try
		{
			while ( true )
			{
				Socket	s = listener.AcceptSocket();
				lock ( clients_ )
				{
					clients_.Add( s );
				}

				Thread	t = new Thread( () => Serve( s ) );
				t.IsBackground = true;
				t.Start();
			}
		}
		catch ( SocketException )
		{
		}
		catch ( ObjectDisposedException )
		{
		}
		catch ( InvalidOperationException )
		{
			// Stopped before it got to accept
		}
	}

	void	Serve( Socket s )
	{
		try
		{
			byte[]	head = new byte[4];
			while ( Receive( s, head, 0, 4 ) )
			{
				byte[]	frame = new byte[Msg.FrameSize( head, 4 )];
				head.CopyTo( frame, 0 );
				if ( !Receive( s, frame, 4, frame.Length - 4 ) )
				{
					break;
				}

				Msg		ack;
				lock ( this )
				{
					ack = Answer( new Msg( frame ) );
				}
				if ( ack != null )
				{
					s.Send( ack.ToBytes() );
				}
			}
		}
		catch ( SocketException )
		{
		}
		catch ( ObjectDisposedException )
		{
		}

		s.Close();
		lock ( clients_ )
		{
			clients_.Remove( s );
		}
	}

	static	bool	Receive( Socket s, byte[] buf, int offset, int count )
	{
		while ( count > 0 )
		{
			int		n = s.Receive( buf, offset, count, SocketFlags.None );
			if ( n == 0 )
			{
				return	false;
			}
			offset += n;
			count -= n;
		}
		return	true;
	}

	/** Returns the reply to one request, or null for one the game never sends */
	Msg		Answer( Msg req )
	{
		int		id = req.GetId();
		string	name = RequestName( id );
		lock ( received )
		{
			received.Add( name );
		}

		who_ = null;
		if ( !name.EndsWith( "_REQ" ) || id == PROTO.CS_CLEAR_FRIEND_LIST_REQ || id == PROTO.CS_RESTORE_SCORE_REQ )
		{
			// Not a request the game sends: it stays unanswered.
			Console.WriteLine( "recv " + name );
			return	null;
		}

		req.GetUInt32();	// PROTO.RANKSVR_PROTOCOL_VERSION, first in every request

		Msg		ack = null;
		switch ( id )
		{
			case PROTO.CS_GET_SVR_INFO_REQ:				ack = GetSvrInfo( req );			break;
			case PROTO.CS_GET_USER_ID_REQ:				ack = GetUserId( req );				break;
			case PROTO.CS_NEW_USER_DATA_REQ:			ack = NewUserData( req );			break;
			case PROTO.CS_SAVE_SCORE_REQ:				ack = SaveScore( req );				break;
			default:
				{
					UserRecord	u = Who( req );
					if ( u == null )
					{
						ack = Failed( id + 1 );
					}
					else
					{
						ack = AnswerUser( id, req, u );
					}
					break;
				}
		}

		Console.WriteLine( "recv " + name + ( who_ != null ? " from " + who_ : string.Empty ) );
		return	ack;
	}

	/** Requests that carry the user's id and login key after the version */
	Msg		AnswerUser( int id, Msg req, UserRecord u )
	{
		switch ( id )
		{
			case PROTO.CS_GET_ANNOUNCEMENT_REQ:			return	GetAnnouncement( u );
			case PROTO.CS_GET_EVENT_REQ:				return	GetEvent( u );
			case PROTO.CS_GET_MAIL_REQ:					return	GetMail( u );
			case PROTO.CS_ACCEPT_MAIL_REQ:				return	AcceptMail( req, u );
			case PROTO.CS_BLOCK_REQ:					return	Block( req, u );
			case PROTO.CS_SET_MY_PHONE_REQ:				return	SetMyPhone( req, u );
			case PROTO.CS_SET_LANG_REQ:					return	SetLang( req, u );
			case PROTO.CS_SET_FRIEND_LIST_REQ:			return	SetFriendList( req, u );
			case PROTO.CS_GET_USER_DATA_REQ:			return	GetUserData( u );
			case PROTO.CS_START_GAME_REQ:				return	StartGame( req, u );
			case PROTO.CS_SAVE_GAINED_COIN_REQ:			return	SaveGainedCoin( req, u );
			case PROTO.CS_PURCHASE_ITEM_REQ:			return	PurchaseItem( req, u );
			case PROTO.CS_GET_MORE_TOTAL_RANK_REQ:		return	Ranks( PROTO.CS_GET_MORE_TOTAL_RANK_ACK, u, 0, MORE_RANK_LIST );
			case PROTO.CS_GET_MORE_WEEK_RANK_REQ:		return	Ranks( PROTO.CS_GET_MORE_WEEK_RANK_ACK, u, 1, MORE_RANK_LIST );
			case PROTO.CS_GET_MORE_FRIEND_RANK_REQ:		return	Ranks( PROTO.CS_GET_MORE_FRIEND_RANK_ACK, u, 2, MORE_RANK_LIST );
			case PROTO.CS_GET_FRIEND_RANK_REQ:			return	Ranks( PROTO.CS_GET_FRIEND_RANK_ACK, u, 2, RANK_LIST );
			case PROTO.CS_SET_LEVELUP_BONUS_REQ:		return	SetLevelupBonus( req, u );
			case PROTO.CS_PURCHASE_AVATAR_REQ:			return	PurchaseAvatar( req, u );
			case PROTO.CS_CHANGE_AVATAR_REQ:			return	ChangeAvatar( req, u );
			case PROTO.CS_CHANGE_USER_NAME_REQ:			return	ChangeUserName( req, u );
			case PROTO.CS_PURCHASE_COIN_REQ:			return	PurchaseCoin( req, u );
			case PROTO.CS_PURCHASE_CASH_OPEN_REQ:		return	PurchaseCashOpen();
			case PROTO.CS_PURCHASE_CASH_READY_REQ:		return	PurchaseCashReady( req );
			case PROTO.CS_PURCHASE_CASH_REQ:			return	PurchaseCash( req, u );
			case PROTO.CS_SET_LOG_REQ:					return	SetLog( req );
			case PROTO.CS_SET_FACEBOOK_REQ:				return	SetFacebook( req, u );
			case PROTO.CS_SET_FACEBOOK_FRIEND_LIST_REQ:	return	SetFacebookFriendList( req, u );
			case PROTO.CS_CHANGE_NATIONAL_FLAG_REQ:		return	ChangeNationalFlag( req, u );
			case PROTO.CS_SET_ACC_KEY_REQ:				return	SetAccKey( req, u );
			case PROTO.CS_SET_PUSH_REG_ID_REQ:			return	Result( PROTO.CS_SET_PUSH_REG_ID_ACK, 0 );
			case PROTO.CS_EARN_CASH_REQ:				return	EarnCash( req, u );
			case PROTO.CS_PURCHASE_CASH_BY_COUPON_REQ:	return	Result( PROTO.CS_PURCHASE_CASH_BY_COUPON_ACK, PROTO.CS_PURCHASE_CASH_BY_COUPON_ACK_NOT_FOUND );	// there are no coupons
			case PROTO.CS_GET_ROULETTE_REQ:				return	GetRoulette();
			case PROTO.CS_ROULETTE_OPEN_REQ:			return	RouletteOpen( u );
			case PROTO.CS_ROULETTE_START_REQ:			return	RouletteStart( req, u );
			case PROTO.CS_ROULETTE_GET_WINNER_LIST_REQ:	return	GetWinnerList();
			case PROTO.CS_SET_CHECK_STR_REQ:			return	SetCheckStr( req, u );
			case PROTO.CS_GET_USER_INFO_REQ:			return	GetUserInfo( req );
			case PROTO.CS_GET_DAILY_COUNT_LIST_REQ:		return	GetDailyCountList( u );
			case PROTO.CS_ADD_DAILY_COUNT_LIST_REQ:		return	AddDailyCountList( req, u );
			case PROTO.CS_UPDATE_DAILY_COUNT_REQ:		return	UpdateDailyCount( req, u );
			case PROTO.CS_WITHDRAWAL_REQ:				return	Withdrawal( u );
			case PROTO.CS_SALE_EVENT_INFO_REQ:			return	SaleEventInfo();
			default:									return	null;
		}
	}

//--------------------------------------
//	login
//--------------------------------------
	Msg		GetSvrInfo( Msg req )
	{
		req.GetUInt32();	// PROTO.PRNC_ID
		return	Result( PROTO.CS_GET_SVR_INFO_ACK, PROTO.CS_GET_SVR_INFO_ACK_SUCCESS );
	}

	Msg		GetUserId( Msg req )
	{
		string	deviceId = req.GetString();
		req.GetUInt8();		// os type
		who_ = deviceId;

		UserRecord	u = users.Find( r => r.deviceId == deviceId );
		if ( u == null )
		{
			return	Result( PROTO.CS_GET_USER_ID_ACK, PROTO.CS_GET_USER_ID_ACK_NOT_FOUND );
		}
		if ( u.blocked )
		{
			return	Result( PROTO.CS_GET_USER_ID_ACK, PROTO.CS_GET_USER_ID_ACK_BLOCKED );
		}

		return	Login( PROTO.CS_GET_USER_ID_ACK, u );
	}

	Msg		NewUserData( Msg req )
	{
		string	deviceId = req.GetString();
		string	name = req.GetString();
		byte	flag = req.GetUInt8();
		byte	lang = req.GetUInt8();
		byte	osType = req.GetUInt8();
		who_ = deviceId;

		if ( name.Length == 0 )
		{
			// The name dialog's auto button sends an empty name: the server makes up a free one.
			for ( uint n = nextId_; name.Length == 0 || users.Exists( r => r.name == name ); n++ )
			{
				name = "Player" + n;
			}
		}

		if ( users.Exists( r => r.name == name && r.deviceId != deviceId ) )
		{
			return	Result( PROTO.CS_NEW_USER_DATA_ACK, PROTO.CS_NEW_USER_DATA_ACK_DUPLICATION );
		}

		UserRecord	u = users.Find( r => r.deviceId == deviceId );
		if ( u == null )
		{
			u = new UserRecord();
			u.id = nextId_++;
			u.deviceId = deviceId;
			// A new user finds a couple of welcome gifts in the mail.
			AddMail( u, "Welcome gift: candy", 1, 10 );
			AddMail( u, "Welcome gift: coin", 2, 1000 );
			users.Add( u );
		}
		u.name = name;
		u.flag = flag;
		u.lang = lang;
		u.osType = osType;

		return	Login( PROTO.CS_NEW_USER_DATA_ACK, u );
	}

	Msg		Login( int ackId, UserRecord u )
	{
		u.loginKey = (uint)random_.Next( 1, int.MaxValue );

		Msg		ack = Result( ackId, 0 );
		ack.AddUInt( u.id );
		ack.AddUInt( u.loginKey );
		return	ack;
	}

	/** The Google account's key becomes the device id; an account that has
	 * its own record already is taken up after a restart. */
	Msg		SetAccKey( Msg req, UserRecord u )
	{
		string	accKey = req.GetString();
		if ( users.Exists( r => r.deviceId == accKey && r != u ) )
		{
			return	Result( PROTO.CS_SET_ACC_KEY_ACK, PROTO.CS_SET_ACC_KEY_ACK_RESTART_REQUIRED );
		}

		u.deviceId = accKey;
		return	Result( PROTO.CS_SET_ACC_KEY_ACK, 0 );
	}

	Msg		SetMyPhone( Msg req, UserRecord u )
	{
		u.phoneKey = req.GetString();
		return	Result( PROTO.CS_SET_MY_PHONE_ACK, 0 );
	}

	Msg		SetLang( Msg req, UserRecord u )
	{
		u.lang = req.GetUInt8();
		return	Result( PROTO.CS_SET_LANG_ACK, 0 );
	}

	/** The list comes in batches; the first batch after a finished list starts it anew */
	Msg		SetFriendList( Msg req, UserRecord u )
	{
		byte	endFlag = ReadKeys( req, u.contacts, u.contactsDone );
		u.contactsDone = endFlag != 0;

		Msg		ack = Result( PROTO.CS_SET_FRIEND_LIST_ACK, 0 );
		ack.AddUInt8( endFlag );
		return	ack;
	}

	Msg		SetFacebook( Msg req, UserRecord u )
	{
		u.facebookKey = req.GetString();
		return	Result( PROTO.CS_SET_FACEBOOK_ACK, 0 );
	}

	Msg		SetFacebookFriendList( Msg req, UserRecord u )
	{
		byte	endFlag = ReadKeys( req, u.facebookFriends, u.facebookFriendsDone );
		u.facebookFriendsDone = endFlag != 0;

		Msg		ack = Result( PROTO.CS_SET_FACEBOOK_FRIEND_LIST_ACK, 0 );
		ack.AddUInt8( endFlag );
		return	ack;
	}

	static	byte	ReadKeys( Msg req, List<string> keys, bool restart )
	{
		if ( restart )
		{
			keys.Clear();
		}

		int		count = req.GetUInt16();
		for ( int i = 0; i < count; i++ )
		{
			keys.Add( req.GetString() );
		}
		return	req.GetUInt8();
	}

	Msg		GetUserData( UserRecord u )
	{
		Msg		ack = Result( PROTO.CS_GET_USER_DATA_ACK, 0 );

		// SettingData
		ack.AddUInt( (uint)( NextMonday() - DateTime.Now ).TotalSeconds );	// rank_reset_left_sec: the week ends on Monday
		ack.AddUInt8( cashSaleOsType );
		ack.AddUInt8( cashSaleFlag );
		ack.AddUInt8( (byte)avatarSalePercent );
		ack.AddUInt8( (byte)itemUpgradeSalePercent );
		ack.AddUInt8( (byte)itemPurchaseSalePercent );
		ack.AddUInt16( 0 );		// coin_gain_bonus_percent
		ack.AddUInt16( 0 );		// exp_bonus_percent
		ack.AddUInt8( u.adFree );
		ack.AddUInt8( u.lang );
		ack.AddString( u.checkStr );

		// User.SetUserDataFromMsg
		ack.AddUInt( u.id );
		ack.AddString( u.name );
		ack.AddUInt( u.exp );
		ack.AddUInt8( u.lvl );
		ack.AddUInt8( u.flag );
		ack.AddUInt( u.cash );
		ack.AddUInt( u.coin );
		ack.AddUInt( u.sausage );
		ack.AddUInt16( u.roulette );
		ack.AddUInt( u.score );
		ack.AddUInt( u.weekScore );
		ack.AddUInt8( u.avatar[0] );
		ack.AddUInt8( u.avatar[1] );
		ack.AddString( u.avatarList );

		u.itemData.GetItemDataToMsg( ack );
		AddRecordData( ack, u );
		AddRanks( ack, u, 0, RANK_LIST );
		AddRanks( ack, u, 1, RANK_LIST );
		AddRanks( ack, u, 2, RANK_LIST );
		return	ack;
	}

	static	DateTime	NextMonday()
	{
		DateTime	day = DateTime.Today.AddDays( 1 );
		while ( day.DayOfWeek != DayOfWeek.Monday )
		{
			day = day.AddDays( 1 );
		}
		return	day;
	}

	Msg		GetDailyCountList( UserRecord u )
	{
		if ( u.dailyDay != DateTime.Today )
		{
			foreach ( byte[] d in u.daily )
			{
				d[1] = 0;
			}
			u.dailyDay = DateTime.Today;
		}

		Msg		ack = Result( PROTO.CS_GET_DAILY_COUNT_LIST_ACK, 0 );
		ack.AddUInt8( (byte)u.daily.Count );
		foreach ( byte[] d in u.daily )
		{
			ack.AddUInt8( d[0] );
			ack.AddUInt8( d[1] );
			ack.AddUInt8( d[2] );
		}
		return	ack;
	}

	Msg		AddDailyCountList( Msg req, UserRecord u )
	{
		int		count = req.GetUInt8();
		for ( int i = 0; i < count; i++ )
		{
			u.daily.Add( new byte[] { req.GetUInt8(), req.GetUInt8(), req.GetUInt8() } );
		}
		return	Result( PROTO.CS_ADD_DAILY_COUNT_LIST_ACK, 0 );
	}

	Msg		UpdateDailyCount( Msg req, UserRecord u )
	{
		byte[]	d = new byte[] { req.GetUInt8(), req.GetUInt8(), req.GetUInt8() };
		int		i = u.daily.FindIndex( e => e[0] == d[0] );
		if ( i < 0 )
		{
			u.daily.Add( d );
		}
		else
		{
			u.daily[i] = d;
		}
		return	Result( PROTO.CS_UPDATE_DAILY_COUNT_ACK, 0 );
	}

	Msg		GetAnnouncement( UserRecord u )
	{
		Msg		ack = Result( PROTO.CS_GET_ANNOUNCEMENT_ACK, 0 );
		ack.AddString( ANNOUNCEMENT_KEY );
		return	ack;
	}

	Msg		GetEvent( UserRecord u )
	{
		Msg		ack = Result( PROTO.CS_GET_EVENT_ACK, 0 );
		ack.AddUInt( 0 );				// time left
		ack.AddString( string.Empty );	// no event
		return	ack;
	}

	Msg		GetRoulette()
	{
		Msg		ack = Result( PROTO.CS_GET_ROULETTE_ACK, 0 );
		AddRouletteEvent( ack );
		return	ack;
	}

	static	void	AddRouletteEvent( Msg ack )
	{
		ack.AddUInt8( 0 );		// event flag
		ack.AddUInt8( 0 );		// gift flag
		ack.AddUInt( 0 );		// time left
	}

//--------------------------------------
//	mail
//--------------------------------------
	void	AddMail( UserRecord u, string title, byte giftType, int giftVal )
	{
		UserRecord.Mail	m = new UserRecord.Mail();
		m.idx = nextMailIdx_++;
		m.title = title;
		m.giftType = giftType;
		m.giftVal = giftVal;
		u.mail.Add( m );
	}

	Msg		GetMail( UserRecord u )
	{
		Msg		ack = Result( PROTO.CS_GET_MAIL_ACK, 0 );
		ack.AddUInt8( (byte)u.mail.Count );
		foreach ( UserRecord.Mail m in u.mail )
		{
			ack.AddUInt64( m.idx );
			ack.AddUInt( 0 );		// sender: the game
			ack.AddString( m.title );
			ack.AddUInt8( m.giftType );
			ack.AddInt( m.giftVal );
		}

		ack.AddUInt8( (byte)( u.mail.Count > 0 ? 1 : 0 ) );	// new mail
		ack.AddUInt8( mailFlags[0] );		// daily gift
		ack.AddUInt8( mailFlags[1] );		// total rank reward
		ack.AddUInt8( mailFlags[2] );		// week rank reward
		ack.AddUInt8( mailFlags[3] );		// roulette daily gift
		return	ack;
	}

	Msg		AcceptMail( Msg req, UserRecord u )
	{
		byte	allFlag = req.GetUInt8();
		ulong	mailIdx = req.GetUInt64();

		List<UserRecord.Mail>	accepted = u.mail.FindAll( m => allFlag != 0 || m.idx == mailIdx );
		if ( accepted.Count == 0 )
		{
			return	Result( PROTO.CS_ACCEPT_MAIL_ACK, PROTO.CS_ACCEPT_MAIL_ACK_FAILED );
		}

		foreach ( UserRecord.Mail m in accepted )
		{
			if ( m.giftType == 1 )
			{
				u.cash += (uint)m.giftVal;
			}
			else if ( m.giftType == 2 )
			{
				u.coin += (uint)m.giftVal;
			}
			u.mail.Remove( m );
		}

		Msg		ack = Result( PROTO.CS_ACCEPT_MAIL_ACK, 0 );
		ack.AddUInt8( allFlag );
		ack.AddUInt64( mailIdx );
		ack.AddUInt32( u.cash );
		ack.AddUInt32( u.coin );
		ack.AddString( u.avatarList );
		ack.AddUInt16( u.roulette );
		return	ack;
	}

//--------------------------------------
//	game
//--------------------------------------
	Msg		StartGame( Msg req, UserRecord u )
	{
		uint	spentCoin = req.GetUInt32();
		uint	spentCandy = req.GetUInt32();
		User.UseItemData	use = new User.UseItemData();
		use.SetUseItemDataFromMsg( req );

		if ( u.coin < spentCoin )
		{
			return	Result( PROTO.CS_START_GAME_ACK, PROTO.CS_START_GAME_ACK_POOR_COIN );
		}
		if ( u.cash < spentCandy )
		{
			return	Result( PROTO.CS_START_GAME_ACK, PROTO.CS_START_GAME_ACK_POOR_CASH );
		}

		u.coin -= spentCoin;
		u.cash -= spentCandy;

		// An item used while its count lasts is free and uses one up; the rest were paid for.
		User.ItemData	d = u.itemData;
		if ( use.item_watch_flag != 0 && d.item_watch_count_ > 0 )				d.item_watch_count_--;
		if ( use.item_booster_flag != 0 && d.item_booster_count_ > 0 )			d.item_booster_count_--;
		if ( use.item_exp_x2_flag != 0 && d.item_exp_x2_count_ > 0 )			d.item_exp_x2_count_--;
		if ( use.item_easy_start_flag != 0 && d.item_easy_start_count_ > 0 )	d.item_easy_start_count_--;
		if ( use.item_6gems_only_flag != 0 && d.item_6gems_only_count_ > 0 )	d.item_6gems_only_count_--;
		if ( use.item_hyper_frog_flag != 0 && d.item_hyper_frog_count_ > 0 )	d.item_hyper_frog_count_--;
		if ( use.item_avatar_free_flag != 0 && d.item_avatar_free_count_ > 0 )	d.item_avatar_free_count_--;

		Msg		ack = Result( PROTO.CS_START_GAME_ACK, 0 );
		ack.AddUInt32( u.coin );
		ack.AddUInt32( u.cash );
		ack.AddUInt16( 0 );		// coin bonus percent
		ack.AddUInt16( 0 );		// exp bonus percent
		ack.AddUInt8( 1 );		// sausage gained per sausage gem
		ack.AddUInt32( 100 );	// sausages that fill the roulette gauge
		u.itemData.GetItemDataToMsg( ack );
		use.GetUseItemDataToMsg( ack );
		return	ack;
	}

	/** Unlike the others, the request has no id before the login key: it comes with the game data */
	Msg		SaveScore( Msg req )
	{
		req.GetUInt32();						// login key
		uint	spentCash = req.GetUInt32();
		req.GetUInt8();							// level at the start of the game
		UserRecord	u = FindUser( req.GetUInt() );
		uint	exp = req.GetUInt();
		byte	lvl = req.GetUInt8();
		uint	coin = req.GetUInt();
		uint	sausage = req.GetUInt();
		uint	score = req.GetUInt();
		req.GetUInt();							// the same score, for the week
		byte	link = req.GetUInt8();
		ushort	combo = req.GetUInt16();
		ushort	time = req.GetUInt16();

		if ( u == null )
		{
			return	Failed( PROTO.CS_SAVE_SCORE_ACK );
		}
		who_ = u.id.ToString();

		u.exp = exp;
		u.lvl = lvl;
		u.coin += coin;
		u.sausage += sausage;
		u.cash -= Math.Min( u.cash, spentCash );
		u.score = Math.Max( u.score, score );
		u.weekScore = Math.Max( u.weekScore, score );
		u.bestScore = Math.Max( u.bestScore, score );
		u.maxLink = Math.Max( u.maxLink, link );
		u.maxCombo = Math.Max( u.maxCombo, combo );
		u.maxPlayTime = Math.Max( u.maxPlayTime, time );
		u.playCount++;

		Msg		ack = Result( PROTO.CS_SAVE_SCORE_ACK, 0 );
		ack.AddUInt16( avatarSalePercent );
		ack.AddUInt16( itemPurchaseSalePercent );
		ack.AddUInt16( itemUpgradeSalePercent );
		ack.AddUInt( u.cash );
		ack.AddUInt16( u.roulette );

		// User.SetGameDataFromMsg
		ack.AddUInt( u.id );
		ack.AddUInt( u.exp );
		ack.AddUInt8( u.lvl );
		ack.AddUInt( u.coin );
		ack.AddUInt( u.sausage );
		ack.AddUInt( u.score );
		ack.AddUInt( u.weekScore );

		AddRecordData( ack, u );
		AddRanks( ack, u, 0, RANK_LIST );
		AddRanks( ack, u, 1, RANK_LIST );
		AddRanks( ack, u, 2, RANK_LIST );
		return	ack;
	}

	Msg		SaveGainedCoin( Msg req, UserRecord u )
	{
		uint	coin = req.GetUInt();
		uint	spentCash = req.GetUInt();
		uint	sausage = req.GetUInt();

		u.coin += coin;
		u.cash -= Math.Min( u.cash, spentCash );
		u.sausage += sausage;

		Msg		ack = Result( PROTO.CS_SAVE_GAINED_COIN_ACK, 0 );
		ack.AddUInt( u.coin );
		ack.AddUInt( u.cash );
		ack.AddUInt( u.sausage );
		ack.AddUInt16( u.roulette );
		ack.AddUInt16( avatarSalePercent );
		ack.AddUInt16( itemPurchaseSalePercent );
		ack.AddUInt16( itemUpgradeSalePercent );
		return	ack;
	}

	Msg		SetLevelupBonus( Msg req, UserRecord u )
	{
		u.cash += req.GetUInt();

		Msg		ack = Result( PROTO.CS_SET_LEVELUP_BONUS_ACK, 0 );
		ack.AddUInt( u.cash );
		return	ack;
	}

	Msg		SaleEventInfo()
	{
		Msg		ack = Result( PROTO.CS_SALE_EVENT_INFO_ACK, 0 );
		ack.AddUInt16( avatarSalePercent );
		ack.AddUInt16( itemPurchaseSalePercent );
		ack.AddUInt16( itemUpgradeSalePercent );
		return	ack;
	}

//--------------------------------------
//	shops
//--------------------------------------
	/** The request carries what is bought as counts to add */
	Msg		PurchaseItem( Msg req, UserRecord u )
	{
		uint	coin = req.GetUInt();
		uint	cash = req.GetUInt();
		User.ItemData	add = new User.ItemData();
		add.SetItemDataFromMsg( req );

		int		ret = 0;
		if ( u.coin < coin )
		{
			ret = PROTO.CS_PURCHASE_ITEM_ACK_POOR_COIN;
		}
		else if ( u.cash < cash )
		{
			ret = PROTO.CS_PURCHASE_ITEM_ACK_POOR_CASH;
		}
		else
		{
			u.coin -= coin;
			u.cash -= cash;

			User.ItemData	d = u.itemData;
			d.item_mult_gem_count_ += add.item_mult_gem_count_;
			d.item_mult_rate_count_ += add.item_mult_rate_count_;
			d.item_bomb_power_count_ += add.item_bomb_power_count_;
			d.item_link_bonus_count_ += add.item_link_bonus_count_;
			d.item_time_bonus_count += add.item_time_bonus_count;
			d.item_cham_on_ += add.item_cham_on_;
			d.item_second_avatar_on_ += add.item_second_avatar_on_;
			d.item_watch_count_ += add.item_watch_count_;
			d.item_booster_count_ += add.item_booster_count_;
			d.item_exp_x2_count_ += add.item_exp_x2_count_;
			d.item_easy_start_count_ += add.item_easy_start_count_;
			d.item_6gems_only_count_ += add.item_6gems_only_count_;
			d.item_hyper_frog_count_ += add.item_hyper_frog_count_;
			d.item_avatar_free_count_ += add.item_avatar_free_count_;
		}

		Msg		ack = Result( PROTO.CS_PURCHASE_ITEM_ACK, ret );
		ack.AddUInt32( u.coin );
		ack.AddUInt32( u.cash );
		u.itemData.GetItemDataToMsg( ack );
		return	ack;
	}

	Msg		PurchaseAvatar( Msg req, UserRecord u )
	{
		uint	cash = req.GetUInt();
		uint	coin = req.GetUInt();
		char	avatarCh = (char)req.GetUInt8();

		int		ret = 0;
		if ( u.cash < cash )
		{
			ret = PROTO.CS_PURCHASE_AVATAR_ACK_POOR_CASH;
		}
		else if ( u.coin < coin )
		{
			ret = PROTO.CS_PURCHASE_AVATAR_ACK_POOR_COIN;
		}
		else
		{
			u.cash -= cash;
			u.coin -= coin;
			u.avatarList += avatarCh;
		}

		Msg		ack = Result( PROTO.CS_PURCHASE_AVATAR_ACK, ret );
		ack.AddUInt( u.cash );
		ack.AddUInt( u.coin );
		ack.AddString( u.avatarList );
		return	ack;
	}

	Msg		ChangeAvatar( Msg req, UserRecord u )
	{
		u.avatar[0] = req.GetUInt8();
		u.avatar[1] = req.GetUInt8();
		return	Result( PROTO.CS_CHANGE_AVATAR_ACK, 0 );
	}

	Msg		PurchaseCoin( Msg req, UserRecord u )
	{
		uint	cash = req.GetUInt();
		uint	coin = req.GetUInt();

		int		ret = 0;
		if ( u.cash < cash )
		{
			ret = PROTO.CS_PURCHASE_COIN_ACK_POOR_CASH;
		}
		else
		{
			u.cash -= cash;
			u.coin += coin;
		}

		Msg		ack = Result( PROTO.CS_PURCHASE_COIN_ACK, ret );
		ack.AddUInt( u.cash );
		ack.AddUInt( u.coin );
		return	ack;
	}

	Msg		PurchaseCashOpen()
	{
		Msg		ack = Result( PROTO.CS_PURCHASE_CASH_OPEN_ACK, 0 );
		ack.AddUInt8( cashSaleOsType );
		ack.AddUInt8( cashSaleFlag );
		return	ack;
	}

	/** Refused when the client's candy sale is not the one on offer now */
	Msg		PurchaseCashReady( Msg req )
	{
		byte	saleOsType = req.GetUInt8();
		byte	saleFlag = req.GetUInt8();

		int		ret = 0;
		if ( saleOsType != cashSaleOsType || saleFlag != cashSaleFlag )
		{
			ret = PROTO.CS_PURCHASE_CASH_READY_ACK_SALE_FLAG;
		}

		Msg		ack = Result( PROTO.CS_PURCHASE_CASH_READY_ACK, ret );
		ack.AddUInt8( cashSaleOsType );
		ack.AddUInt8( cashSaleFlag );
		return	ack;
	}

	/** Sent after the store has been paid */
	Msg		PurchaseCash( Msg req, UserRecord u )
	{
		u.cash += req.GetUInt();

		Msg		ack = Result( PROTO.CS_PURCHASE_CASH_ACK, 0 );
		ack.AddUInt( u.cash );
		return	ack;
	}

	Msg		EarnCash( Msg req, UserRecord u )
	{
		u.cash += req.GetUInt();
		u.coin += req.GetUInt();
		u.roulette += req.GetUInt16();
		req.GetString();	// what it was earned by

		Msg		ack = Result( PROTO.CS_EARN_CASH_ACK, 0 );
		ack.AddUInt( u.cash );
		ack.AddUInt( u.coin );
		ack.AddUInt16( u.roulette );
		return	ack;
	}

	Msg		SetLog( Msg req )
	{
		int		key = req.GetInt();
		req.GetString();
		req.GetString();

		Msg		ack = Result( PROTO.CS_SET_LOG_ACK, 0 );
		ack.AddInt( key );
		return	ack;
	}

//--------------------------------------
//	profile
//--------------------------------------
	Msg		ChangeUserName( Msg req, UserRecord u )
	{
		string	name = req.GetString();

		int		ret = 0;
		if ( users.Exists( r => r.name == name && r != u ) )
		{
			ret = PROTO.CS_CHANGE_USER_NAME_ACK_DUPLICATION;
		}
		else
		{
			u.name = name;
		}

		Msg		ack = Result( PROTO.CS_CHANGE_USER_NAME_ACK, ret );
		ack.AddString( name );
		return	ack;
	}

	Msg		ChangeNationalFlag( Msg req, UserRecord u )
	{
		u.flag = req.GetUInt8();
		return	Result( PROTO.CS_CHANGE_NATIONAL_FLAG_ACK, 0 );
	}

	Msg		SetCheckStr( Msg req, UserRecord u )
	{
		u.checkStr = req.GetString();
		return	Result( PROTO.CS_SET_CHECK_STR_ACK, 0 );
	}

	Msg		GetUserInfo( Msg req )
	{
		UserRecord	r = FindUser( req.GetUInt() );
		if ( r == null )
		{
			return	Result( PROTO.CS_GET_USER_INFO_ACK, PROTO.CS_GET_USER_INFO_ACK_NOT_FOUND );
		}

		Msg		ack = Result( PROTO.CS_GET_USER_INFO_ACK, 0 );
		ack.AddUInt( r.id );
		ack.AddString( r.name );
		ack.AddUInt8( r.avatar[0] );
		ack.AddUInt8( r.avatar[1] );
		ack.AddUInt8( (byte)r.avatarList.Length );
		AddRecordData( ack, r );
		return	ack;
	}

	/** A hack report: the device is turned away from now on */
	Msg		Block( Msg req, UserRecord u )
	{
		Console.WriteLine( "block " + u.id + ": " + req.GetString() );
		u.blocked = true;
		return	Result( PROTO.CS_BLOCK_ACK, 0 );
	}

	Msg		Withdrawal( UserRecord u )
	{
		users.Remove( u );
		return	Result( PROTO.CS_WITHDRAWAL_ACK, 0 );
	}

//--------------------------------------
//	roulette
//--------------------------------------
	Msg		RouletteOpen( UserRecord u )
	{
		Msg		ack = Result( PROTO.CS_ROULETTE_OPEN_ACK, 0 );
		AddRouletteEvent( ack );
		ack.AddUInt( 100 );		// sausages that fill the gauge
		ack.AddUInt( 5 );		// candy a spin costs
		ack.AddUInt( u.sausage );
		ack.AddUInt16( u.roulette );
		return	ack;
	}

	/** cash 0 spends a free spin, otherwise it is the candy the spin costs */
	Msg		RouletteStart( Msg req, UserRecord u )
	{
		req.GetUInt8();		// event flag
		req.GetUInt8();		// gift flag
		uint	cash = req.GetUInt();

		if ( cash == 0 )
		{
			if ( u.roulette == 0 )
			{
				return	Result( PROTO.CS_ROULETTE_START_ACK, PROTO.CS_ROULETTE_START_ACK_POOR_COUNT );
			}
			u.roulette--;
		}
		else
		{
			if ( u.cash < cash )
			{
				return	Result( PROTO.CS_ROULETTE_START_ACK, PROTO.CS_ROULETTE_START_ACK_POOR_CASH );
			}
			u.cash -= cash;
		}

		int		n = u.spins++;
		int		type = prizes[n % prizes.GetLength( 0 ), 0];
		int		value = prizes[n % prizes.GetLength( 0 ), 1];
		if ( type == 1 )
		{
			u.cash += (uint)value;
		}
		else
		{
			u.coin += (uint)value;
		}

		Winner	w = new Winner();
		w.time = DateTime.Now;
		w.name = u.name;
		w.lvl = u.lvl;
		w.flag = u.flag;
		w.avatar = u.avatar[0];
		winners_.Add( w );

		Msg		ack = Result( PROTO.CS_ROULETTE_START_ACK, 0 );
		ack.AddUInt8( 0 );		// event flag
		ack.AddUInt8( 0 );		// gift flag

		// GUIRouletteEventDlg.ResultData
		ack.AddUInt( u.cash );
		ack.AddUInt( u.coin );
		ack.AddUInt16( u.roulette );
		ack.AddInt( n + 1 );
		ack.AddInt( type );
		ack.AddInt( value );
		ack.AddString( u.avatarList );
		u.itemData.GetItemDataToMsg( ack );
		return	ack;
	}

	/** Everyone who won a prize today */
	Msg		GetWinnerList()
	{
		DateTime	today = DateTime.Today;
		List<Winner>	list = winners_.FindAll( w => w.time.Date == today );
		int		count = Math.Min( list.Count, 255 );

		Msg		ack = Result( PROTO.CS_ROULETTE_GET_WINNER_LIST_ACK, 0 );
		ack.AddUInt16( (ushort)today.Year );
		ack.AddUInt8( (byte)today.Month );
		ack.AddUInt8( (byte)today.Day );
		ack.AddUInt8( (byte)count );
		for ( int i = 0; i < count; i++ )
		{
			Winner	w = list[i];
			ack.AddString( w.name );
			ack.AddUInt8( 0 );		// event flag
			ack.AddUInt8( (byte)w.time.Hour );
			ack.AddUInt8( (byte)w.time.Minute );
			ack.AddUInt8( w.lvl );
			ack.AddUInt8( w.flag );
			ack.AddUInt8( w.avatar );
		}
		return	ack;
	}

//--------------------------------------
//	ranking
//--------------------------------------
	Msg		Ranks( int ackId, UserRecord u, int kind, int max )
	{
		Msg		ack = Result( ackId, 0 );
		AddRanks( ack, u, kind, max );
		return	ack;
	}

	/** kind 0 the world (best score), 1 the league (best score of the week), 2 friends (week) */
	void	AddRanks( Msg ack, UserRecord u, int kind, int max )
	{
		List<UserRecord>	list = kind == 2 ? Friends( u ) : new List<UserRecord>( users );
		list.Sort( ( a, b ) =>
		{
			int		c = Score( b, kind ).CompareTo( Score( a, kind ) );
			return	c != 0 ? c : a.id.CompareTo( b.id );
		} );

		int		count = Math.Min( list.Count, max );
		ack.AddUInt( (uint)( list.IndexOf( u ) + 1 ) );
		ack.AddUInt( (uint)list.Count );
		ack.AddUInt8( (byte)count );
		for ( int i = 0; i < count; i++ )
		{
			UserRecord	r = list[i];
			ack.AddUInt( (uint)( i + 1 ) );
			ack.AddUInt( r.id );
			ack.AddString( r.name );
			ack.AddUInt8( r.lvl );
			ack.AddUInt8( r.flag );
			ack.AddUInt( Score( r, kind ) );
			ack.AddUInt8( r.avatar[0] );

			if ( kind == 2 )
			{
				// Ranker.SetFriendRankDataFromMsg: 1 a phone contact, 2 a Facebook friend
				if ( r == u )
				{
					ack.AddUInt8( 0 );
					ack.AddString( string.Empty );
				}
				else if ( r.phoneKey.Length > 0 && u.contacts.Contains( r.phoneKey ) )
				{
					ack.AddUInt8( 1 );
					ack.AddString( r.phoneKey );
				}
				else
				{
					ack.AddUInt8( 2 );
					ack.AddString( r.facebookKey );
				}
			}
		}
	}

	static	uint	Score( UserRecord r, int kind )
	{
		return	kind == 0 ? r.score : r.weekScore;
	}

	/** The user, the users among the phone's contacts and the Facebook friends */
	List<UserRecord>	Friends( UserRecord u )
	{
		return	users.FindAll( r => r == u
			|| ( r.phoneKey.Length > 0 && u.contacts.Contains( r.phoneKey ) )
			|| ( r.facebookKey.Length > 0 && u.facebookFriends.Contains( r.facebookKey ) ) );
	}

	static	void	AddRecordData( Msg ack, UserRecord u )
	{
		// RecordData.SetRecordData
		ack.AddUInt8( u.maxLink );
		ack.AddUInt32( u.bestScore );
		ack.AddUInt32( u.playCount );
		ack.AddUInt16( u.maxCombo );
		ack.AddUInt16( u.maxPlayTime );
	}

//--------------------------------------
//	common
//--------------------------------------
	/** Reads the user's id and login key that follow the version */
	UserRecord	Who( Msg req )
	{
		uint	id = req.GetUInt();
		req.GetUInt();		// login key
		who_ = id.ToString();
		return	FindUser( id );
	}

	static	Msg		Result( int ackId, int ret )
	{
		Msg		ack = new Msg( (ushort)ackId );
		ack.AddUInt( (uint)ret );
		return	ack;
	}

	/** FAILED, with the fields that the client reads whatever the result */
	static	Msg		Failed( int ackId )
	{
		Msg		ack = Result( ackId, 1 );
		switch ( ackId )
		{
			case PROTO.CS_CHANGE_USER_NAME_ACK:
				ack.AddString( string.Empty );
				break;
			case PROTO.CS_SET_LOG_ACK:
				ack.AddInt( 0 );
				break;
			case PROTO.CS_PURCHASE_CASH_READY_ACK:
				ack.AddUInt8( 0 );
				ack.AddUInt8( 0 );
				break;
		}
		return	ack;
	}

	static	string	RequestName( int id )
	{
		foreach ( FieldInfo f in typeof( PROTO ).GetFields() )
		{
			if ( f.Name.EndsWith( "_REQ" ) && (int)f.GetValue( null ) == id )
			{
				return	f.Name;
			}
		}
		return	"request " + id;
	}


	// member variables

	TcpListener		listener_;
	List<Socket>	clients_ = new List<Socket>();
	List<Winner>	winners_ = new List<Winner>();
	Random			random_ = new Random();
	uint			nextId_ = 1;
	ulong			nextMailIdx_ = 1;
	string			who_;
}
