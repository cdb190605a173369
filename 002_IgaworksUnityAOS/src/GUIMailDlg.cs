/*
 * Lists mails in a scrollable panel, with an accept button on each mail and an accept-all button.
 * AddMail builds entries from incoming messages, and DelMail or DelMailAll remove them. The
 * buttons only send requests, so the list changes only when those methods are called. Opening and
 * closing go through the enable property and the base class movement. While the dialog draws, it
 * keeps the top info bar's buttons turned off.
 */
using UnityEngine;
using System.Collections;

public class GUIMailDlg : GUIMoveBaseDlg
{
	/// <summary>
	/// Fields are read from the message in this exact order, so the message must carry them in that
	/// order.
	/// </summary>
	class Mail
	{ 
		public ulong	idx;
		public uint		id;
		public string	title;
		public byte		gift_type;
		public int		gift_val;

		public Mail(Msg msg)
		{
			idx = msg.GetUInt64();
			id = msg.GetUInt();
			title = msg.GetString();
			gift_type = msg.GetUInt8();
			gift_val = msg.GetInt32();
		}
	}

	GUISprite bgSprite;
	GUISprite textBGSprite;
	GUISprite listBGSprite;
	GUISprite titleSprite;
	GUISprite listIconSprite;
	GUISprite noMailSprite;
	GUISprite okAllTextSprite;
	GUISprite backSprite;
	
	GUIStyle	okBtnStyle;
	GUIStyle	okAllBtnStyle;
	GUIStyle	closeBtnStyle;
	GUIStyle	notifyTxtStyle;
	GUIStyle	infoTextStyle;
	GUIStyle	listNameTextStyle;
	GUIStyle	listTitleTextStyle;
	
	ScrollData	scrollData = new ScrollData();
	/// <summary>
	/// Keeps entries in arrival order; AddMail does not check for an existing idx, so a repeated
	/// mail is listed twice.
	/// </summary>
	ArrayList	mailList = new ArrayList();
	
	bool enable_ = false;
	bool enableGUI_ = true;
	
	public GUIMailDlg()
	{
		bgSprite = GUIResMgr.LoadSprite("bg_main", 0, 0);
		textBGSprite = GUIResMgr.LoadSprite("bg_main_text", 88, 404);
		// list
		listBGSprite = GUIResMgr.LoadSprite("bg_info1", 88, 404);
		
		// icon
		listIconSprite = GUIResMgr.LoadSprite("icon_view", 0, 0);
		
		// no mail
		noMailSprite = GUIResMgr.LoadSprite("img_no-message", 43, 88);
		
		// ok all
		okAllTextSprite = GUIResMgr.LoadSprite("text_ok-all", 177, 487);
		
		// back
		backSprite = GUIResMgr.LoadSprite("bg_white-box", 0, 0);
		backSprite.Size(Util.WIDTH, Util.HEIGHT);
		backSprite.color = new Color32(0, 0, 0, 200);
		
		// btn
		okBtnStyle = new GUIStyle ();
		okBtnStyle.normal.background = GUIResMgr.FindTexture2D ("btn_ok");
		okBtnStyle.active.background = GUIResMgr.FindTexture2D ("btn_ok_pused");
		
		okAllBtnStyle = new GUIStyle ();
		okAllBtnStyle.normal.background = GUIResMgr.FindTexture2D ("btn_174-green");
		okAllBtnStyle.active.background = GUIResMgr.FindTexture2D ("btn_174-green_pused");

		closeBtnStyle = new GUIStyle ();
		closeBtnStyle.normal.background = GUIResMgr.FindTexture2D ("btn_close");
		closeBtnStyle.active.background = GUIResMgr.FindTexture2D ("btn_close_pused");
		
		// text
		notifyTxtStyle = new GUIStyle();
		notifyTxtStyle.alignment = TextAnchor.MiddleCenter;
		notifyTxtStyle.font = TextMgr.FindFont("nanumfont-bold");
		notifyTxtStyle.fontSize = 18;
		notifyTxtStyle.normal.textColor = Color.white;
		notifyTxtStyle.wordWrap = true;
		notifyTxtStyle.clipping = TextClipping.Clip;
		
		infoTextStyle = new GUIStyle ();
		infoTextStyle.alignment = TextAnchor.MiddleCenter;
		infoTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		infoTextStyle.fontSize = 16;
		infoTextStyle.normal.textColor = Color.white;
		
		listNameTextStyle = new GUIStyle ();
		listNameTextStyle.alignment = TextAnchor.UpperLeft;
		listNameTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		listNameTextStyle.fontSize = 16;
		listNameTextStyle.normal.textColor = Color.black;
		
		listTitleTextStyle = new GUIStyle ();
		listTitleTextStyle.alignment = TextAnchor.UpperLeft;
		listTitleTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		listTitleTextStyle.fontSize = 14;
		listTitleTextStyle.normal.textColor = new Color32(228, 0, 149, 255);

		// Origin of the group that OnGUI draws into; DrawMailList adds this offset back when it
		// hands the scroll area to scrollData.
		region = new Rect(12, 74, bgSprite.width, bgSprite.height + 100);
		targetPos = region.y;
		
		SetInternational ();
	}
	
