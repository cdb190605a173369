/*
 * Draws and runs a three-tab ranking screen (world, league, friends) with Unity's immediate-mode
 * GUI. The constructor loads every sprite and style once. Update advances the rank-up animation,
 * and OnGUI redraws the screen each GUI event inside a group offset by region. Each tab has its
 * own ListData entry holding its scroll position, a pending scroll-to-me flag and a flag for the
 * more-ranks row; outside callers set these through the Reset* and EnableMore* methods. Ranker
 * lists, the user's ranks and the reset timer are read from Main.I on every draw.
 */
using UnityEngine;
using System.Collections;
using NetworkCommon;

public class GUIRankTabDlg
{
	public GUIUserInfoDlg guiUserInfoDlg;

	private GUISprite bgSprite;
	private GUISprite leagueTitleBGSprite;
	private GUISprite textBGSprite;
	private GUISprite titleSprite;
	private GUISprite rankIconSprite;
	private GUISprite avatarSprite;
	private GUISprite flagSprite;
	private GUISprite rankupSprite;

	/// <summary>
	/// Row backgrounds; DrawRank uses index 3 for the local user's row and index 0 for every other
	/// row.
	/// </summary>
	GUISprite[]		listBGSprite = new GUISprite[4];
	
	GUIStyle		infoBtnStyle;
	GUIStyle		top100BtnStyle;
	GUIStyle[]		worldTapBtnStyle = new GUIStyle[2];
	GUIStyle[]		leagueTapBtnStyle = new GUIStyle[2];
	GUIStyle[]		friendsTapBtnStyle = new GUIStyle[2];

	GUIStyle		tapTextStyle;
	GUIStyle		rankTextStyle;
	GUIStyle		levelTextStyle;
	GUIStyle		nameTextStyle;
	GUIStyle		scoreTextStyle;
	GUIStyle		moreRankTextStyle;
	GUIStyle		baseTextStyle;

	Tap				currentTap = Tap.LEAGUE;

	class ListData
	{
		public bool			enableMoreRankBtn = false;
		public bool			resetRankScrollPos = false;
		public ScrollData	scrollData = new ScrollData();
	};

	/// <summary>
	/// Indexed by (int)Tap, so the slot order WORLD=0, LEAGUE=1, FRIENDS=2 must match the enum, and
	/// the size must equal its member count.
	/// </summary>
	ListData[]			rankListData = new ListData[3];

	Rect region;

	private bool enable_ = true;
	/// <summary>
	/// When false, Update and OnGUI return at once and nothing is drawn or animated.
	/// </summary>
	public bool enable 		{ get { return enable_; } set { enable_ = value; } }

	private bool enableGUI_ = true;
	/// <summary>
	/// When false, the screen is still drawn but its controls ignore input.
	/// </summary>
	public bool enableGUI 	{ get { return enableGUI_; } set { enableGUI_ = value; } }
	
