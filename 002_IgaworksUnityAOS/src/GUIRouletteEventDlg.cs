/*
 * Runs the roulette event screen: it draws the wheel, gauge, countdown and buttons, and turns a
 * server spin result into a wheel animation and then a result popup. Spin(Msg) parses the reply
 * into resultData, charges a free spin or candy locally and picks a target angle; Update then
 * drives a WAIT → SPIN → RESULT state machine through ProcessSpin and ProcessResult. After a
 * delay, the result dialog opens; when it closes it calls back OnCloseResultDlg, which copies the
 * server totals into the user and returns to WAIT. While the state is not WAIT, IsPlayEvent is
 * true and OnGUI draws every button disabled.
 */
using UnityEngine;

public class GUIRouletteEventDlg
{
	/// <summary>
	/// Each member's numeric value is the index of its 30-degree wheel sector, and Spin(int)
	/// multiplies that index by angleUnit; the twelve sectors before COUNT cover 360 degrees.
	/// </summary>
	public enum Gift
	{
		THIRD = 0,
		CANDY_1,
		COIN_500,
		ITEM_NORMAL,
		FIRST,
		COIN_50,
		CANDY_5,
		SECOND,
		RETRY,
		ITEM_PREMIUM,
		COIN_100,
		CANDY_30,
		COUNT,
	};

	public class ResultData
	{
		public int candy;
		public int coin;
		public int roulette;
		public string avatar_list;
		public User.ItemData itemData = new User.ItemData();

		public int id;
		public int type;
		public int value;

		public ResultData()
		{
		}

		/// <summary>
		/// Reads fields one after another from the message cursor, so the order and widths (uint,
		/// uint16, int, string, uint8/uint16) must match the server's layout exactly; swapping two
		/// reads shifts every later value.
		/// </summary>
		public void SetResultData(Msg msg)
		{
			candy = (int)msg.GetUInt ();
			coin = (int)msg.GetUInt ();
			roulette = msg.GetUInt16 ();
			id = msg.GetInt ();
			type = msg.GetInt ();
			value = msg.GetInt ();
			avatar_list = msg.GetString ();
			itemData.item_mult_gem_count_ = msg.GetUInt8();
			itemData.item_mult_rate_count_ = msg.GetUInt8();
			itemData.item_bomb_power_count_ = msg.GetUInt8 ();
			itemData.item_link_bonus_count_ = msg.GetUInt8();
			itemData.item_time_bonus_count = msg.GetUInt8();
			itemData.item_cham_on_ = msg.GetUInt8();
			itemData.item_second_avatar_on_ = msg.GetUInt8();
			itemData.item_watch_count_ = msg.GetUInt16();
			itemData.item_booster_count_ = msg.GetUInt16();
			itemData.item_exp_x2_count_ = msg.GetUInt16();
			itemData.item_easy_start_count_ = msg.GetUInt8();
			itemData.item_6gems_only_count_ = msg.GetUInt8();
			itemData.item_hyper_frog_count_ = msg.GetUInt8();
			itemData.item_avatar_free_count_ = msg.GetUInt8();
		}
	}

	public GUIRouletteResultDlg guiRouletteResultDlg;
	public GUIRouletteWinnerDlg guiRouletteWinnerDlg;

	private GUISprite bgSprite;
	private GUISprite gaugeBgSprite;
	private GUISprite titleSprite;
	private GUISprite rouletteSprite;
	private GUISprite needleSprite;
	private GUISprite gaugeSprite;
	private GUISprite characterSprite;
	private GUISprite[] btnIconSprite = new GUISprite[3];
	private GUISprite iconBandSprite;
	private GUISprite effectSprite;

	private GUIStyle spinBtnStyle;
	private GUIStyle movieBtnStyle;
	private GUIStyle closeBtnStyle;

	private GUIStyle baseBtnStyle;

	private GUIStyle rouletteNumStyle;
	private GUIStyle spinTextStyle;
	private GUIStyle movieTextStyle;
	private GUIStyle timeTextStyle;
	private GUIStyle baseTextStyle;


