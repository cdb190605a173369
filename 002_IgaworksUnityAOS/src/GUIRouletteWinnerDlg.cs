/*
 * Shows a modal list of roulette winners for one day, decoded from a server message. Enable(true,
 * msg) reads a date header and a record count, builds Winner entries numbered from 1, registers
 * the dialog with Main.I and starts the open slide. Update drives the slide through ProcessMove
 * and turns the dialog off once the close slide ends. OnGUI draws a dimmed full-screen backdrop,
 * then inside region either a scrolled column of 64-pixel rows (via DrawWinner and DrawNumber) or
 * a system text when the list is empty, followed by the date label and an OK button. The OK button
 * or the escape key starts the close slide.
 */
using UnityEngine;
using System.Collections;

public class GUIRouletteWinnerDlg : GUIMoveBaseDlg
{
	private	GUISprite bgSprite;
	private	GUISprite todayBgSprite;
	private	GUISprite listBgSprite1;
	private	GUISprite listBgSprite2;
	private	GUISprite numberBgsprite;
	private	GUISprite timeBgSprite;
	private	GUISprite titleSprite;
	private	GUISprite avatarSprite;
	private	GUISprite flagSprite;
	private	GUISprite okTextSprite;
	private	GUISprite backSprite; 

	private GUIStyle okBtnStyle;

	private	GUIStyle numberTextStyle;
	private	GUIStyle levelTextStyle;
	private	GUIStyle nameTextStyle;
	private	GUIStyle timeTitleTextStyle;
	private	GUIStyle timeTextStyle;
	private	GUIStyle baseTextStyle;

	private	bool enable_;
	private	string today = string.Empty;
	/// <summary>
	/// One decoded winner row. The constructor consumes fields from msg in a fixed order: name,
	/// event flag, hour, minute, level, flag and avatar. That reading order must match the message
	/// layout exactly, or every later field and record is misread.
	/// </summary>
	public	class	Winner
	{
		public	int number;

		public	string name;
		public	string time;

		public	int	avatar;
		public	int	flag;
		public	int level;

		public	byte eventFlag;

		public	Winner(int number_, Msg msg)
		{
			number 	= number_;
			name 	= msg.GetString();
			eventFlag = msg.GetUInt8();
			var h 	= msg.GetUInt8();
			var m 	= msg.GetUInt8();
			// Each part is padded to two digits, so hour 9 and minute 5 format as "09:05".
			time 	= string.Format("{0:00}:{1:00}", h, m);

			level 	= msg.GetUInt8();
			flag 	= msg.GetUInt8();
			avatar	= msg.GetUInt8();
		}
	}
	/// <summary>
	/// Holds Winner objects in display order; every Enable call clears it, and it is refilled only
	/// when enabling.
	/// </summary>
	private	ArrayList winnerList = new ArrayList();
	private	ScrollData scrollData = new ScrollData();
	private bool enableGUI_ = true;

    public GUIRouletteWinnerDlg()
    {
		bgSprite 	= GUIResMgr.LoadSprite("bg_pop2", 0f, 0f);
		todayBgSprite = GUIResMgr.LoadSprite("bg_pop2_text", 68f, 405f);
		listBgSprite1 = GUIResMgr.LoadSprite("bg_info1", 0f, 0f);
		listBgSprite2 = GUIResMgr.LoadSprite("bg_info3", 0f, 0f);
		numberBgsprite = GUIResMgr.LoadSprite("icon_rank", 0f, 0f);
		timeBgSprite 	= GUIResMgr.LoadSprite("bg_info_score", 0f, 0f);
		avatarSprite = GUIResMgr.LoadSprite("icon_avatar", 0f, 0f);
		flagSprite = GUIResMgr.LoadSprite("icon_flag", 0f, 0f);
		flagSprite.scale = new Vector2(0.7f, 0.7f);
		okTextSprite = GUIResMgr.LoadSprite("text_ok", 162f, 482f);

		backSprite = GUIResMgr.LoadSprite("bg_white-box", 0f, 0f);
		// The white box is stretched over the whole screen and tinted black at alpha 200, which
		// dims whatever lies behind the dialog.
		backSprite.Size(Util.WIDTH, Util.HEIGHT);
		backSprite.color = new Color32(0,0,0,200);


		okBtnStyle						= new GUIStyle();
		okBtnStyle.normal.background  	= GUIResMgr.FindTexture2D("btn_146-green");
		okBtnStyle.active.background 	= GUIResMgr.FindTexture2D("btn_146-green_pused");

		numberTextStyle               	= new GUIStyle ();
		numberTextStyle.alignment     	= TextAnchor.MiddleCenter;
		numberTextStyle.font          	= TextMgr.FindFont("nanumfont-bold");
		numberTextStyle.fontSize      	= 22;
		numberTextStyle.normal.textColor = Color.white;

		levelTextStyle               	= new GUIStyle ();
		levelTextStyle.alignment     	= TextAnchor.LowerRight;
		levelTextStyle.font          	= TextMgr.FindFont("nanumfont-bold");
		levelTextStyle.fontSize      	= 13;
		levelTextStyle.normal.textColor = new Color32(255,234,0,255);
		nameTextStyle               	= new GUIStyle ();
		nameTextStyle.alignment     	= TextAnchor.MiddleLeft;
		nameTextStyle.font          	= TextMgr.FindFont("nanumfont-bold");
		nameTextStyle.fontSize      	= 14;
		nameTextStyle.normal.textColor = Color.black;

		timeTitleTextStyle        	= new GUIStyle ();
		timeTitleTextStyle.alignment  = TextAnchor.MiddleLeft;
		timeTitleTextStyle.font       = TextMgr.FindFont("nanumfont-bold");
		timeTitleTextStyle.fontSize   = 14;
		timeTitleTextStyle.normal.textColor = Color.white;

		timeTextStyle               	= new GUIStyle ();
		timeTextStyle.alignment     	= TextAnchor.MiddleRight;
		timeTextStyle.font          	= TextMgr.FindFont("nanumfont-bold");
		timeTextStyle.fontSize      	= 18;
		timeTextStyle.normal.textColor = Color.yellow;

		baseTextStyle               	= new GUIStyle ();
		baseTextStyle.alignment     	= TextAnchor.MiddleCenter;
		baseTextStyle.font          	= TextMgr.FindFont("nanumfont-bold");
		baseTextStyle.fontSize      	= 18;
		baseTextStyle.normal.textColor = Color.white;

		// The region is 100 pixels taller than the background. targetPos records the resting y
		// that the open slide moves toward, while Enable puts region.y back at initPos as the
		// slide's start.
		region 	    = new Rect (33f, 72f, bgSprite.width, bgSprite.height+100);
		targetPos	= region.y;
		SetInternational();
    }