	public GUIRankTabDlg()
	{
		guiUserInfoDlg = new GUIUserInfoDlg();
		
		bgSprite = GUIResMgr.LoadSprite("bg_main");
		leagueTitleBGSprite = GUIResMgr.LoadSprite("bg_ranking_league", 67, 62);
		textBGSprite = GUIResMgr.LoadSprite("bg_main_text", 88.0f, 404.0f);
		
		listBGSprite[0]		= GUIResMgr.LoadSprite("bg_info1");
		listBGSprite[1]		= GUIResMgr.LoadSprite("bg_info2");
		listBGSprite[2]		= GUIResMgr.LoadSprite("bg_info3");
		listBGSprite[3]		= GUIResMgr.LoadSprite("bg_info4");

		rankIconSprite = GUIResMgr.LoadSprite("icon_rank");
		avatarSprite = GUIResMgr.LoadSprite("icon_avatar");
		flagSprite = GUIResMgr.LoadSprite("icon_flag");
		flagSprite.scale = new Vector2(0.7f, 0.7f);
		rankupSprite = GUIResMgr.LoadSprite("fx_rank-up");
		rankupSprite.PlayAnim("fx_rank-up-anim");

		worldTapBtnStyle[0] = new GUIStyle();
		worldTapBtnStyle[0].normal.background = GUIResMgr.FindTexture2D("tap_world_off");
		worldTapBtnStyle[1] = new GUIStyle();
		worldTapBtnStyle[1].normal.background = GUIResMgr.FindTexture2D("tap_world_on");

		leagueTapBtnStyle[0] = new GUIStyle();
		leagueTapBtnStyle[0].normal.background = GUIResMgr.FindTexture2D("tap_league_off");
		leagueTapBtnStyle[1] = new GUIStyle();
		leagueTapBtnStyle[1].normal.background = GUIResMgr.FindTexture2D("tap_league_on");
		
		friendsTapBtnStyle[0] = new GUIStyle();
		friendsTapBtnStyle[0].normal.background = GUIResMgr.FindTexture2D("tap_friend_off");
		friendsTapBtnStyle[1] = new GUIStyle();
		friendsTapBtnStyle[1].normal.background = GUIResMgr.FindTexture2D("tap_friend_on");

		infoBtnStyle = new GUIStyle();
		infoBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_view");
		infoBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_view_pused");

		top100BtnStyle = new GUIStyle();
		top100BtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_top100");
		top100BtnStyle.active.background = GUIResMgr.FindTexture2D("btn_top100_pused");

		tapTextStyle = new GUIStyle();
		tapTextStyle.alignment = TextAnchor.MiddleCenter;
		tapTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		tapTextStyle.fontSize = 16;
		tapTextStyle.normal.textColor = new Color32(84, 194, 209, 255);

		rankTextStyle = new GUIStyle();
		rankTextStyle.alignment = TextAnchor.MiddleCenter;
		rankTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		rankTextStyle.fontSize = 12;
		rankTextStyle.normal.textColor = Color.white;

		levelTextStyle = new GUIStyle();
		levelTextStyle.alignment = TextAnchor.LowerCenter;
		levelTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		levelTextStyle.fontSize = 13;
		levelTextStyle.normal.textColor = new Color32(255, 234, 0, 255);
		
		nameTextStyle = new GUIStyle();
		nameTextStyle.alignment = TextAnchor.MiddleLeft;
		nameTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		nameTextStyle.fontSize = 14;
		nameTextStyle.normal.textColor = Color.black;
		
		scoreTextStyle = new GUIStyle();
		scoreTextStyle.alignment = TextAnchor.MiddleLeft;
		scoreTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		scoreTextStyle.fontSize = 20;
		scoreTextStyle.normal.textColor = Color.white;
		
		moreRankTextStyle = new GUIStyle();
		moreRankTextStyle.alignment = TextAnchor.MiddleCenter;
		moreRankTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		moreRankTextStyle.fontSize = 20;
		moreRankTextStyle.normal.textColor = Color.white;
		
		baseTextStyle = new GUIStyle();
		baseTextStyle.alignment = TextAnchor.MiddleCenter;
		baseTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		baseTextStyle.fontSize = 14;
		baseTextStyle.normal.textColor = Color.white;

		rankListData[0] = new ListData();
		rankListData[1] = new ListData();
		rankListData[2] = new ListData();

		// Group origin in screen space; every sprite and rect below is relative to (12, 74).
		// DrawRankList adds this offset back when it reports its viewport to ScrollData.
		region = new Rect(12f, 74f, bgSprite.width, bgSprite.height);

		SetInternational();
	}

	public void SetInternational()
	{
		// The title asset name includes the language code, so this must run again after a language
		// change for the title to follow it.
		titleSprite = GUIResMgr.LoadSprite("tittle_main(" + Main.I.optionData.languageCode + ")", 12f, 12f);
		titleSprite.SetImgIndex(5);

		guiUserInfoDlg.SetInternational();
	}
	
	public void Update()
	{
		if (!enable)
			return;

		rankupSprite.Update();

		guiUserInfoDlg.Update();
	}
	