	private enum State
	{
		WAIT = 0,
		SPIN,
		RESULT
	}
	/// <summary>
	/// WAIT is idle with buttons enabled, SPIN advances angle each frame, and RESULT waits out a
	/// delay before opening the result popup.
	/// </summary>
	private State state;

	/// <summary>
	/// Sub-step inside RESULT plus seconds spent in it; SetStep resets both together.
	/// </summary>
	private int step;
	private float stepTime;

	/// <summary>
	/// Wheel rotation in degrees, accumulated past 360 during a spin; targetAngle is where the
	/// current spin stops.
	/// </summary>
	private float targetAngle;
	private float angle;

	public ResultData resultData = new ResultData();

	public Gift gift = Gift.RETRY;

	private int sausage;
	private int roulette;
	public int targetSausage = 100;
	public byte eventFlag;
	public byte giftFlag;

	public int addSausageValue = 1;
	public int spinCandy = 5;

	/// <summary>
	/// Degrees per wheel sector; 12 sectors × 30 = 360.
	/// </summary>
	private int angleUnit = 30;

	/// <summary>
	/// Seconds left in the event, counted down locally by ProcessTime; passTime holds the fraction
	/// of a second not yet subtracted.
	/// </summary>
	private uint leftEventTime;

	private float passTime;

	private bool enable_ = true;
	private bool enableGUI_ = true;

	public GUIRouletteEventDlg()
	{
		guiRouletteResultDlg = new GUIRouletteResultDlg ();
		guiRouletteWinnerDlg = new GUIRouletteWinnerDlg ();

		//Texture
		bgSprite = GUIResMgr.LoadSprite ("bg_roulette", 29f, 166f);
		gaugeBgSprite = GUIResMgr.LoadSprite ("bg_event_gauge", 147f, 574f);
		rouletteSprite = GUIResMgr.LoadSprite ("bg_roulette-normal", 239f, 388f);
		rouletteSprite.alignment = GUISprite.Alignment.MiddleCenter;
		needleSprite = GUIResMgr.LoadSprite ("effect_roulette_needle", 208f, 180f);
		gaugeSprite = GUIResMgr.LoadSprite ("img_event_bar", 185f, 586f);
		characterSprite = GUIResMgr.LoadSprite ("effect_roulette_character", 0f, 0f);
		btnIconSprite [0] = GUIResMgr.LoadSprite ("icon_btn_today-1", 7f, 125f);
		btnIconSprite [1] = GUIResMgr.LoadSprite ("icon_btn_today-2", 7f, 68f);
		btnIconSprite [2] = GUIResMgr.LoadSprite ("icon_btn_turn", 105f, 628f);
		iconBandSprite = GUIResMgr.LoadSprite ("icon_band", 287f, 630f);
		iconBandSprite.SetImgIndex (4);
		effectSprite = GUIResMgr.LoadSprite ("effect_up", 0f, 0f);

		//Style
		spinBtnStyle = new GUIStyle ();
		spinBtnStyle.normal.background = GUIResMgr.FindTexture2D ("btn_174-green");
		spinBtnStyle.active.background = GUIResMgr.FindTexture2D ("btn_174-green_pused");

		movieBtnStyle = new GUIStyle ();
		movieBtnStyle.normal.background = GUIResMgr.FindTexture2D ("btn_play");
		movieBtnStyle.active.background = GUIResMgr.FindTexture2D ("btn_play_pused");

		closeBtnStyle = new GUIStyle ();
		closeBtnStyle.normal.background = GUIResMgr.FindTexture2D ("btn_close");
		closeBtnStyle.active.background = GUIResMgr.FindTexture2D ("btn_close_pused");

		baseBtnStyle = new GUIStyle ();
		baseBtnStyle.normal.background = GUIResMgr.FindTexture2D ("btn_today-no1");
		baseBtnStyle.active.background = GUIResMgr.FindTexture2D ("btn_today-no1_pused");

		rouletteNumStyle = new GUIStyle ();
		rouletteNumStyle.alignment = TextAnchor.MiddleCenter;
		rouletteNumStyle.font = TextMgr.FindFont ("nanumfont-bold");
		rouletteNumStyle.fontSize = 20;
		rouletteNumStyle.normal.textColor = Color.white;

		spinTextStyle = new GUIStyle ();
		spinTextStyle.alignment = TextAnchor.MiddleCenter;
		spinTextStyle.font = TextMgr.FindFont ("nanumfont-bold");
		spinTextStyle.fontSize = 28;
		spinTextStyle.normal.textColor = Color.white;

		movieTextStyle = new GUIStyle ();
		movieTextStyle.alignment = TextAnchor.MiddleCenter;
		movieTextStyle.font = TextMgr.FindFont ("nanumfont-bold");
		movieTextStyle.fontSize = 15;
		movieTextStyle.normal.textColor = Color.white;

		timeTextStyle = new GUIStyle ();
		timeTextStyle.alignment = TextAnchor.MiddleLeft;
		timeTextStyle.font = TextMgr.FindFont ("nanumfont-bold");
		timeTextStyle.fontSize = 14;
		timeTextStyle.normal.textColor = Color.white;

		baseTextStyle = new GUIStyle ();
		baseTextStyle.alignment = TextAnchor.MiddleCenter;
		baseTextStyle.font = TextMgr.FindFont ("nanumfont-bold");
		baseTextStyle.fontSize = 12;
		baseTextStyle.normal.textColor = Color.white;

		SetInternational ();
	}
	
