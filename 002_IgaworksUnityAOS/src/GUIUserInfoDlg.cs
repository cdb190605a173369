/*
 * Shows one user's name, two avatar slots with their descriptions, and a grid of play records as a
 * sliding panel over a dimmed screen. Enable(true, msg) reads the user id, name, both avatar
 * indices, the avatar count and then the record data from the message in that order, and registers
 * the dialog with Main. Each frame Update advances the movement and calls Enable(false) once the
 * close movement reaches CLOSE_END, which unregisters it. OnGUI first decides whether input is
 * allowed, then draws the backdrop and everything inside region's group, where the close button or
 * Esc starts the close movement.
 */
using UnityEngine;

public class GUIUserInfoDlg : GUIMoveBaseDlg
{
	//---------------------------------------------------------------------------

	private GUISprite	bgSprite;
	private GUISprite	nameBgSprite;
	private GUISprite	avatarBgSprite;
	
	/// <summary>
	/// Index 0 is the left avatar slot's description box and index 1 the right one's; they sit at
	/// different y positions (86 and 129).
	/// </summary>
	private GUISprite[]	avatarInfoBgSprite = new GUISprite[2];
	
	private GUISprite	recordItemBGSprite;
	
	private GUISprite	avatarBoxSprite;
	private GUISprite	avatarSprite;
	private GUISprite	titleSprite;
	private GUISprite	recordIconSprite;
	private GUISprite	backSprite;
	
	//---------------------------------------------------------------------------
		
	private GUIStyle	closeBtnStyle;
	private GUIStyle	nameTextStyle;
	private GUIStyle	avatarTextStyle;
	private GUIStyle	recordNameTextStyle;
	private GUIStyle	recordTextStyle;
	private GUIStyle	recordShadowTextStyle;

	/// <summary>
	/// First index picks the class (0 for ordinary, 1 for RARE). Second index picks the role: 0 is
	/// the text colour set on avatarTextStyle, and 1 is the outline colour passed to
	/// BoldOutlineLabel.
	/// </summary>
	Color[,]			textColor = new Color[2, 2];
	
	string				name = string.Empty;
	/// <summary>
	/// Image indices for the left and right avatar slots. A value of 0 still draws avatarSprite at
	/// frame 0 but shows no description.
	/// </summary>
	byte[]				avatar = new byte[2];
	int					userId;
	int					avatarCount;
	
	RecordData			recordData = new RecordData();
	
	//---------------------------------------------------------------------------
	
	bool	enable_;
	
	public bool enable
	{
		get { return enable_; }
	}
	
	//---------------------------------------------------------------------------
	
	bool	enableGUI_ = true;
	
	public bool enableGUI
	{
		get { return enableGUI_; }
	}
	
	//---------------------------------------------------------------------------
	
