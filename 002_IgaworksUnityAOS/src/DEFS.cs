// ============================================================
using UnityEngine;

// ============================================================
public static class DEFS
{
	/// <summary>
	/// UTF-8 takes at most 4 bytes per code point, so a buffer for n characters needs n*4 bytes.
	/// </summary>
	public const uint UTF8_CHAR_BYTES = 4;
	
	public const uint MAX_RANK_LIST_COUNT = 25;		// 최대 표시개수
	public const uint MAX_MORE_RANK_LIST_COUNT = 100;
	public const uint MAX_AVATAR = 22;		// 최대 지급 가능한 아바타 수(기본 몬스터 1개포함)
	public const uint MAX_OPEN_AVATAR = 22;	// 게임에서 개방된 최대 아바타 수(기본 몬스터 1개포함)
	/// <summary>
	/// Must stay MAX_OPEN_AVATAR minus the one default avatar. Change both together.
	/// </summary>
	public const uint MAX_OPEN_AVATAR_WITHOUT_DEFAULT = 21;	// 게임에서 개방된 최대 아바타 수, 레어를 기본 기본몬스터 제외
	public const uint MAX_OPEN_MULT_GEM = 9;
	public const uint MAX_OPEN_MULT_RATE = 5;
	public const uint MAX_BOMB_POWER = 5;
	public const uint MAX_LINK_BONUS = 10;	// 연쇄보너스 최대 10배
	public const uint MAX_TIME_BONUS = 10;	// 시간보너스 최대 10배
	public const uint MAX_LOGMSG = 255;		// 권장 로그메세지 size
	public const uint MAX_LOGVAL = 20;		// 권장 로그 추가값 size
	public const uint MAX_LOGMSG_REASON = 120;		// 권장 로그메세지 size
	
	public const uint KEY_NONE = 0;
	public const uint KEY_CLIENT = 1;
	public const uint KEY_DBSVR = 2;
	public const uint KEY_ADMIN = 3;
	
	/// <summary>
	/// 131072 is 128 KiB, 16384 is 16 KiB, and 8192 is 8 KiB.
	/// </summary>
	public const uint DBSOCK_BUF_SIZE = 131072;
	public const uint CSSOCK_BUF_SIZE = 16384;
	public const uint ADMINSOCK_BUF_SIZE = 131072;
	public const uint PKT_BUF_SIZE = 8192;
	
	public const uint MAX_MAIL = 50;
	public const uint MAX_MAIL_TITLE = 30;	// 메일 타이틀 최대 size: title = source(length) + name(length) + subject(length)
	/// <summary>
	/// Equals MAX_MAIL_TITLE times UTF8_CHAR_BYTES: 30 * 4 = 120 bytes.
	/// </summary>
	public const uint MAX_MAIL_TITLE_SIZE = 120;
	
	//##### OPTION ################################################################################
	public const uint CLIENT_VER = 9;
	
	////#################################################################################################
	// 보상 타입
	public const uint GIFTTYPE_NONE = 0;
	/// <summary>
	/// Each gift type needs a distinct value. Add new ones after the last.
	/// </summary>
	public const uint GIFTTYPE_CASH = 1;
	public const uint GIFTTYPE_COIN = 2;
	public const uint GIFTTYPE_AVATAR = 3;
	public const uint GIFTTYPE_AVATAR_NORMAL = 4;
	public const uint GIFTTYPE_AVATAR_PREMIUM = 5;
	public const uint GIFTTYPE_ROULETTE = 6;
	public const uint GIFTTYPE_ITEM = 7;
	public const uint GIFTTYPE_ITEM_NORMAL = 8;
	public const uint GIFTTYPE_ITEM_PREMIUM = 9;
	public const uint GIFTTYPE_AVATAR_RARE = 10;