	public bool enable
	{
		get { return enable_; }
		set { enable_ = value; }
	}

	public bool enableGUI
	{
		get { return enableGUI_; }
		set { enableGUI_ = value; }
	}

	public void SetInternational()
	{
		// The title texture name embeds the language code, so this must run again whenever the
		// language changes.
		titleSprite = GUIResMgr.LoadSprite ("tittle_(" + Main.I.optionData.languageCode + ")lucky-spin", 196f, 65f);

		guiRouletteResultDlg.SetInternational ();
		guiRouletteWinnerDlg.SetInternational ();
	}

	public void Update()
	{
		if (!enable)
			return;

		// Spin runs before result handling, so the frame in which the wheel reaches its target
		// already starts counting the result delay.
		ProcessSpin ();
		ProcessResult ();
		ProcessTime ();

		characterSprite.Update ();
		effectSprite.Update ();
		needleSprite.Update ();

		guiRouletteResultDlg.Update ();

		guiRouletteWinnerDlg.Update ();
	}

	private void ProcessSpin()
	{
		if (state == State.SPIN)
		{
			// Full speed (1000 deg/s) for the first half of the target angle, then a linear
			// slowdown to 1% near the target. Example: target 3520, half 1760, angle 2640 gives
			// 0.01 + 0.99 × 880/1760 = 0.505, so 505 deg/s; the 10 deg/s floor lets the spin
			// always finish.
			float half = targetAngle * 0.5f;
			float maxSpeed = 1.0f;
			float minSpeed = 0.01f;
			float unitSpeed = 1000f;
			float speed = unitSpeed;

			if (angle < half)
			{
				speed *= maxSpeed;
			}
			else if (angle < targetAngle)
			{
				speed *= (minSpeed + (maxSpeed - minSpeed) * (((float)targetAngle - angle) / ((float)targetAngle - half)));
			}
			else
			{
				speed = 0;
			}

			// Counts sector boundaries crossed this frame, shifted by 2 degrees. Each crossing
			// plays a needle tick whose animation speed runs from 40 at full speed down to about
			// 10 near the stop.
			int beforeAngle = (int)((angle + 2) / angleUnit);
			angle += Time.deltaTime * speed;
			int afterAngle = (int)((angle + 2) / angleUnit);

			if (beforeAngle != afterAngle)
			{
				float speedScale = 10f + 30f * (speed / unitSpeed);
				needleSprite.PlayAnim("effect_roulette_needle-anim", speedScale);
				AudioMgr.PlaySound("arrow");
			}

			// Clamps any overshoot so the wheel rests exactly on the chosen angle before Result
			// switches to RESULT.
			if (angle >= targetAngle)
			{
				angle = targetAngle;
				Result();
			}
		}
		rouletteSprite.angle = angle;
	}