	public bool enable {
		get { return enable_; }
		set { Enable (value); }
	}
	
	public bool enableGUI {
		get { return enableGUI_; }
	}
	
	public void SetInternational()
	{
		titleSprite = GUIResMgr.LoadSprite("tittle_main(" + Main.I.optionData.languageCode + ")", 12, 12);
		titleSprite.SetImgIndex (3);
	}
	
	public void Update ()
	{
		// When the close movement ends the dialog disables itself, which removes it from Main.I.
		if (ProcessMove (20) == GUIMoveBaseDlg.Move.CLOSE_END) {// 닫기가 끝났다.
			enable = false;
		}
		
		if (enable == false) {
			return;
		}		
	}
	
	public void OnGUI ()
	{
		if (enable == false) {
			return;
		}
		
		EnableGUI();
		
		GUI.enabled = enableGUI;
		
		backSprite.OnGUI(true);

		GUI.BeginGroup (region);
		
		bgSprite.OnGUI (true);
		textBGSprite.OnGUI (true);
		titleSprite.OnGUI (true);
		DrawMailList ();
		Util.BoldOutlineLabel(textBGSprite.drawRect, SystemTextInfo.FindSysTextSpec(92).description, 
		                       new Color32(17, 60, 68, 255), infoTextStyle, true);
		
		// ok all button
		if (mailList.Count > 0) {
			// Sends 1 with an index of 0, where a single row sends 0 with its own idx; the button
			// appears only when at least one mail is listed.
			if (GUI.Button(new Rect(140, 463, 174, 80), string.Empty, okAllBtnStyle)) {
				Main.I.SendCS_ACCEPT_MAIL_REQ(1, 0);
	
				AudioMgr.PlaySound("btn-click", false);
			}

			okAllTextSprite.OnGUI(true);
		}
		
		// close button
		if (GUI.Button(new Rect(406, 0, 50, 50), string.Empty, closeBtnStyle) || Main.I.CheckEscKeyUp()) {
			SetMove(Move.CLOSE);
			
			AudioMgr.PlaySound("btn-click", false);
		}
		
		GUI.EndGroup ();
	}
	
