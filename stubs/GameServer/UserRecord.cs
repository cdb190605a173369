// Stands in for the game server's user database: what the server stand-in keeps of one device,
// in memory only, for as long as it runs.
using System;
using System.Collections.Generic;

public class UserRecord
{
	public class Mail
	{
		public ulong	idx;
		public string	title;
		public byte		giftType;		// 1 candy, 2 coin, as the roulette's prize types
		public int		giftVal;
	}

	public uint		id;
	public uint		loginKey;
	public string	deviceId;
	public string	name;
	public byte		flag;			// index into Util.countyCode
	public byte		lang;			// index into Util.countyCode
	public byte		osType;
	public bool		blocked;

	public uint		exp;
	public byte		lvl = 1;
	public uint		cash;
	public uint		coin;
	public uint		sausage;
	public ushort	roulette;		// free roulette spins
	public uint		score;			// best score
	public uint		weekScore;		// best score of this week
	public byte[]	avatar = new byte[2];
	public string	avatarList = string.Empty;
	public User.ItemData	itemData = new User.ItemData();
	public byte		adFree;
	public string	checkStr = "0";

	// RecordData
	public byte		maxLink;
	public uint		bestScore;
	public uint		playCount;
	public ushort	maxCombo;
	public ushort	maxPlayTime;

	public string	phoneKey = string.Empty;
	public List<string>	contacts = new List<string>();
	public bool		contactsDone = true;
	public string	facebookKey = string.Empty;
	public List<string>	facebookFriends = new List<string>();
	public bool		facebookFriendsDone = true;

	public List<Mail>	mail = new List<Mail>();

	// Daily counts as (type, count, maxCount); counts start again from 0 each day.
	public List<byte[]>	daily = new List<byte[]>();
	public DateTime	dailyDay = DateTime.Today;

	public int		spins;
}