    public bool enable
	{
		get { return enable_; }
	}
	public	bool	enableGUI { get { return enableGUI_; } } 
	public void SetInternational()
	{
		// Picks the title image by the current language code. SetImgIndex then selects a cell of
		// that sprite, which only takes effect if the sprite has an index grid.
		titleSprite 	= GUIResMgr.LoadSprite("tittle_pop("+Main.I.optionData.languageCode+")", 80f, 18f);
		titleSprite.SetImgIndex(8);
	}
	/// <summary>
	/// ProcessMove advances the slide by 20 each frame. On CLOSE_END, Enable(false) clears the list
	/// and unregisters the dialog.
	/// </summary>
	public	void Update() {
		if (ProcessMove( 20f ) == Move.CLOSE_END) {
			Enable(false);
		}

		if (!enable) {
			return;
		}
	}

	public	void OnGUI() {
		if (!enable) {
			return;
		}

		// EnableGUI recomputes every frame whether controls accept input, and GUI.enabled applies
		// that to every control drawn afterward.
		EnableGUI();
		GUI.enabled = enableGUI;

		// Drawn before BeginGroup so the dimming covers the whole screen in absolute coordinates
		// rather than only the group.
		backSprite.OnGUI(true);

		GUI.BeginGroup(region);
		bgSprite.OnGUI();
		titleSprite.OnGUI();

		const	float	GAP = 7;
		const	float	LINE_H = 64;
		if (winnerList.Count != 0) {
			float	x = GAP;
			float 	y = 0;

			// Content height grows with the row count: 5 winners give 320 pixels in a 296-pixel
			// viewport, so the list can scroll by 24.
			float	h = LINE_H * winnerList.Count;
			Rect rc = new Rect(11f, 82f, 433f, 296f);
			Rect scrollRect = new Rect(0, 0, rc.width, h);
			// Both scrollbars are hidden with GUIStyle.none, and scrollData keeps the position
			// from frame to frame.
			scrollData.scrollPosition = GUI.BeginScrollView(rc, 
				scrollData.scrollPosition, scrollRect, 
				GUIStyle.none, GUIStyle.none);

			for (int i = 0; i < winnerList.Count; i++) {
				DrawWinner(x, y, (Winner)winnerList[i]);
				y += LINE_H;
			}
		
			GUI.EndScrollView();
	        // OnScroll receives the viewport in screen coordinates, which is why region's offset
	        // is added to rc.
	        scrollData.OnScroll(new Rect(region.x + rc.x, region.y + rc.y, rc.width, rc.height));
		} else {
			Util.BoldOutlineLabel(new Rect(11f, 64f, 394f, 332f), 
				SystemTextInfo.FindSysTextSpec(110).description, new Color32(30,30,30,255), baseTextStyle, true);
		}

		todayBgSprite.OnGUI();
		Util.BoldOutlineLabel(todayBgSprite.drawRect, today, new Color32(30,30,30,255), baseTextStyle, true);


		// A click and an escape-key release both only start the close slide. The dialog stays
		// enabled until Update sees CLOSE_END.
		if (GUI.Button(new Rect(125f, 458f, 174f, 80f), string.Empty, okBtnStyle)
		||	Main.I.CheckEscKeyUp()) {
			SetMove(Move.CLOSE);
			AudioMgr.PlaySound("btn-click");
		}
		okTextSprite.OnGUI();

		GUI.EndGroup();
	}
	/// <summary>
	/// Draws one row at (x, y) in scroll-view coordinates. A row with eventFlag 1 uses the second
	/// background; any other value uses the first. The shared avatar, flag and time sprites are
	/// moved and redrawn for each row, so their positions hold only within this call.
	/// </summary>
	private	void DrawWinner(float x, float y, Winner winner)
	{
		int idx = 0;
		if (winner.eventFlag == 1) {
			idx = 1;
		}
		GUISprite sprite = listBgSprite1;
		if (idx == 1) {
			sprite = listBgSprite2;
		}

		sprite.Move(x, y);
		sprite.OnGUI();
		DrawNumber(x+10f, y, winner.number);

		avatarSprite.SetImgIndex((uint)winner.avatar);
		avatarSprite.Move(x+62f, y+0f);
		avatarSprite.OnGUI();

		flagSprite.SetImgIndex((uint)winner.flag);
		flagSprite.Move(x+133f, y+16);
		flagSprite.OnGUI();

		// The level label sits 5 right of and 34 below the avatar's draw rectangle, which
		// avatarSprite.OnGUI has just refreshed.
		Rect	levelRC = avatarSprite.drawRect;
		levelRC.x += 5;
		levelRC.y += 34;
		levelRC.width = 50;
		levelRC.height = 20;
		Util.BoldOutlineLabel(levelRC, 
		winner.level.ToString(), new Color32(100,72,3,255), levelTextStyle, true);

		GUI.Label(new Rect(x+170f, y+7f, 150f, 20f), winner.name, nameTextStyle);


		timeBgSprite.Move(x+168, y+27);
		timeBgSprite.OnGUI();
		// The time title and the time value share one rectangle, inset 10 pixels on each side. The
		// left and right alignment of their styles keeps the two apart.
		Rect rc = new Rect(timeBgSprite.pos.x + 10, timeBgSprite.pos.y, timeBgSprite.width - 20, timeBgSprite.height);
		Util.BoldOutlineLabel(rc,
			SystemTextInfo.FindSysTextSpec(135).description + " :", new Color32(17,54,62,255), timeTitleTextStyle, true);
		Util.BoldOutlineLabel(rc,
		winner.time, new Color32(17,54,62,255), timeTextStyle, true);
	}
	/// <summary>
	/// Draws the rank badge, then centers the row number in a 48-pixel square offset 3 right and 6
	/// down from the badge.
	/// </summary>
	private	void DrawNumber(float x, float y, int number)
	{
		numberBgsprite.Move(x, y);
		numberBgsprite.OnGUI();
		Util.BoldOutlineLabel(new Rect(x+3, y+6, 48, 48), 
		number.ToString(), new Color32(31,52,57,255), numberTextStyle, true);
	}
	public	void Enable(bool enableDlg)
	{
		Enable (enableDlg, null);
	}
	