	public void OnGUI()
	{
		if (!enable)
			return;
		
		// GUI.enabled stays at this value for every control drawn after it in this call, including
		// guiUserInfoDlg.
		GUI.enabled = enableGUI;
		
		GUI.BeginGroup(region);
		
		//bg
		bgSprite.OnGUI();

		//타이틀
		titleSprite.OnGUI();

		DrawLeagueTitle();

		DrawTap();

		switch (currentTap)
		{
		case Tap.WORLD:
			// Each case passes the ranker list, the user's rank and the ListData for the same tab,
			// so tap always equals currentTap inside DrawRankList.
			DrawRankList(Main.I.worldRankerList, Main.I.user.total_rank_, rankListData[(int)Tap.WORLD], Tap.WORLD);
			break;
		case Tap.LEAGUE:
			DrawRankList(Main.I.leagueRankerList, Main.I.user.week_rank_, rankListData[(int)Tap.LEAGUE], Tap.LEAGUE);
			break;
		case Tap.FRIENDS:
			DrawRankList(Main.I.friendsRankerList, Main.I.user.friend_rank_, rankListData[(int)Tap.FRIENDS], Tap.FRIENDS);
			break;
		}

		DrawLeftTime();
		
		GUI.EndGroup();
		
		// Drawn after EndGroup, so the info dialog uses screen coordinates and lies on top of the
		// ranking screen.
		guiUserInfoDlg.OnGUI();
	}

	private void DrawTap()
	{
		// The tabs are 94 wide at x = 151, 247 and 343, with 2 px gaps; style index 1 is the
		// highlighted image for the selected tab.
		if (GUI.Button(new Rect(151, 12, 94, 47), string.Empty, worldTapBtnStyle[currentTap == Tap.WORLD ? 1 : 0]))
		{
			currentTap = Tap.WORLD;
			AudioMgr.PlaySound("btn-click");
		}
		
		if (GUI.Button(new Rect(247, 12, 94, 47), string.Empty, leagueTapBtnStyle[currentTap == Tap.LEAGUE ? 1 : 0]))
		{
			currentTap = Tap.LEAGUE;
			AudioMgr.PlaySound("btn-click");
		}
		
		if (GUI.Button(new Rect(343, 12, 94, 47), string.Empty, friendsTapBtnStyle[currentTap == Tap.FRIENDS ? 1 : 0]))
		{
			currentTap = Tap.FRIENDS;
			AudioMgr.PlaySound("btn-click");
		}

		// tapTextStyle is shared by all three labels, so every branch sets both size and colour
		// before drawing; otherwise one label's settings would carry over to the next. The
		// selected tab gets 18 pt white text with a coloured outline, and the others get plain 16
		// pt text.
		if (currentTap == Tap.WORLD)
		{
			tapTextStyle.fontSize = 18;
			tapTextStyle.normal.textColor = Color.white;
			Util.BoldOutlineLabel(new Rect(151, 12, 94, 37f), SystemTextInfo.FindSysTextSpec(136).description, new Color32(189, 0, 66, 255), tapTextStyle, true);
		}
		else
		{
			tapTextStyle.fontSize = 16;
			tapTextStyle.normal.textColor = new Color32(84, 194, 209, 255);
			GUI.Label(new Rect(151, 12, 94, 37f), SystemTextInfo.FindSysTextSpec(136).description, tapTextStyle);
		}

		if (currentTap == Tap.LEAGUE)
		{
			tapTextStyle.fontSize = 18;
			tapTextStyle.normal.textColor = Color.white;
			Util.BoldOutlineLabel(new Rect(247, 12, 94, 37f), SystemTextInfo.FindSysTextSpec(137).description, new Color32(202, 96, 0, 255), tapTextStyle, true);
		}
		else
		{
			tapTextStyle.fontSize = 16;
			tapTextStyle.normal.textColor = new Color32(84, 194, 209, 255);
			GUI.Label(new Rect(247, 12, 94, 37f), SystemTextInfo.FindSysTextSpec(137).description, tapTextStyle);
		}

		if (currentTap == Tap.FRIENDS)
		{
			tapTextStyle.fontSize = 18;
			tapTextStyle.normal.textColor = Color.white;
			Util.BoldOutlineLabel(new Rect(343, 12, 94, 37f), SystemTextInfo.FindSysTextSpec(138).description, new Color32(67, 2, 187, 255), tapTextStyle, true);
		}
		else
		{
			tapTextStyle.fontSize = 16;
			tapTextStyle.normal.textColor = new Color32(84, 194, 209, 255);
			GUI.Label(new Rect(343, 12, 94, 37f), SystemTextInfo.FindSysTextSpec(138).description, tapTextStyle);
		}
	}