	private void ProcessResult()
	{
		// Delay before the popup opens: 2 s after a prize, 1 s after RETRY.
		float time = 2.0f;
		
		if (gift == Gift.RETRY)
		{
			time = 1.0f;
		}
		
		
		if (state == State.RESULT)
		{
			stepTime += Time.deltaTime;
			
			switch (step)
			{
			// Step 0 waits out the delay and then opens the popup; step 1 idles until
			// OnCloseResultDlg calls Wait.
			case 0:
				if (stepTime >= time)
				{
					guiRouletteResultDlg.enable = true;
					
					SetStep(1);
				}
				break;
			case 1:
				break;
			}
		}
	}

	private void ProcessTime()
	{
		if (leftEventTime == 0)
			return;
		float unitTime = 1.0f;
		
		passTime += Time.deltaTime;

		// At most one second is subtracted per frame, and the remainder stays in passTime. For
		// example, passTime 1.3 leaves 0.3 carried over, and the count stops at 0 instead of
		// wrapping the unsigned value.
		if (passTime >= unitTime)
		{
			if (leftEventTime > unitTime)
			{
				leftEventTime -= (uint)unitTime;
			}
			else
			{
				leftEventTime = 0;
			}
			
			passTime -= unitTime;
		}
	}

	public void OnGUI()
	{
		if (!enable)
			return;

		// Every button is drawn disabled while a spin or result is in progress.
		bool btnEnable = !IsPlayEvent ();

		GUI.enabled = enableGUI;

		if (state == State.RESULT)
		{
			if (gift != Gift.RETRY)
				effectSprite.OnGUI (true);
		}

		bgSprite.OnGUI (true);
		rouletteSprite.OnGUI (true);
		needleSprite.OnGUI (true);
		characterSprite.OnGUI (true);
		titleSprite.OnGUI (true);

		if (Util.Button (new Rect (7f, 68f, 140f, 53f), string.Empty, baseBtnStyle, btnEnable))
		{
			Main.I.SendCS_ROULETTE_GET_WINNER_LIST_REQ();
		}
		btnIconSprite[1].OnGUI (btnEnable);
		Util.BoldOutlineLabel (new Rect (30f, 68f, 123f, 53f), SystemTextInfo.FindSysTextSpec (107).description, new Color32 (95, 71, 1, 255), baseTextStyle, btnEnable);

		if (Util.Button (new Rect (7f, 125f, 140f, 53f), string.Empty, baseBtnStyle, btnEnable))
		{
			ShowTodayGift();
		}
		btnIconSprite[0].OnGUI (btnEnable);
		Util.BoldOutlineLabel (new Rect (30f, 125f, 123f, 53f), SystemTextInfo.FindSysTextSpec (119).description, new Color32 (95, 71, 1, 255), baseTextStyle, btnEnable);

		DrawTime ();

		gaugeBgSprite.OnGUI (true);

		// The bar is clipped to the fraction of sausages collected; for example, 40 of 100 draws
		// 40% of the texture width.
		float gaugeScale = (float)sausage / (float)targetSausage;
		gaugeSprite.width = gaugeSprite.texWidth * gaugeScale;
		gaugeSprite.clipRect = new Rect (0f, 0f, gaugeSprite.width, gaugeSprite.height);
		gaugeSprite.OnGUI (true);
		Util.BoldOutlineLabel (new Rect (gaugeSprite.pos.x, gaugeSprite.pos.y, gaugeSprite.texWidth, gaugeSprite.texHeight), sausage.ToString () + "/" + targetSausage.ToString (), new Color32 (30, 30, 30, 255), baseTextStyle, true);

		Util.BoldOutlineLabel (new Rect (gaugeBgSprite.pos.x + 150f, gaugeBgSprite.pos.y, 36f, 36f), roulette.ToString (), Color.black, rouletteNumStyle, true);

		if (Util.Button (new Rect (105f, 628f, 174f, 80f), string.Empty, spinBtnStyle, btnEnable))
		{
			// Free spins are requested at zero candy price; with none left, the player is asked to
			// confirm paying spinCandy, and OnStartRouletteByCandy handles the answer.
			if(Main.I.user.GetRoulette() > 0)
			{
				Main.I.SendCS_ROULETTE_START_REQ(0);
			}
			else
			{
				Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(109).description, spinCandy, OnStartRouletteByCandy, null, GUIMessageBoxDlg.PriceType.CANDY);
				
				AudioMgr.PlaySound("btn-click");
			}
		}
		btnIconSprite [2].OnGUI (btnEnable);
		Util.BoldOutlineLabel (new Rect (145f, 628f, 134f, 80f), SystemTextInfo.FindSysTextSpec(108).description, new Color32 (16, 120, 27, 255), spinTextStyle, btnEnable);