	public GUIUserInfoDlg()
	{
		bgSprite = GUIResMgr.LoadSprite("bg_main", 0f, 0f);
		nameBgSprite = GUIResMgr.LoadSprite("bg_main_text", 88f, 404f);
		avatarBgSprite = GUIResMgr.LoadSprite("bg_avatar-inven", 28f, 76f);
		
		avatarInfoBgSprite[0] = GUIResMgr.LoadSprite("bg_avatar-info2", 125f, 86f);
		avatarInfoBgSprite[1] = GUIResMgr.LoadSprite("bg_avatar-info3", 125f, 129f);
		
		recordItemBGSprite = GUIResMgr.LoadSprite("bg_record", 0f, 0f);
		
		avatarBoxSprite = GUIResMgr.LoadSprite("bg_avatar-box2", 0f, 0f);
		avatarSprite = GUIResMgr.LoadSprite("icon_avatar", 0f, 0f);
		
		recordIconSprite = GUIResMgr.LoadSprite("icon_record", 0f, 0f);
		
		backSprite = GUIResMgr.LoadSprite("bg_white-box", 0f, 0f);
		// Sized to Util.WIDTH by Util.HEIGHT and tinted black at alpha 200. It is drawn before
		// GUI.BeginGroup, so it uses screen coordinates and not region-relative ones.
		backSprite.Size(Util.WIDTH, Util.HEIGHT);
		backSprite.color = new Color32(0, 0, 0, 200);
		
		closeBtnStyle = new GUIStyle();
		closeBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_close");
		closeBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_close_pused");
		
		nameTextStyle = new GUIStyle();
		nameTextStyle.alignment = TextAnchor.MiddleCenter;
		nameTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		nameTextStyle.fontSize = 14;
		nameTextStyle.normal.textColor = Color.white;
		
		avatarTextStyle = new GUIStyle();
		avatarTextStyle.alignment = TextAnchor.MiddleCenter;
		avatarTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		avatarTextStyle.fontSize = 14;
		avatarTextStyle.normal.textColor = new Color32(30, 30, 30, 255);
		avatarTextStyle.wordWrap = true;
		avatarTextStyle.clipping = TextClipping.Clip;
		
		recordNameTextStyle = new GUIStyle();
		recordNameTextStyle.alignment = TextAnchor.MiddleLeft;
		recordNameTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		recordNameTextStyle.fontSize = 12;
		recordNameTextStyle.normal.textColor = new Color32(14, 64, 74, 255);
		
		recordTextStyle = new GUIStyle();
		recordTextStyle.alignment = TextAnchor.MiddleCenter;
		recordTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		recordTextStyle.fontSize = 20;
		recordTextStyle.normal.textColor = new Color32(38, 38, 38, 255);
		
		recordShadowTextStyle = new GUIStyle();
		recordShadowTextStyle.alignment = TextAnchor.MiddleCenter;
		recordShadowTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		recordShadowTextStyle.fontSize = 20;
		recordShadowTextStyle.normal.textColor = new Color32(180, 180, 180, 255);
		
		textColor[0, 0] = Color.white;
		textColor[0, 1] = Color.black;
		
		textColor[1, 0] = new Color32(255, 234, 0, 255);
		textColor[1, 1] = new Color32(10, 10, 10, 255);
		
		//---------------------------------------------------------
		
		region = new Rect(12, 74, bgSprite.width, bgSprite.height);
		targetPos = region.y;
		
		// Loads titleSprite here so it is not null on the first OnGUI. Calling SetInternational
		// again reloads the title for the current languageCode.
		SetInternational();
	}
	
	public void SetInternational()
	{
		titleSprite = GUIResMgr.LoadSprite("tittle_main(" + Main.I.optionData.languageCode + ")", 12f, 12f);
		titleSprite.SetImgIndex(8);
	}
	
	//---------------------------------------------------------------------------
	
	public void Update() 
	{
		// Update only finishes the close movement here. Enable(false) runs when ProcessMove
		// reports CLOSE_END, and that call unregisters the dialog from Main.
		if(ProcessMove(20.0f) == GUIMoveBaseDlg.Move.CLOSE_END)
		{
			Enable(false);
		}
		
		if(!enable)
		{
			return;
		}
	}
	
	public void OnGUI() 
	{
		if(!enable)
		{
			return;
		}
		
		// EnableGUI must run before GUI.enabled is set, so the flag reflects this frame's overlays
		// and movement state. While it is false, GUI.Button does not react.
		EnableGUI();
		
		GUI.enabled = enableGUI;
		
		backSprite.OnGUI();
		
		GUI.BeginGroup(region);
		
		bgSprite.OnGUI();
		
		titleSprite.OnGUI();
		
		DrawAvatarInfo();
		DrawRecord();
		
		nameBgSprite.OnGUI();
		Util.BoldOutlineLabel(nameBgSprite.drawRect, name, new Color32(15, 56, 62, 255), nameTextStyle, true);
		
		// Either path only starts the close movement. The dialog stays enabled and registered
		// until Update sees CLOSE_END.
		if(GUI.Button(new Rect(406, 0, 50, 50), "", closeBtnStyle) || Main.I.CheckEscKeyUp())
		{
			SetMove(Move.CLOSE);
			
			AudioMgr.PlaySound("btn-click", false);
		}
		
		GUI.EndGroup();
	}
	