	private void DrawRankList(ArrayList rankerList, uint userRank, ListData listData, Tap tap)
	{
		float			x = 25.0f;
		float			y = 0;
		float			height = 64.0f;

		// The user is "in the list" when their rank does not exceed the number of loaded rankers;
		// otherwise a pinned row for the user goes on top.
		bool			isMyRankInList = (userRank <= rankerList.Count) ? true : false;
		// n counts content rows of 64 px. For example, with 50 rankers, a user ranked 120 and the
		// more button on, n = 52 and the scroll content is 3328 px high.
		int				n = rankerList.Count;
		Ranker			ranker = null;
		switch (currentTap)
		{
		case Tap.WORLD:
			ranker = Main.I.user.GetTotalRanker();
			break;
		case Tap.LEAGUE:
			ranker = Main.I.user.GetWeekRanker();
			break;
		case Tap.FRIENDS:
			ranker = Main.I.user.GetFriendRanker();
			break;
		}
		if (!isMyRankInList)
			n += 1;

		if (listData.enableMoreRankBtn)
		{
			n += 1;
		}

		// A pending reset scrolls so the user's row sits two rows below the top: rank 10 gives
		// 9*64 - 128 = 448, and rank 2 gives -64, which is clamped to 0. While the user is outside
		// the list, the flag stays set until a later draw.
		if (true == listData.resetRankScrollPos && isMyRankInList)
		{
			listData.scrollData.scrollPosition.y = (userRank - 1) * height - (height * 2);
			if (listData.scrollData.scrollPosition.y < 0)
				listData.scrollData.scrollPosition.y = 0;
			listData.resetRankScrollPos = false;
		}

		Rect scrollRegion = new Rect(11f, 72f, 433f, 316f);
		Rect scrollArea = new Rect(0f, 0f, scrollRegion.width, height * n);

		// The league tab gives up its top 26 px to the league title drawn by DrawLeagueTitle.
		if (tap == Tap.LEAGUE)
		{
			scrollRegion.y += 26;
			scrollRegion.height -= 26;
		}

		listData.scrollData.scrollPosition = GUI.BeginScrollView(scrollRegion, listData.scrollData.scrollPosition, scrollArea, GUIStyle.none, GUIStyle.none);

		if (!isMyRankInList)
		{
			DrawRank(x, y, ranker);
			y += height;
		}

		// Only rows that overlap the viewport are drawn, but y advances for every row so row
		// positions stay fixed.
		for (int i = 0; i < rankerList.Count; ++i)
		{
			float		rootY = y - listData.scrollData.scrollPosition.y;
			if (rootY > -height && rootY < scrollRegion.height)
			{
				Ranker listRanker = (Ranker)rankerList[i];
				// The list entry holding the user's own rank is replaced by the user's Ranker from
				// the tab-specific getter above.
				if (listRanker.rank_ == userRank)
					DrawRank(x, y, ranker);
				else
					DrawRank(x, y, listRanker);
			}
			y += height;
		}

		if (listData.enableMoreRankBtn)
		{
			// The more button fills the row after the last ranker and requests further ranks for
			// the current tab; its label is drawn on top of it afterwards.
			if (GUI.Button(new Rect(x, y, 380, 60f), string.Empty, top100BtnStyle))
			{
				switch (currentTap)
				{
				case Tap.WORLD:
					Main.I.SendCS_GET_MORE_TOTAL_RANK_REQ();
					break;
				case Tap.LEAGUE:
					Main.I.SendCS_GET_MORE_WEEK_RANK_REQ();
					break;
				case Tap.FRIENDS:
					Main.I.SendCS_GET_MORE_FRIEND_RANK_REQ();
					break;
				}
				AudioMgr.PlaySound("btn-click");
			}

			Util.BoldOutlineLabel(new Rect(x, y, 380, 60), "100등까지 보기", new Color32(0, 109, 174, 255), moreRankTextStyle, true);
		}
		
		GUI.EndScrollView();

		// ScrollData receives the viewport in screen coordinates, which is the group offset plus
		// the scroll region.
		listData.scrollData.OnScroll(new Rect(region.x + scrollRegion.x, region.y + scrollRegion.y, scrollRegion.width, scrollRegion.height));
	}