		if (Util.Button (new Rect (287f, 628f, 90f, 80f), string.Empty, movieBtnStyle, btnEnable))
		{
			// The "aa"/"bb" placeholders take the current free-roulette video-ad count and the daily
			// maximum.
			User.DailyCountData videoAdsCountData = (User.DailyCountData)Main.I.user.dailyCountDataArray[(int)User.DailyCountType.VIDEO_ADS_FREE_ROULETTE];
			
			if(videoAdsCountData.count < videoAdsCountData.maxCount)
			{
				Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(126).description.Replace("aa", (videoAdsCountData.count).ToString()).Replace("bb", (videoAdsCountData.maxCount).ToString()), OnShowMovieAd);
			}
			else
			{
				Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(128).description);
			}
			
			AudioMgr.PlaySound("btn-click");
		}
		iconBandSprite.OnGUI (btnEnable);
		Util.BoldOutlineLabel (new Rect (305f, 684f, 53f, 22f), SystemTextInfo.FindSysTextSpec(157).description, new Color32 (0, 49, 121, 255), movieTextStyle, btnEnable);

		// The non-short-circuit & calls CheckEscKeyUp every frame even while the buttons are
		// disabled.
		if (Util.Button (new Rect (421f, 72f, 54f, 53f), string.Empty, closeBtnStyle, btnEnable) || (Main.I.CheckEscKeyUp() & btnEnable))
		{
			Main.I.SetMainState (Main.MainState.MAIN_MENU);
			
			AudioMgr.PlaySound("btn-click");
		}

		guiRouletteResultDlg.OnGUI ();

		guiRouletteWinnerDlg.OnGUI ();
	}

	private void OnShowMovieAd()
	{
		VideoAdsManager.I.ShowAd (VideoAdsManager.RewardType.ROULETTE);
	}

	private void DrawTime()
	{
		if (eventFlag == 0)
			return;

		string time = string.Empty;

		// Chooses the coarsest unit and writes it into the "00" placeholder. Over 86400 s shows
		// whole days; over 3600 s shows whole hours, so exactly 86400 shows 24; otherwise minutes
		// plus one, so 90 s shows 2 and 0 s shows 1.
		if (leftEventTime > 86400)
		{
			int day = (int)(leftEventTime / 86400);
			
			time = SystemTextInfo.FindSysTextSpec(104).description.Replace("00", day.ToString ());
		}
		else if (leftEventTime > 3600)
		{
			int hour = (int)(leftEventTime / 3600);
			
			time = SystemTextInfo.FindSysTextSpec(105).description.Replace("00", hour.ToString ());
		}
		else
		{
			int min = (int)(leftEventTime / 60) + 1;
			
			time = SystemTextInfo.FindSysTextSpec(106).description.Replace("00", min.ToString ());
		}
		
		Util.BoldOutlineLabel (new Rect (15f, 190f, 150f, 15f), SystemTextInfo.FindSysTextSpec(16).description + " " + time, new Color32(30, 30, 30, 255), timeTextStyle, true);
	}

	/// <summary>
	/// Runs when the result popup finishes closing. It replaces the user's candy, coin, spin count,
	/// avatars and items with the server's totals from the last spin, instead of adding to them,
	/// then returns to WAIT.
	/// </summary>
	public void OnCloseResultDlg()
	{
		Main.I.user.SetCash (resultData.candy);
		Main.I.user.SetCoin (resultData.coin);
		Main.I.user.SetRoulette (resultData.roulette);
		Main.I.user.avatar_list_ = resultData.avatar_list;
		Main.I.user.itemData_.SetItemData(resultData.itemData);
		
		UpdateValue ();

		Wait ();

		// A RETRY result at once requests another spin, free if spins remain, otherwise at
		// spinCandy.
		if (resultData.type == 0)	// 꽝
		{
			if (Main.I.user.GetRoulette () > 0)
			{
				Main.I.SendCS_ROULETTE_START_REQ (0);
			}
			else
			{
				Main.I.SendCS_ROULETTE_START_REQ ((uint)spinCandy);
			}
		}
		else if (resultData.type == 3 || resultData.type == 4 || resultData.type == 8)
		{
			// Avatar rewards carry a value that is offset by 97 to get the avatar feature index,
			// the same offset the result popup uses for its icon.
			int index = resultData.value - 97;
			string name = AvatarFeature.FindFeature (index).name_;

			Main.I.guiMessageBoxDlg.Enable (true, SystemTextInfo.FindSysTextSpec (120).description.Replace ("00", name), OnViewAvatar);
		}
		else if (resultData.type == 5)
		{
			ShowTodayGift ();
		}
	}

	private void OnStartRouletteByCandy()
	{
		// Checks the local candy balance before sending the request; if it is too low, the player
		// is offered the candy shop instead.
		if (Main.I.user.GetCash() >= spinCandy)
		{
			Main.I.SendCS_ROULETTE_START_REQ((uint)spinCandy);
		}
		else
		{
			Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(9).description, OnGoCandyShop);
		}
	}

	private void OnGoCandyShop()
	{
		Main.I.SendCS_PURCHASE_CASH_OPEN_REQ();
	}

	private void OnViewAvatar()
	{
		Main.I.SendCS_SALE_EVENT_INFO_REQ ();

		Main.I.store.SetBaseTap (Store.Tap.AVATAR);
	}

	/// <summary>
	/// Resets to idle and stops the prize animations; Init and OnCloseResultDlg both rely on this.
	/// </summary>
	private void Wait()
	{
		state = State.WAIT;
		SetStep (0);

		effectSprite.StopAnim ();
		characterSprite.StopAnim ();
	}
	
	private void Spin(int rouletteIndex)
	{
		state = State.SPIN;
		
		SetStep (0);
		
		// Ten full turns minus the sector start minus a random 3–27 degrees, so the stop falls
		// inside the sector with a small margin from its edges. Example: index 2 gives 3600 − (60
		// + 3..27), which is 3513–3537. Cutting angle back to below 360 keeps every spin about ten
		// turns long.
		targetAngle = 3600 - ((rouletteIndex * angleUnit) + Random.Range (3, angleUnit - 2));
		
		angle = ((int)angle % 360);


		AudioMgr.PlaySound ("spin");
	}

	/// <summary>
	/// Maps the server's reward type and value to a wheel sector. Any pair not matched here falls
	/// back to COIN_50. Types 5 and 8 and 300 candy all land on FIRST; for example, type 2 with
	/// value 100 gives COIN_100, which is sector 10.
	/// </summary>
	private void Spin(int type, int val)
	{
		gift = Gift.COIN_50;
		
		if (type == 0)
		{
			gift = Gift.RETRY;
		}
		else if (type == 1 && val == 1)
		{
			gift = Gift.CANDY_1;
		}
		else if (type == 1 && val == 5)
		{
			gift = Gift.CANDY_5;
		}
		else if (type == 1 && val == 30)
		{
			gift = Gift.CANDY_30;
		}
		else if (type == 1 && val == 300)
		{
			gift = Gift.FIRST;
		}
		else if (type == 2 && val == 50)
		{
			gift = Gift.COIN_50;
		}
		else if (type == 2 && val == 100)
		{
			gift = Gift.COIN_100;
		}
		else if (type == 2 && val == 500)
		{
			gift = Gift.COIN_500;
		}
		else if (type == 6)
		{
			gift = Gift.ITEM_NORMAL;
		}
		else if (type == 7)
		{
			gift = Gift.ITEM_PREMIUM;
		}
		else if (type == 3)
		{
			gift = Gift.THIRD;
		}
		else if (type == 4)
		{
			gift = Gift.SECOND;
		}
		else if (type == 8)
		{
			gift = Gift.FIRST;
		}
		else if (type == 5)
		{
			gift = Gift.FIRST;
		}

		Spin ((int)gift);
	}
	
	public void Spin(Msg msg)
	{
		// resultData must be filled first, because both the sector choice here and the later popup
		// read it.
		resultData.SetResultData (msg);

		// Mirrors the server's charge locally, using a free spin first and then candy. If neither
		// is available, only a notice is shown and the state stays WAIT, so no spin animation
		// starts.
		if (Main.I.user.GetRoulette () > 0)
		{
			Main.I.user.SubRoulette (1);

			Spin (resultData.type, resultData.value);
		}
		else if (Main.I.user.GetCash() >= spinCandy)
		{
			Main.I.user.SubCash (spinCandy);

			Spin (resultData.type, resultData.value);
		}
		else
		{
			Main.I.SetNotify (SystemTextInfo.FindSysTextSpec (46).description, 4.0f);
		}
		
		UpdateValue ();
	}

	private void Result()
	{
		// SetStep zeroes stepTime so that the popup delay in ProcessResult counts from this
		// moment.
		state = State.RESULT;
		SetStep (0);

		if (gift != Gift.RETRY)
		{
			characterSprite.PlayAnim ("effect_roulette_character-anim");
			effectSprite.PlayAnim ("effect_up-anim");

			AudioMgr.PlaySound("level-up");
		}
		else
		{
			AudioMgr.PlaySound("retry");
		}
	}

	public void ShowWinner(Msg msg)
	{
		guiRouletteWinnerDlg.Enable (true, msg);
	}

	/// <summary>
	/// Besides storing the flags and remaining time, this swaps the wheel texture between the event
	/// and normal versions and restarts the sub-second countdown.
	/// </summary>
	public void SetEvent(byte eventFlag_, byte giftFlag_, uint leftTime)
	{
		eventFlag = eventFlag_;
		giftFlag = giftFlag_;
		leftEventTime = leftTime;
		passTime = 0.0f;
		
		if (eventFlag == 1)
		{
			rouletteSprite = GUIResMgr.LoadSprite ("bg_roulette-event", 239f, 388f);
		}
		else
		{
			rouletteSprite = GUIResMgr.LoadSprite ("bg_roulette-normal", 239f, 388f);
		}
		rouletteSprite.alignment = GUISprite.Alignment.MiddleCenter;
	}

	public void UpdateValue()
	{
		sausage = (int)Main.I.user.GetSausage ();
		roulette = (int)Main.I.user.GetRoulette ();
	}

	private void ShowTodayGift()
	{
		if (Main.I.optionData.languageCode.Equals ("kr"))
		{
			Main.I.guiWebViewDlg.Enable (true, "http://blog.example/today-gift/50185315599");
		}
		else
		{
			Main.I.guiWebViewDlg.Enable (true, "http://blog.example/today-gift/50187094687");
		}
	}

	private void SetStep(int _step)
	{
		step = _step;
		stepTime = 0;
	}
	
	public void Init()
	{
		Wait ();

		passTime = 0.0f;
		targetAngle = 0;
		angle = 0;

		UpdateValue ();
	}
	
	/// <summary>
	/// True whenever the dialog is spinning or showing a result; OnGUI uses this to disable its
	/// buttons.
	/// </summary>
	public bool IsPlayEvent()
	{
		if (state != State.WAIT)
			return true;
		
		return false;
	}
}