	// 메일 종류
	public const uint NEW_MAIL_NONE = 0;			// 일반메일
	public const uint NEW_MAIL_REPERATION = 1;		// 사과 메일 : 99@45
	public const uint NEW_MAIL_DAILY_GIFT = 2;		// 일일보상 : 100@0 ~ 100@44
	public const uint NEW_MAIL_MONTH_REWARD = 3;		// 이달의 랭커 보상 :  98@0 ~ 98@2
	public const uint NEW_MAIL_WEEKK_REWARD = 4;		// 주간 랭커 보상
	/// <summary>
	/// 14*24*60*60 = 1,209,600 seconds.
	/// </summary>
	public const uint MAIL_EXPIRED = (14*24*60*60);		// 메일 만료 14일

	// friend
	public const uint CLEARTYPE_FRIEND_ALL = 0;
	public const uint CLEARTYPE_FRIEND_CONTACT = 1;
	public const uint CLEARTYPE_FRIEND_FACEBOOK = 2;

	public const uint FRIENDTYPE_NONE = 0;
	public const uint FRIENDTYPE_CONTACT = 1;
	public const uint FRIENDTYPE_FACEBOOK = 2;

	// 쿠폰사용
	public const uint MAX_COUPON_KEY = 16;
	
	public const uint OSTYPE_NONE = 0;
	public const uint OSTYPE_ANDROID = 1;
	public const uint OSTYPE_IOS = 2;
	
	public const uint MAX_FROM				= 20;
	
	// 로그서버 로그인key
	public const uint LOGSVRKEY_CLIENT		= 0;
	public const uint LOGSVRKEY_SERVER		= 1;
	
	// 친구
	public const uint FRIEND_ARRAY_COUNT    = 1000;  // 한번에 보낼 수 있는 친구 목록 수
	/// <summary>
	/// At 1000 per send, a full 3000-friend list needs three sends.
	/// </summary>
	public const uint FRIEND_LIMIT_COUNT    = 3000;  // 보유 가능한 친구 목록 수
	
	// 공지
	public const uint MAX_ANNOUNCEMENT		= 2048;
	
	// 룰렛 타입
	public const uint ROULETTETYPE_NORMAL	= 0;
	public const uint ROULETTETYPE_EVENT	= 1;
	// 룰렛 타입 별 index 값
	public const uint ROULETTEINDEX_NORMAL	= 0;
	/// <summary>
	/// Index values currently match the type values above, so keep the two in step.
	/// </summary>
	public const uint ROULETTEINDEX_EVENT	= 1;

	// 룰렛 default value
	public const uint ROULETTE_DEFAULT_MAX_SAUSAGE = 100; // 소시지 최대값
	public const uint ROULETTE_DEFAULT_MAX_TOY_COUNT = 10; // 장난감 최대값
	/// <summary>
	/// If toys charge one after another, refilling from 0 to 10 takes 600 seconds.
	/// </summary>
	public const uint ROULETTE_DEFAULT_SEC_PER_TOY = 60; // 장난감 하나가 충전되는데 걸리는 시간
	public const uint ROULETTE_DEFAULT_CASH_PER_TURN = 3; // 장난감 구매하기 1회당 소비 캐시
	
	/// <summary>
	/// Node types are numbered differently from gift types, for example normal avatar is 3 here and
	/// 4 as a gift, so never use one value as the other.
	/// </summary>
	public const uint ROULETTENODETYPE_RETRY			= 0;
	public const uint ROULETTENODETYPE_CANDY			= 1;
	public const uint ROULETTENODETYPE_COIN				= 2;
	public const uint ROULETTENODETYPE_AVATAR_NORMAL	= 3;
	public const uint ROULETTENODETYPE_AVATAR_PREMIUM	= 4;
	public const uint ROULETTENODETYPE_TOY				= 5;
	public const uint ROULETTENODETYPE_ITEM_NORMAL		= 6;
	public const uint ROULETTENODETYPE_ITEM_PREMIUM		= 7;
	public const uint ROULETTENODETYPE_AVATAR_RARE		= 8;
	
	public const uint ROULETTENODEID_TIMEBASE			= 12;
	
	public const uint MAX_CHECK_STR_SIZE = 10;
} // end-of-DEFS
