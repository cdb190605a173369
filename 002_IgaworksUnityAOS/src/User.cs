/*
 * Holds the player's profile, currencies, item stock, ad-reward counters and ranking entries, and
 * reads and writes them through Msg in fixed field orders. Level, cash, coin, sausage and roulette
 * each keep a trace copy shifted by Util.VAL_OFFSET. Every level and currency mutator calls
 * CheckHack first and then moves value and trace together. Both bulk loads from a message end with
 * CopyUserDataForHackCheck, which resyncs the traces. A mismatch sets hack_flag_, and CheckHack
 * leaves it unchanged once it differs from "no". The avatar helpers treat avatar_list_ as one
 * letter per owned avatar.
 */
using UnityEngine;
using System.Collections;

public class User
{
	//rank
	public uint	total_rank_;
	public uint total_user_count_;
	
	public uint week_rank_;
	public uint week_user_count_;

	public uint friend_rank_;
	public uint friend_user_count_;
	
	//その他
	public bool	totalRankupEffectFlag_;
	public bool	weekRankupEffectFlag_;
	public bool friendRankupEffectFlag_;
	public bool	leagueupEffectFlag_;

	//
	Ranker	totalRanker_;
	Ranker	weekRanker_;
	Ranker	friendRanker_;

	uint	id_;		//サーバー上のユーザーID
	string	name_;		//ユーザー名
	public uint exp_;			//経験値
	uint	cash_;		//ゲーム内通貨
	uint	coin_;		//ゲーム内コイン
	public uint	score_;		//累計スコア
	public uint week_score_;	//週間スコア
	public uint sausage_;
	public uint roulette_;
	public byte freeAvatar_;
	public string avatar_list_;

	public byte[]	avatar_ = new byte[2];		//現在装備中のアバター

	public string countryCode_ = string.Empty;

	byte lvl_ = 1;

	/// <summary>
	/// ユーザーのコイン等のパラメータをコピーし、ハック対策に使います
	/// </summary>
	public void CopyUserDataForHackCheck()
	{
		// Each trace is stored as value plus Util.VAL_OFFSET, so the pair only agrees when both
		// were moved in step. Any direct assignment to a tracked field must be followed by this
		// call, or the next CheckHack reports a mismatch.
		lvl_trace_ = (byte)(lvl_ + Util.VAL_OFFSET);
		cash_trace_ = (uint)(cash_ + Util.VAL_OFFSET);
		coin_trace_ = (uint)(coin_ + Util.VAL_OFFSET);
		sausage_trace_ = (uint)(sausage_ + Util.VAL_OFFSET);
		roulette_trace_ = (uint)(roulette_ + Util.VAL_OFFSET);
	}

	/// <summary>
	/// Returns the current flag, or re-checks all five pairs while it is still "no".
	/// </summary>
	public string CheckHack()
	{
		// A flag that has already been set is returned as is, so later resyncs cannot clear it.
		// Only SetHackFlag can change it back.
		if (!hack_flag_.Equals("no"))
			return hack_flag_;

		// The checks run in a fixed order and each mismatch overwrites the flag, so the last one
		// wins. For example, if both cash and coin disagree, the result is "coin", but both are
		// logged.
		if(lvl_ + Util.VAL_OFFSET != lvl_trace_)
		{
			hack_flag_ = "level";
			Main.WriteLog("hack: level");
		}

		if(cash_ + Util.VAL_OFFSET != cash_trace_)
		{
			hack_flag_ = "cash";
			Main.WriteLog("hack: cash");
		}

		if(coin_ + Util.VAL_OFFSET != coin_trace_)
		{
			hack_flag_ = "coin";
			Main.WriteLog("hack: coin");
		}
		if(sausage_ + Util.VAL_OFFSET != sausage_trace_)
		{
			hack_flag_ = "sausage";
			Main.WriteLog("hack: sausage");
		}
		if(roulette_ + Util.VAL_OFFSET != roulette_trace_)
		{
			hack_flag_ = "roulette";
			Main.WriteLog("hack: roulette");
		}

		return hack_flag_;
	}

	public bool IsHack()
	{
		return !hack_flag_.Equals("no");
	}

	public string GetHackFlag()
	{
		return hack_flag_;
	}