	/// <summary>
	/// Sets the slide direction and resets region.y to initPos, so each open or close starts from
	/// there. When enabling, msg must be non-null and positioned at the header: a 16-bit year,
	/// 8-bit month and day, an 8-bit count, then count Winner records. A count of 0 leads to the
	/// empty-list text. When disabling, msg is never read.
	/// </summary>
	public	void Enable(bool enableDlg, Msg msg)
	{
		SetMove(enableDlg ? Move.OPEN : Move.CLOSE);
		region.y = initPos;

		enable_    = enableDlg;

		winnerList.Clear();
		if (enable) {
			var 	y 		= msg.GetUInt16();
			var 	m 		= msg.GetUInt8();
			var 	d 		= msg.GetUInt8();
			byte	count 	= msg.GetUInt8();
			today = string.Format("{0:0000}-{1:00}-{2:00}", y, m, d);
			for (int i = 0;i < count; ++ i) {
				Winner w = new Winner(i+1, msg);
				winnerList.Add(w);
			}
			Main.I.AddDlg(this);
		}
		else {
			Main.I.SubDlg(this);
		}
	}
	/// <summary>
	/// Input is allowed only when no wait, exit or fade-out dialog is active, Main.I reports this
	/// dialog as enabled, and the open slide has finished. Each frame the dialog draws, it also
	/// turns off the top info dialog's buttons.
	/// </summary>
	private	void EnableGUI()
	{
		bool enable = true;
		if (Main.I.guiWaitDlg.enable)	{ enable = false; }
		else if (Main.I.guiExitDlg.enable){ enable = false; }
		else if (Main.I.guiFadeOut.enable) 	{ enable = false; }
		else if (!Main.I.IsEnableGUIDlg(this))	{ enable = false; }
		else if (move != Move.OPEN_END)		{ enable = false; }
		
		enableGUI_ = enable;
		Main.I.guiTopInfoDlg.enableBtn = false;
	}
}