	void DrawMailList ()
	{
		if (mailList.Count > 0) {
			float x = 25;
			float y = 0;
			float height = 64;
			int listCountMax = mailList.Count;
			Rect mailListScrollView = new Rect (11, 72, 433, 316);
			// Content height grows by 64 per mail, e.g. 10 mails give 640 pixels inside the
			// 316-pixel view, so the view scrolls.
			Rect mailListScrollContent = new Rect (0, 0, mailListScrollView.width, height * listCountMax);
		
			// Passing GUIStyle.none for both bars hides the scrollbars.
			scrollData.scrollPosition = GUI.BeginScrollView (mailListScrollView, 
		                                    scrollData.scrollPosition, mailListScrollContent, GUIStyle.none, GUIStyle.none);

			for (int i = 0; i < mailList.Count; ++i) {
				float vy = y - scrollData.scrollPosition.y;
				// Only rows at least partly inside the view are drawn: with a scroll offset of
				// 100, row 0 (vy -100) is skipped and row 1 (y 64, vy -36) is drawn.
				if (vy > -height && vy < mailListScrollView.height) {
					Mail mail = (Mail)mailList [i];
					DrawMail (x, y, mail);
				}
				y += height;
			}
		
			GUI.EndScrollView ();
			// The scroll view rect is group-relative, so region.x and region.y are added to give
			// scrollData the screen rectangle.
			scrollData.OnScroll (new Rect (region.x + mailListScrollView.x, region.y + mailListScrollView.y, 
			                    mailListScrollView.width, mailListScrollView.height));
		} else {
			noMailSprite.OnGUI(true);
			Util.BoldOutlineLabel (new Rect(noMailSprite.pos.x + 200, noMailSprite.pos.y + 43, 128, 97), 
			                       SystemTextInfo.FindSysTextSpec(13).description, Color.black, notifyTxtStyle, true);
		}
	}
	
	void DrawMail (float x, float y, Mail mail)
	{
		// One background sprite and one icon sprite are moved to each row in turn, rather than
		// keeping sprites for every mail.
		listBGSprite.Move (x, y);
		listBGSprite.OnGUI (true);
		
		listIconSprite.Move (x + 4, y + 2);
		listIconSprite.OnGUI (true);
		
		// state
		GUI.Label(new Rect(x + 68, y + 4, 212, 26), SystemTextInfo.FindSysTextSpec(12).description, listNameTextStyle);
		
		GUI.Label(new Rect(x + 68, y + 30, 212, 26), mail.title, listTitleTextStyle);
		
		//ok enable
        if (GUI.Button(new Rect(x + 290, y + 4, 86, 54), string.Empty, okBtnStyle)) {
			Main.I.SendCS_ACCEPT_MAIL_REQ(0, mail.idx);
			
			AudioMgr.PlaySound("btn-click", false);
		}
	}
	

	public void AddMail (Msg msg)
	{
		Mail mail = new Mail (msg);
		mailList.Add (mail);
	}
	
	public void DelMail (ulong mailIdx)
	{
		for (int i = 0; i < mailList.Count; ++i) {
			Mail mail = (Mail)mailList [i];
			// Removes the first entry with a matching idx and stops; an unknown idx leaves the
			// list unchanged.
			if (mail.idx == mailIdx) {
				mailList.RemoveAt(i);
				break;
			}
		}
	}
	
	public void DelMailAll ()
	{
		mailList.Clear ();
	}
	
	public int GetMailCount ()
	{
		return mailList.Count;
	}
	
	// enable
	void Enable(bool enableDlg)
	{
		SetMove(enableDlg == true ? Move.OPEN : Move.CLOSE);
		// Opening and closing both reset the vertical position before the movement starts; the
		// mail list is kept across openings.
		region.y = initPos;
		
		enable_ = enableDlg;
		
		if (enable == true) {
			Main.I.AddDlg(this);
		} else {
			Main.I.SubDlg(this);
		}
	}
	
	void EnableGUI()
	{
		// Input is off while a wait, exit or fade overlay is shown, when Main.I does not report
		// this dialog as accepting input, or until the open movement finishes.
		bool enableGUI = true;
		
		if (Main.I.guiWaitDlg.enable == true) {
			enableGUI = false;
		} else if (Main.I.guiExitDlg.enable == true) {
			enableGUI = false;
		} else if (Main.I.guiFadeOut.enable == true) {
			enableGUI = false;
		} else if (Main.I.IsEnableGUIDlg(this) == false) {
			enableGUI = false;
		} else if (move != Move.OPEN_END) {
			enableGUI = false;
		}
		
		this.enableGUI_ = enableGUI;
		
		// Runs every frame the dialog draws, so the top info bar's buttons stay off while this
		// dialog is open.
		Main.I.guiTopInfoDlg.enableBtn = false;
	}
}