	public void SetHackFlag(string hack_flag)
	{
		hack_flag_ = hack_flag;
	}

	public ItemData		itemData_ = new ItemData();
	public UseItemData	useItemData = new UseItemData();
	public RecordData	recordData = new RecordData();
	
	public class ItemData
	{
		public byte	item_mult_gem_count_ = 1;			//ガムボール追加　初期値１
		public byte item_bomb_power_count_ = 1;			//ボム強化　初期値１
		public byte item_cham_on_;						//チャーム展開
		public byte item_mult_rate_count_;				//倍率アップ
		public byte item_second_avatar_on_;				//2人目のアバター
		public byte item_link_bonus_count_;				//おまけステージ引き継ぎ
		public byte item_time_bonus_count;				//ゲーム開始時に最初のひとつのみ1赤色風船を置いておきます
		public ushort item_watch_count_;					//ゲーム開始時に10種類のキャラからランダムでキャラを何体か召喚する	（拡張）この召喚したやつは一時的な野良キャラ　一定時間で消えてしまう
		public ushort item_booster_count_;				//ゲーム終了時にボム召喚によって得た獲得枚数を2倍する	（拡張）早送り演出　について
		public ushort item_exp_x2_count_;				//取得経験値を２倍にする
		public byte item_easy_start_count_;				//ゲーム開始時にフロッグから大きなキャラの出現を開始する
		public byte item_6gems_only_count_;				//ゲーム開始時に大きなボーナスフルーツを三個おいてくれます
		public byte item_hyper_frog_count_;				//ゲーム開始時にある一定確率でフロッグが進化した状態で開始します
		public byte item_avatar_free_count_;			//アバター無料

		/// <summary>
		/// The gem and bomb counts, which default to 1, are also zeroed here.
		/// </summary>
		public void ResetZero()
		{
			item_mult_gem_count_ = 0;					//ガムボール追加
			item_bomb_power_count_ = 0;					//ボム強化
			item_cham_on_ = 0;
			item_mult_rate_count_ = 0;
			item_second_avatar_on_ = 0;
			item_link_bonus_count_ = 0;
			item_time_bonus_count = 0;
			item_watch_count_ = 0;
			item_booster_count_ = 0;
			item_exp_x2_count_ = 0;
			item_easy_start_count_ = 0;
			item_6gems_only_count_ = 0;
			item_hyper_frog_count_ = 0;
			item_avatar_free_count_ = 0;
		}
		
		public void SetItemData( ItemData itemData )
		{
			item_mult_gem_count_ = itemData.item_mult_gem_count_;				//ガムボール追加　初期値１
			item_bomb_power_count_ = itemData.item_bomb_power_count_;			//ボム強化　初期値１
			item_cham_on_ = itemData.item_cham_on_;								//チャーム展開
			item_mult_rate_count_ = itemData.item_mult_rate_count_;				//倍率アップ
			item_second_avatar_on_ = itemData.item_second_avatar_on_;			//2人目のアバター
			item_link_bonus_count_ = itemData.item_link_bonus_count_;			//おまけステージ引き継ぎ
			item_time_bonus_count = itemData.item_time_bonus_count;				//ゲーム開始時に最初のひとつのみ1赤色風船を置いておきます
			item_watch_count_ = itemData.item_watch_count_;						//ゲーム開始時に10種類のキャラからランダムでキャラを何体か召喚する	（拡張）この召喚したやつは一時的な野良キャラ　一定時間で消えてしまう
			item_booster_count_ = itemData.item_booster_count_;					//ゲーム終了時にボム召喚によって得た獲得枚数を2倍する	（拡張）早送り演出　について
			item_exp_x2_count_ = itemData.item_exp_x2_count_;					//取得経験値を２倍にする
			item_easy_start_count_ = itemData.item_easy_start_count_;			//ゲーム開始時にフロッグから大きなキャラの出現を開始する
			item_6gems_only_count_ = itemData.item_6gems_only_count_;			//ゲーム開始時に大きなボーナスフルーツを三個おいてくれます
			item_hyper_frog_count_ = itemData.item_hyper_frog_count_;			//ゲーム開始時にある一定確率でフロッグが進化した状態で開始します
			item_avatar_free_count_ = itemData.item_avatar_free_count_;			//アバター無料
		}
		