	//---------------------------------------------------------------------------
	
	void DrawAvatarInfo()
	{
		// One avatarBoxSprite and one avatarSprite serve both slots. Each is moved and given its
		// frame right before it draws, so Move and SetImgIndex must come before each OnGUI.
		int	textInfoIndex;
		AvatarFeature.Feature	feature;

		avatarBgSprite.OnGUI();
		
		//-------------
		
		avatarBoxSprite.Move(50, 99);
		avatarBoxSprite.OnGUI();
		
		avatarSprite.Move(avatarBoxSprite.pos.x, avatarBoxSprite.pos.y);
		avatarSprite.SetImgIndex(avatar[0]);
		avatarSprite.OnGUI();
		
		avatarInfoBgSprite[0].OnGUI();
		
		// Index 0 means an empty slot, so FindFeature is skipped and no description is drawn.
		if(avatar[0] > 0)
		{
			feature = AvatarFeature.FindFeature(avatar[0]);
			
			// A RARE class gives row 1 (yellow text with a near-black outline); any other class
			// gives row 0 (white text with a black outline).
			textInfoIndex = feature.classType_ == AvatarFeature.Feature.ClassType.RARE ? 1 : 0;
			
			// avatarTextStyle is shared, so each slot must set its text colour again before
			// drawing.
			avatarTextStyle.normal.textColor = textColor[textInfoIndex, 0];
			
			Util.BoldOutlineLabel(avatarInfoBgSprite[0].drawRect, feature.desc_, textColor[textInfoIndex, 1],  avatarTextStyle, true);
		}
		
		//-------------
		
		avatarBoxSprite.Move(341, 99);
		avatarBoxSprite.OnGUI();
		
		avatarSprite.Move(avatarBoxSprite.pos.x, avatarBoxSprite.pos.y);
		avatarSprite.SetImgIndex(avatar[1]);
		avatarSprite.OnGUI();
		
		avatarInfoBgSprite[1].OnGUI();
		
		if(avatar[1] > 0)
		{
			feature = AvatarFeature.FindFeature(avatar[1]);
			
			textInfoIndex = feature.classType_ == AvatarFeature.Feature.ClassType.RARE ? 1 : 0;
			
			avatarTextStyle.normal.textColor = textColor[textInfoIndex, 0];
			
			Util.BoldOutlineLabel(avatarInfoBgSprite[1].drawRect, feature.desc_, textColor[textInfoIndex, 1],  avatarTextStyle, true);
		}
	}
	
	/// <summary>
	/// Lays out cells in two columns, using one background sprite and one icon sprite that are
	/// moved before each cell. The column step is the sprite width plus 5; for example, a 190-wide
	/// sprite puts the second column at x 47 + 195 = 242. Each cell draws an icon, a caption looked
	/// up by text id, and its value twice: a grey copy at y+23 and a white outlined copy at y+20 on
	/// top.
	/// </summary>
	void DrawRecord()
	{
		float dx = 47;
		float dy = 189;
		
		float width = recordItemBGSprite.width + 5;
		float height = recordItemBGSprite.height + 5;
		
		recordItemBGSprite.Move(dx, dy);
		recordItemBGSprite.OnGUI();
		
		recordIconSprite.SetImgIndex(0);
		recordIconSprite.Move(recordItemBGSprite.pos.x + 2, recordItemBGSprite.pos.y);
		recordIconSprite.OnGUI();
		
		GUI.Label(new Rect(recordItemBGSprite.pos.x + 42, recordItemBGSprite.pos.y, 115, 20), SystemTextInfo.FindSysTextSpec(129).description, recordNameTextStyle);
		
		// The grey shadow label is drawn first and 3 px lower, so the outlined white value covers
		// it and leaves a drop shadow.
		GUI.Label(new Rect(recordItemBGSprite.pos.x,		recordItemBGSprite.pos.y + 23,	recordItemBGSprite.width, 40), recordData.bestScore.ToString("#,##0"), recordShadowTextStyle);
		Util.BoldOutlineLabel(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 20, recordItemBGSprite.width, 40), recordData.bestScore.ToString("#,##0"), Color.white, recordTextStyle, true);
		
		
		recordItemBGSprite.Move(dx + width, dy);
		recordItemBGSprite.OnGUI();
		