	private void DrawRank(float x, float y, Ranker ranker)
	{
		// The row is the user's own when the ranker id matches the local user's id; that row gets
		// a different background, no info button and the rank-up effect.
		bool		isMyRow = (ranker.id_ == Main.I.user.GetId()) ? true : false;
		int			bgImgIndex = 0;
		if (isMyRow)
			bgImgIndex = 3;

		// Sprites are shared by all rows, so each is moved and then drawn at once; drawing before
		// Move would place it at the previous row.
		listBGSprite[bgImgIndex].Move(x, y);
		listBGSprite[bgImgIndex].OnGUI();

		//랭킹 아이콘.
		DrawRankIcon(x + 10, y, ranker.rank_);
		
		//랭킹 숫자
		DrawRankNumber(x + 10, y, ranker.rank_);
		
		//아바타 이미지.
		avatarSprite.SetImgIndex(ranker.avatar_);
		avatarSprite.Move(x + 68, y);
		avatarSprite.OnGUI();
		// An invisible button over the avatar requests that ranker's info, the same action as the
		// info button.
		if (GUI.Button(avatarSprite.drawRect, string.Empty, GUIStyle.none))
		{
			Main.I.SendCS_GET_USER_INFO_REQ(ranker.id_);
			AudioMgr.PlaySound("btn-click");
		}

		//플래그 아이콘.
		flagSprite.SetImgIndex(ranker.national_flag_);
		flagSprite.Move(x + 133, y + 16);
		flagSprite.OnGUI();

		// The level is positioned from avatarSprite.drawRect, which reflects the Move just done
		// for this row.
		Util.BoldOutlineLabel(new Rect(avatarSprite.drawRect.x + 5.0f, avatarSprite.drawRect.y + 34, 50.0f, 20.0f), ranker.lvl_.ToString(), new Color32(100, 72, 3, 255), levelTextStyle, true);
		GUI.Label(new Rect(x + 170, y + 7, 150, 20), ranker.name_, nameTextStyle);
		Util.BoldOutlineLabel(new Rect(x + 170, y + 30, 150, 20), ranker.score_.ToString("#,##0"), new Color32(17, 54, 62, 255), scoreTextStyle, true);

		if (!isMyRow)
		{
			if (GUI.Button(new Rect(x + 325, y + 5, 50, 50), string.Empty, infoBtnStyle))
			{
				Main.I.SendCS_GET_USER_INFO_REQ(ranker.id_);
				AudioMgr.PlaySound("btn-click");
			}
		}
		else
		{
			// The rank-up effect is shown only while the "rank-up" sound is playing, offset 10 px
			// up and left of the row.
			if (AudioMgr.IsPlaying("rank-up"))
			{
				rankupSprite.Move(x - 10, y - 10);
				rankupSprite.OnGUI();
			}
		}
	}

	/// <summary>
	/// Ranks 1 to 3 select their own icon image, and every other rank, including 0, selects image
	/// 0.
	/// </summary>
	void DrawRankIcon(float x, float y, uint rankNumber)
	{
		if (rankNumber > 3)
		{
			rankIconSprite.SetImgIndex(0);
			rankIconSprite.Move(x, y);
			rankIconSprite.OnGUI();
		}
		else
		{
			rankIconSprite.SetImgIndex(rankNumber);
			rankIconSprite.Move(x, y);
			rankIconSprite.OnGUI();
		}
	}

	void DrawRankNumber(float x, float y, uint rankNumber)
	{
		// Only ranks above 3 get a number, because the top three are shown by their icon. The font
		// shrinks as digits grow: 4 to 1000 uses 22, up to 10000 uses 16, and larger ranks use 12,
		// so 12,345 draws at 12.
		if (rankNumber > 3)
		{
			if (rankNumber <= 1000)
			{
				rankTextStyle.fontSize = 22;
			}
			else if (rankNumber <= 10000)
			{
				rankTextStyle.fontSize = 16;
			}
			else
			{
				rankTextStyle.fontSize = 12;
			}

			Util.BoldOutlineLabel(new Rect(x + 3.0f, y + 6.0f, 48.0f, 48.0f), rankNumber.ToString("#,##0"), new Color32(31, 52, 57, 255), rankTextStyle, true);
		}
	}