		public void SetItemDataFromMsg(Msg msg)
		{
			// The read order must match the server's layout, not the field order here: the rate
			// count comes before the bomb count, and the charm flag comes after the time bonus.
			// The watch, booster and exp_x2 counts are 16-bit; every other count is one byte.
			item_mult_gem_count_ = msg.GetUInt8();				//ガムボール追加　初期値１
			item_mult_rate_count_ = msg.GetUInt8();				//倍率アップ
			item_bomb_power_count_ = msg.GetUInt8();			//ボム強化　初期値１
			item_link_bonus_count_ = msg.GetUInt8();			//おまけステージ引き継ぎ
			item_time_bonus_count = msg.GetUInt8();				//ゲーム開始時に最初のひとつのみ1赤色風船を置いておきます
			item_cham_on_ = msg.GetUInt8();						//チャーム展開
			item_second_avatar_on_ = msg.GetUInt8();			//2人目のアバター
			item_watch_count_ = msg.GetUInt16();					//ゲーム開始時に10種類のキャラからランダムでキャラを何体か召喚する	（拡張）この召喚したやつは一時的な野良キャラ　一定時間で消えてしまう
			item_booster_count_ = msg.GetUInt16();				//ゲーム終了時にボム召喚によって得た獲得枚数を2倍する	（拡張）早送り演出　について
			item_exp_x2_count_ = msg.GetUInt16();				//取得経験値を２倍にする
			item_easy_start_count_ = msg.GetUInt8();			//ゲーム開始時にフロッグから大きなキャラの出現を開始する
			item_6gems_only_count_= msg.GetUInt8();				//ゲーム開始時に大きなボーナスフルーツを三個おいてくれます
			item_hyper_frog_count_ = msg.GetUInt8();			//ゲーム開始時にある一定確率でフロッグが進化した状態で開始します
			item_avatar_free_count_ = msg.GetUInt8();			//アバター無料
		}
		
		public void GetItemDataToMsg(Msg msg)
		{
			// This writes the same order and widths that SetItemDataFromMsg reads, so a message
			// built here parses back field for field.
			msg.AddUInt8(item_mult_gem_count_);					//ガムボール追加　初期値１
			msg.AddUInt8(item_mult_rate_count_);				//倍率アップ
			msg.AddUInt8(item_bomb_power_count_);				//ボム強化　初期値１
			msg.AddUInt8(item_link_bonus_count_);				//おまけステージ引き継ぎ
			msg.AddUInt8(item_time_bonus_count);				//ゲーム開始時に最初のひとつのみ1赤色風船を置いておきます
			msg.AddUInt8(item_cham_on_);						//チャーム展開
			msg.AddUInt8(item_second_avatar_on_);				//2人目のアバター
			msg.AddUInt16(item_watch_count_);					//ゲーム開始時に10種類のキャラからランダムでキャラを何体か召喚する	（拡張）この召喚したやつは一時的な野良キャラ　一定時間で消えてしまう
			msg.AddUInt16(item_booster_count_);					//ゲーム終了時にボム召喚によって得た獲得枚数を2倍する	（拡張）早送り演出　について
			msg.AddUInt16(item_exp_x2_count_);					//取得経験値を２倍にする
			msg.AddUInt8(item_easy_start_count_);				//ゲーム開始時にフロッグから大きなキャラの出現を開始する
			msg.AddUInt8(item_6gems_only_count_);				//ゲーム開始時に大きなボーナスフルーツを三個おいてくれます
			msg.AddUInt8(item_hyper_frog_count_);				//ゲーム開始時にある一定確率でフロッグが進化した状態で開始します
			msg.AddUInt8(item_avatar_free_count_);				//アバター無料
		}
	}

	public class UseItemData
	{
		public byte item_watch_flag;
		public byte item_booster_flag;
		public byte item_exp_x2_flag;
		public byte item_easy_start_flag;
		public byte item_6gems_only_flag;
		public byte item_hyper_frog_flag;
		public byte item_avatar_free_flag;
		