		recordIconSprite.SetImgIndex(1);
		recordIconSprite.Move(recordItemBGSprite.pos.x + 2, recordItemBGSprite.pos.y);
		recordIconSprite.OnGUI();
		
		GUI.Label(new Rect(recordItemBGSprite.pos.x + 42, recordItemBGSprite.pos.y, 115, 20), SystemTextInfo.FindSysTextSpec(130).description, recordNameTextStyle);
		
		GUI.Label(new Rect(recordItemBGSprite.pos.x,		recordItemBGSprite.pos.y + 23,	recordItemBGSprite.width, 40), recordData.maxCombo.ToString(), recordShadowTextStyle);
		Util.BoldOutlineLabel(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 20, recordItemBGSprite.width, 40), recordData.maxCombo.ToString(), Color.white, recordTextStyle, true);
		
		
		// The += inside the argument moves dy to the next row. The right-hand cell that follows
		// reuses that dy, so it lands in the same row.
		recordItemBGSprite.Move(dx, dy += height);
		recordItemBGSprite.OnGUI();
		
		recordIconSprite.SetImgIndex(2);
		recordIconSprite.Move(recordItemBGSprite.pos.x + 2, recordItemBGSprite.pos.y);
		recordIconSprite.OnGUI();
		
		GUI.Label(new Rect(recordItemBGSprite.pos.x + 42, recordItemBGSprite.pos.y, 115, 20), SystemTextInfo.FindSysTextSpec(131).description, recordNameTextStyle);
		
		GUI.Label(new Rect(recordItemBGSprite.pos.x,		recordItemBGSprite.pos.y + 23,	recordItemBGSprite.width, 40), recordData.maxLink.ToString(), recordShadowTextStyle);
		Util.BoldOutlineLabel(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 20, recordItemBGSprite.width, 40), recordData.maxLink.ToString(), Color.white, recordTextStyle, true);
		
		
		// Splits maxPlayTime into minutes and seconds; for example, 125 gives "02:05". Past 99
		// minutes the minute field grows to three digits, such as 6000 giving "100:00".
		string	playTimeText = string.Format("{0:00}:{1:00}", recordData.maxPlayTime / 60, recordData.maxPlayTime % 60 );
		
		recordItemBGSprite.Move(dx + width, dy);
		recordItemBGSprite.OnGUI();
		
		recordIconSprite.SetImgIndex(3);
		recordIconSprite.Move(recordItemBGSprite.pos.x + 2, recordItemBGSprite.pos.y);
		recordIconSprite.OnGUI();
		
		GUI.Label(new Rect(recordItemBGSprite.pos.x + 42, recordItemBGSprite.pos.y, 115, 20), SystemTextInfo.FindSysTextSpec(132).description, recordNameTextStyle);

		GUI.Label(new Rect(recordItemBGSprite.pos.x,		recordItemBGSprite.pos.y + 23,	recordItemBGSprite.width, 40), playTimeText, recordShadowTextStyle);
		Util.BoldOutlineLabel(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 20, recordItemBGSprite.width, 40), playTimeText, Color.white, recordTextStyle, true);
		
		
		recordItemBGSprite.Move(dx, dy += height);
		recordItemBGSprite.OnGUI();
		
		recordIconSprite.SetImgIndex(6);
		recordIconSprite.Move(recordItemBGSprite.pos.x + 2, recordItemBGSprite.pos.y);
		recordIconSprite.OnGUI();
		
		GUI.Label(new Rect(recordItemBGSprite.pos.x + 42, recordItemBGSprite.pos.y, 115, 20), SystemTextInfo.FindSysTextSpec(150).description, recordNameTextStyle);
		
		GUI.Label(new Rect(recordItemBGSprite.pos.x,		recordItemBGSprite.pos.y + 23,	recordItemBGSprite.width, 40), avatarCount.ToString(), recordShadowTextStyle);
		Util.BoldOutlineLabel(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 20, recordItemBGSprite.width, 40), avatarCount.ToString(), Color.white, recordTextStyle, true);
		
		
		// The total play count cell appears only when the shown user id equals the local user's
		// id, filling the right column of the third row.
		if(userId == Main.I.user.GetId())
		{
			recordItemBGSprite.Move(dx + width, dy);
			recordItemBGSprite.OnGUI();
			
			recordIconSprite.SetImgIndex(4);
			recordIconSprite.Move(recordItemBGSprite.pos.x + 2, recordItemBGSprite.pos.y);
			recordIconSprite.OnGUI();
			
			GUI.Label(new Rect(recordItemBGSprite.pos.x + 42, recordItemBGSprite.pos.y, 115, 20), SystemTextInfo.FindSysTextSpec(133).description, recordNameTextStyle);
			
			GUI.Label(new Rect(recordItemBGSprite.pos.x,		recordItemBGSprite.pos.y + 23,	recordItemBGSprite.width, 40), recordData.totalPlayCount.ToString("#,##0"), recordShadowTextStyle);
			Util.BoldOutlineLabel(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 20, recordItemBGSprite.width, 40), recordData.totalPlayCount.ToString("#,##0"), Color.white, recordTextStyle, true);
		}
		
	}

	//---------------------------------------------------------------------------
	
	void Enable(bool enableDlg) { Enable(enableDlg, null); }
	
	/// <summary>
	/// When enableDlg is true, msg must be non-null and laid out as uint id, string name, three
	/// uint8 values and then the record data. Enable(false, null) is valid because msg is only read
	/// when enabling. region.y is reset to initPos on every call.
	/// </summary>
	public void Enable(bool enableDlg, Msg msg)
	{
		SetMove(enableDlg ? Move.OPEN : Move.CLOSE);
		
		region.y = initPos;
		
		enable_ = enableDlg;
		
		if(enable)
		{
			// The id arrives as an unsigned int and is cast to int, so it can be compared with
			// Main.I.user.GetId().
			userId = (int)msg.GetUInt();
			name = msg.GetString();
			avatar[0] = msg.GetUInt8();
			avatar[1] = msg.GetUInt8();
			avatarCount = msg.GetUInt8();

			// Reads the remaining fields after the avatar count, so the order of the reads above
			// must match the message.
			recordData.SetRecordData(msg);
			
			Main.I.AddDlg(this);
		}
		else
		{
			Main.I.SubDlg(this);
		}
	}
	
	/// <summary>
	/// Input is allowed only when no wait, exit or fade-out overlay is shown, IsEnableGUIDlg
	/// accepts this dialog, and the movement has reached OPEN_END. The top info dialog's buttons
	/// are turned off on every frame this dialog draws.
	/// </summary>
	void EnableGUI()
	{
		bool	enableGUI = true;
		
		if(Main.I.guiWaitDlg.enable)			enableGUI = false;
		else if(Main.I.guiExitDlg.enable)		enableGUI = false;
		else if(Main.I.guiFadeOut.enable)		enableGUI = false;
		
		else if(!Main.I.IsEnableGUIDlg(this))	enableGUI = false;
		else if(move != Move.OPEN_END)			enableGUI = false;
		
		
		enableGUI_ = enableGUI;
		
		
		//---------------------------------------------------------
		
		
		Main.I.guiTopInfoDlg.enableBtn = false;
	}

	//---------------------------------------------------------------------------
}