	private void DrawLeagueTitle()
	{
		if (currentTap != Tap.LEAGUE)
			return;

		byte		level = Main.I.user.GetLevel();
		// The league name text id is 54 plus the player's level in tens, capped at 9: level 37
		// gives 57, and level 90 or above gives 63.
		int			rankNameId = 54;
		if (level < 10)
			rankNameId += 0;
		else if (level < 20)
			rankNameId += 1;
		else if (level < 30)
			rankNameId += 2;
		else if (level < 40)
			rankNameId += 3;
		else if (level < 50)
			rankNameId += 4;
		else if (level < 60)
			rankNameId += 5;
		else if (level < 70)
			rankNameId += 6;
		else if (level < 80)
			rankNameId += 7;
		else if (level < 90)
			rankNameId += 8;
		else
			rankNameId += 9;
		
		leagueTitleBGSprite.OnGUI();

		Util.BoldOutlineLabel(leagueTitleBGSprite.drawRect, SystemTextInfo.FindSysTextSpec(rankNameId).description, new Color32(15, 56, 62, 255), baseTextStyle, true);
	}

	private void DrawLeftTime()
	{
		string		leftTime = string.Empty;

		// Only the largest whole unit is shown, rounded down. For example, 90000 s gives 1500 min,
		// 25 h and 1 day, so the label shows "1" with text 18; 3000 s gives 50 min with text 20;
		// anything under 60 s shows text 21 alone.
		int			min = (int)Main.I.settingData.rank_reset_left_sec / 60;
		int			hour = min / 60;
		int			day = hour / 24;
		if (day > 0)
		{
			leftTime = day + " " + SystemTextInfo.FindSysTextSpec(18).description;
		}
		else if (hour > 0)
		{
			leftTime = hour + " " + SystemTextInfo.FindSysTextSpec(19).description;
		}
		else if (min > 0)
		{
			leftTime = min + " " + SystemTextInfo.FindSysTextSpec(20).description;
		}
		else
		{
			leftTime = SystemTextInfo.FindSysTextSpec(21).description;
		}
		
		textBGSprite.OnGUI();

		Util.BoldOutlineLabel(textBGSprite.drawRect, leftTime, new Color32(15, 56, 62, 255), baseTextStyle, true);
	}

	/// <summary>
	/// Scrolls the world tab to the top now and asks its next DrawRankList to jump to the user's
	/// row; the other Reset methods do the same for their tabs.
	/// </summary>
	public void ResetWorldRankScrollPos()
	{
		rankListData[(int)Tap.WORLD].scrollData.scrollPosition = Vector2.zero;
		rankListData[(int)Tap.WORLD].resetRankScrollPos = true;
	}

	public void ResetLeagueRankScrollPos()
	{
		rankListData[(int)Tap.LEAGUE].scrollData.scrollPosition = Vector2.zero;
		rankListData[(int)Tap.LEAGUE].resetRankScrollPos = true;
	}

	public void ResetFriendsRankScrollPos()
	{
		rankListData[(int)Tap.FRIENDS].scrollData.scrollPosition = Vector2.zero;
		rankListData[(int)Tap.FRIENDS].resetRankScrollPos = true;
	}

	/// <summary>
	/// Adds or removes the extra more-ranks row at the end of the world list; the league and
	/// friends methods below do the same for their tabs.
	/// </summary>
	public void EnableMoreWorldRankBtn(bool enable)
	{
		rankListData[(int)Tap.WORLD].enableMoreRankBtn = enable;
	}

	public void EnableMoreLeagueRankBtn(bool enable)
	{
		rankListData[(int)Tap.LEAGUE].enableMoreRankBtn = enable;
	}

	public void EnableMoreFriendsRankBtn(bool enable)
	{
		rankListData[(int)Tap.FRIENDS].enableMoreRankBtn = enable;
	}

	/// <summary>
	/// Values double as indices into rankListData.
	/// </summary>
	enum Tap
	{
		WORLD, 		//세계랭킹
		LEAGUE,		//리그
		FRIENDS,	//친구들
	};
}