		public void SetUseItemData(UseItemData useItemData)
		{
			item_watch_flag			= useItemData.item_watch_flag;
			item_booster_flag		= useItemData.item_booster_flag;
			item_exp_x2_flag		= useItemData.item_exp_x2_flag;
			item_easy_start_flag	= useItemData.item_easy_start_flag;
			item_6gems_only_flag	= useItemData.item_6gems_only_flag;
			item_hyper_frog_flag	= useItemData.item_hyper_frog_flag;
			item_avatar_free_flag	= useItemData.item_avatar_free_flag;
		}
		
		public void SetUseItemDataFromMsg(Msg msg)
		{
			// Seven one-byte flags are read in the same order that GetUseItemDataToMsg writes
			// them.
			item_watch_flag			= msg.GetUInt8();
			item_booster_flag		= msg.GetUInt8();
			item_exp_x2_flag		= msg.GetUInt8();
			item_easy_start_flag	= msg.GetUInt8();
			item_6gems_only_flag	= msg.GetUInt8();
			item_hyper_frog_flag	= msg.GetUInt8();
			item_avatar_free_flag	= msg.GetUInt8();
		}
		
		public void GetUseItemDataToMsg(Msg msg)
		{
			msg.AddUInt8(item_watch_flag);
			msg.AddUInt8(item_booster_flag);
			msg.AddUInt8(item_exp_x2_flag);
			msg.AddUInt8(item_easy_start_flag);
			msg.AddUInt8(item_6gems_only_flag);
			msg.AddUInt8(item_hyper_frog_flag);
			msg.AddUInt8(item_avatar_free_flag);
		}
	}

	//穴テクチェック用
	string	hack_flag_ = "no";
	byte lvl_trace_ = 1;

	public class DailyCountData
	{
		public byte type;
		public byte count;
		public byte maxCount;

		public DailyCountData(byte _type, byte max_count)
		{
			type = _type;
			count = 0;
			maxCount = max_count;
		}
			
		/// <summary>
		/// A copy constructor that duplicates all three bytes, including the running count.
		/// </summary>
		public DailyCountData( DailyCountData dailyCountData )
		{
			type = dailyCountData.type;
			count = dailyCountData.count;
			maxCount = dailyCountData.maxCount;
		}
		
		/// <summary>
		/// Three bytes are consumed per entry. The third byte is read only to advance the cursor,
		/// so maxCount keeps the value given at construction.
		/// </summary>
		public void SetDailyCountData(Msg msg)
		{
			type = msg.GetUInt8();
			count = msg.GetUInt8();
			
			msg.GetUInt8();
		}
	}

	/// <summary>
	/// Index of each entry in dailyCountDataArray, and the type it is sent with.
	/// </summary>
	public enum DailyCountType
	{
		VIDEO_ADS_FREE_COIN,
		VIDEO_ADS_FREE_ROULETTE,
		VIDEO_ADS_FREE_CANDY,
	};

	/// <summary>
	/// The list holds untyped objects, so readers must cast each entry to DailyCountData. Entries
	/// are added in enum order, so a DailyCountType value can be used as the index.
	/// </summary>
	public ArrayList dailyCountDataArray = new ArrayList();

	uint	loginKey_;	//サーバーログイン用キー

	public bool block_flag_;

	uint	cash_trace_;
	uint coin_trace_;
	uint sausage_trace_;
	uint roulette_trace_;

	public User()
	{
		// The traces are set up from the zero and default values before any message arrives, so
		// CheckHack passes on a fresh User.
		CopyUserDataForHackCheck();
		
		totalRanker_ = new Ranker();
		weekRanker_ = new Ranker();
		friendRanker_ = new Ranker();

		// Each ad reward starts with a count of 0 and a daily maximum of 10.
		dailyCountDataArray.Add( new DailyCountData( (byte)DailyCountType.VIDEO_ADS_FREE_COIN, 10 ) );
		dailyCountDataArray.Add( new DailyCountData( (byte)DailyCountType.VIDEO_ADS_FREE_ROULETTE, 10 ) );
		dailyCountDataArray.Add( new DailyCountData( (byte)DailyCountType.VIDEO_ADS_FREE_CANDY, 10 ) );
	}

	/// <summary>
	/// ゲーム開始直前のユーザーデータをMsgからセット
	/// </summary>
	/// <param name="msg">Message.</param>
	public void SetUserDataFromMsg(Msg msg)
	{
		// Fields are read in the server's write order; reordering any of these reads shifts every
		// later value.
		id_ = msg.GetUInt();
		name_ = msg.GetString();
		exp_ = msg.GetUInt();
		lvl_ = msg.GetUInt8();

		// The byte is an index into Util.countyCode. An index outside that table throws.
		countryCode_ = Util.countyCode[msg.GetUInt8()];
		
		
		cash_ = msg.GetUInt();
		coin_ = msg.GetUInt();
		sausage_ = msg.GetUInt();
		// Roulette is carried as 16 bits on the wire, even though the field is a uint.
		roulette_ = msg.GetUInt16();
		score_ = msg.GetUInt();
		week_score_ = msg.GetUInt();
		avatar_[0] = msg.GetUInt8();
		avatar_[1] = msg.GetUInt8();
		avatar_list_ = msg.GetString();
		
		// The fields above were assigned directly, bypassing the setters, so the traces are
		// resynced here.
		CopyUserDataForHackCheck();
	}
	
	/// <summary>
	/// ゲーム終了時のユーザーデータをMsgからセット
	/// </summary>
	public void SetGameDataFromMsg(Msg msg)
	{
		// The leading uint, in the position where GetGameDataToMsg writes the id, is read and
		// discarded to keep the cursor aligned.
		msg.GetUInt();
		exp_ = msg.GetUInt();
		lvl_ = msg.GetUInt8();
		coin_ = msg.GetUInt();
		sausage_ = msg.GetUInt();
		score_ = msg.GetUInt();
		week_score_ = msg.GetUInt();
		
		CopyUserDataForHackCheck();
	}
	
	/// <summary>
	/// ゲーム終了時に送るユーザーデータをMsgにセット
	/// </summary>
	public void GetGameDataToMsg(Msg msg)
	{
		msg.AddUInt(id_);
		msg.AddUInt(exp_);
		msg.AddUInt8(lvl_);
		msg.AddUInt(coin_);
		msg.AddUInt(score_);
		msg.AddUInt(week_score_);
	}
	
	/// <summary>
	/// ゲーム終了時に送るユーザーデータをMsgにセット
	/// ボーナス値を加算する
	/// </summary>
	public void GetGameDataToMsgWith(Msg msg, uint score, uint coin, uint sausage)
	{
		// Unlike GetGameDataToMsg, this layout puts a sausage uint after coin. It writes the
		// passed coin, sausage and score instead of the stored ones, and the given score fills
		// both score slots.
		msg.AddUInt(id_);
		msg.AddUInt(exp_);
		msg.AddUInt8(lvl_);
		msg.AddUInt(coin);
		msg.AddUInt(sausage);
		msg.AddUInt(score);
		msg.AddUInt(score);
	}
	
	public void GetItemDataToMsg(Msg msg)
	{
		itemData_.GetItemDataToMsg(msg);
	}
	
	public void SetId(uint id)
	{
		id_ = id;
	}
	public uint GetId()
	{
		return id_;
	}
	
	public void SetLoginKey(uint loginKey)
	{
		loginKey_ = loginKey;
	}
	
	public uint GetLoginKey()
	{
		return loginKey_;
	}
	
	public byte GetLevel()
	{
		return lvl_;
	}
	
	public void	SetLevel(int level)
	{
        // The check runs before the trace is rewritten; checking afterwards would compare against
        // the freshly synced pair and miss an earlier mismatch.
        CheckHack();
		
        // The int level is truncated to a byte, and the trace is built from the same int.
        lvl_ = ((byte)level);
		lvl_trace_ = (byte)(level + Util.VAL_OFFSET);
	}
	
	public uint GetCash()
	{
		return cash_;	
	}
	
	public void SetCash(int cash)
	{
		CheckHack();
		
		cash_ = (uint)cash;	// ゲーム内通貨
		cash_trace_ = (uint)(cash + Util.VAL_OFFSET);
	}

    public void AddCash(int cash)
	{
        CheckHack();
		
        // The same delta is added to both value and trace, so their difference stays at
        // Util.VAL_OFFSET even when the uint sum wraps. For example, cash 100 and AddCash(5) give
        // 105 and 105 plus the offset.
        cash_ += (uint)cash;
		cash_trace_ += (uint)cash;
	}

    public void SubCash(int cash)
    {
        CheckHack();
        
		// The int and uint are compared as long, so an oversized amount clamps to 0 and the trace
		// is reset to the offset alone. For example, cash 30 and SubCash(50) give cash 0.
		if(cash > cash_)
		{
			cash_ = 0;
			cash_trace_ = (uint)Util.VAL_OFFSET;
		}
		else
		{
            cash_ -= (uint)cash;
			cash_trace_ -= (uint)cash;
		}
	}
	
	public uint GetCoin()
	{
		return coin_;	
	}
	
	public void AddCoin(int coin)
	{
		CheckHack();
		
		coin_ += (uint)coin;
		coin_trace_ += (uint)coin;
	}
	
	public void SubCoin(int coin)
	{
		CheckHack();
		
		// This follows the same clamp rule as SubCash: an amount above the balance sets the coin
		// to 0 and the trace to Util.VAL_OFFSET.
		if(coin > coin_)
		{
			coin_ = 0;
			coin_trace_ = (uint)Util.VAL_OFFSET;
		}
		else
		{
			coin_ -= (uint)coin;
			coin_trace_ -= (uint)coin;
		}
	}
	
	public void SetCoin(int coin)
	{
		CheckHack();
		
		coin_ = (uint)coin;
		coin_trace_ = (uint)(coin + Util.VAL_OFFSET);
	}
	
	public uint GetSausage()
	{
		return sausage_;	
	}
	
	public void AddSausage(int sausage)
	{
		CheckHack();
		
		sausage_ += (uint)sausage;
		sausage_trace_ += (uint)sausage;
	}
	public void SubSausage(int sausage)
	{
		CheckHack();
		
		// An amount above the balance clamps the sausage to 0 and resets its trace to the bare
		// offset.
		if(sausage > sausage_)
		{
			sausage_ = 0;
			sausage_trace_ = (uint)Util.VAL_OFFSET;
		}
		else
		{
			sausage_ -= (uint)sausage;
			sausage_trace_ -= (uint)sausage;
		}
	}
	
	public void SetSausage(int sausage)
	{
		CheckHack();
		
		sausage_ = (uint)sausage;
		sausage_trace_ = (uint)(sausage + Util.VAL_OFFSET);
	}
	
	public uint GetRoulette()
	{
		return roulette_;	
	}
	
	public void AddRoulette(int roulette)
	{
		CheckHack();
		
		roulette_ += (uint)roulette;
		roulette_trace_ += (uint)roulette;
	}
	public void SubRoulette(int roulette)
	{
		CheckHack();
		
		// An amount above the balance clamps the roulette to 0 and resets its trace to the bare
		// offset.
		if(roulette > roulette_)
		{
			roulette_ = 0;
			roulette_trace_ = (uint)Util.VAL_OFFSET;
		}
		else
		{
			roulette_ -= (uint)roulette;
			roulette_trace_ -= (uint)roulette;
		}
	}
	
	public void SetRoulette(int roulette)
	{
		CheckHack();
		
		roulette_ = (uint)roulette;
		roulette_trace_ = (uint)(roulette + Util.VAL_OFFSET);
	}

	public string GetName()
	{
		return name_;
	}
	
	public void SetName(string name)
	{
		name_ = name;
	}
	
    //--------------------------------------------------------------

    public int OnGUI_Head () 
	{
		// Both shorter overloads forward to the three-argument form, which returns 0 without
		// drawing.
		return OnGUI_Head (0.0f, true);
	}
	
	public int OnGUI_Head (bool enablePurchaseBtn) 
	{
		return OnGUI_Head (0.0f, enablePurchaseBtn);
	}
	
	public int OnGUI_Head (float shiftY, bool enablePurchaseBtn) {

		return 0;	// ignore
	}
	
	public Ranker GetTotalRanker()
	{
		return totalRanker_;
	}
	
	public Ranker GetWeekRanker()
	{
		return weekRanker_;
	}

	public Ranker GetFriendRanker()
	{
		return friendRanker_;
	}
	
	//自分を総合ランキングのランカーインスタンスにコピーする
	public void UpdateRankerInfo_Total()
	{
		// Mirrors the player into the total ranker using the total rank and total score. National
		// flag indices come from Util.GetFlagIndex on the stored country code.
		totalRanker_.id_ = id_;
		totalRanker_.name_ = name_;
		totalRanker_.avatar_ = avatar_[0];
		totalRanker_.rank_ = total_rank_;
		totalRanker_.lvl_ = lvl_;
		totalRanker_.score_ = score_;
		totalRanker_.national_flag_ = Util.GetFlagIndex(countryCode_);
	}
	
	//自分を週間ランキングのランカーインスタンスにコピーする
	public void UpdateRankerInfo_Week()
	{
		weekRanker_.id_ = id_;
		weekRanker_.name_ = name_;
		weekRanker_.avatar_ = avatar_[0];
		weekRanker_.rank_ = week_rank_;
		weekRanker_.lvl_ = lvl_;
		weekRanker_.score_ = week_score_;
		weekRanker_.national_flag_ = Util.GetFlagIndex(countryCode_);
	}
	
	//自分をフレンドランキングのランカーインスタンスにコピーする
	public void UpdateRankerInfo_Friend()
	{
		friendRanker_.id_ = id_;
		friendRanker_.name_ = name_;
		friendRanker_.avatar_= avatar_[0];
		friendRanker_.rank_ = friend_rank_;
		friendRanker_.lvl_ = lvl_;
		// The friend entry uses the weekly score, the same as the week ranker.
		friendRanker_.score_ = week_score_;
		friendRanker_.national_flag_ = Util.GetFlagIndex(countryCode_);
	}

	public bool CanBuyAvatarByCoin(int avatarIndex, int price)
	{
		// Only indices 1 to 21 pass. Any purchase is also refused when the list is full, the
		// avatar is already owned or the price exceeds the coin balance. For example, index 22, or
		// price 500 against 400 coins, returns false.
		if( avatarIndex <= 0 || 22 <= avatarIndex )
			return false;

		if( IsAvatarListMax() )
			return false;

		if( IsAvatarExist(avatarIndex) )
			return false;

		if( price > coin_ )
			return false;

		return true;
	}
	
	public bool CanBuyAvatarByCandy(int avatarIndex, int price)
	{
		if( avatarIndex <= 0 || 22 <= avatarIndex )
			return false;
		
		if( IsAvatarListMax() )
			return false;
		
		if( IsAvatarExist(avatarIndex) )
			return false;
		
		// Candy purchases are checked against cash_ rather than coin_. The other checks are the
		// same as for coin purchases.
		if( price > cash_ )
			return false;
		
		return true;
	}

	public bool IsSelAvatar(int avatarIndex)
	{
		// True when the index is in either of the two equipped slots.
		if( avatar_[0] == avatarIndex )
			return true;
		
		if( avatar_[1] == avatarIndex )
			return true;
		
		return false;
	}

	public bool IsAvatarExist(int avatarIndex)
	{
		// avatar_list_ is null until SetUserDataFromMsg runs, so the avatar list helpers need that
		// load first. For example, "bd" means avatars 1 and 3 are owned.
		foreach( char ch in avatar_list_ )
		{
			if( ToAvatarIndex(ch) == avatarIndex )
				return true;
		}

		return false;
	}


	public bool IsAvatarListMax()
	{
		// The cap of 21 letters matches the 21 valid indices 1 to 21.
		if( 21 <= avatar_list_.Length )
			return true;

		return false;
	}

	public int GetAvatarIndex(int pos)
	{
		// A position outside the list returns 0, the same result as the letter 'a'.
		if( pos < 0 || avatar_list_.Length <= pos )
			return 0;

		return ToAvatarIndex( avatar_list_[pos] );
	}

	public char ToAvatarCh(int avatarIndex)
	{
		// Indices map to letters from 'a', so 3 becomes 'd'. ToAvatarIndex reverses this mapping.
		char ch = (char)((int)'a' + avatarIndex);
		return ch;
	}

	public int ToAvatarIndex(char avatarCh)
	{
		int avatarIndex = (int)(avatarCh - 'a');
		return avatarIndex;
	}

	public int GetAvatarListMax()
	{
		// Returns the number of owned avatars, not the cap of 21.
		return avatar_list_.Length;
	}
	
	//無料ガチャ週間
	public void ResetFreeAvatarCount()
	{
		// Refills the free avatar count to 10 by writing directly into itemData_.
		itemData_.item_avatar_free_count_ = 10;
	}
}
