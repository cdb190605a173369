/*
 * Pops up a small panel with two share buttons that grows open from a point below its resting
 * position. Enable registers the panel with Main.I and starts the slide. OnGUI scales the
 * background and buttons vertically by how far the slide has progressed, and a tap outside the
 * buttons or the escape key closes the panel. The first button shares shareMessage through
 * FacebookManager when logged in and otherwise starts a login. The second captures a screenshot
 * and passes its file path to Main.KakaoStory_Shared.
 */
using UnityEngine;

public class GUIShareDlg : GUIMoveBaseDlg
{
	private	GUISprite bgSprite;

	private	GUIStyle facebookBtnStyle;
	private	GUIStyle kakaoBtnStyle;
	private	bool enable_;

	private	string shareMessage = string.Empty;
	private bool enableGUI_ = true; 

    public GUIShareDlg(float x, float y)
    {
		bgSprite = GUIResMgr.LoadSprite("bg_tap", 0, 0);

		facebookBtnStyle = new GUIStyle();
		facebookBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_facebook");
		facebookBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_facebook_pused");
		kakaoBtnStyle = new GUIStyle();
		kakaoBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_kakao");
		kakaoBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_kakao_pused");

		SetPos(x, y);

		moveTimeValue = 0.5f;
    }

	public bool enable
	{
		get { return enable_; }
	}
	public	bool	enableGUI { get { return enableGUI_; } }
	public	void Update() {
		if (ProcessMove(20f)== Move.CLOSE_END) {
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
		EnableGUI();
		GUI.enabled = enableGUI;

		GUI.BeginGroup(region);
		// zoom is 0 at initPos and 1 at targetPos. For example, with targetPos 100 and initPos
		// 193, region.y 146.5 gives 0.5, so the background and buttons are drawn at half height.
		float	zoom = (initPos - region.y)/(initPos-targetPos);
		bgSprite.height = bgSprite.texHeight * zoom;
		bgSprite.OnGUI();
		if (GUI.Button(new Rect(12, 14*zoom, 50, 50*zoom), string.Empty, facebookBtnStyle)) {
			if (FacebookManager.I.isLogin) {
				string url = "https://play.google.com/store/apps/details?id=com.tallenix.larvalink";
				FacebookManager.I.Shared("Larva Link", shareMessage," ", url,
					"http://images.example/icon-120.png?type=w3");
			} else {
				FacebookManager.I.Login();
			}
			AudioMgr.PlaySound("btn-click");
		}
		if (GUI.Button(new Rect(78, 14*zoom, 50, 50*zoom), string.Empty, kakaoBtnStyle)) {
			string captureFile = "LarvaLink.png";
			// The path handed over is the capture name placed under
			// Application.persistentDataPath.
			Main.CaptureScreenshot(captureFile);
			Main.KakaoStory_Shared(Application.persistentDataPath + "/" + captureFile);
			AudioMgr.PlaySound("btn-click");
		}

		GUI.EndGroup();

		// This transparent full-screen button is drawn after the group and after the share
		// buttons, so a tap anywhere else on screen starts the close slide.
		if (GUI.Button(new Rect(0, 0, Util.WIDTH, Util.HEIGHT), string.Empty, GUIStyle.none)
		||	Main.I.CheckEscKeyUp()) {
			SetMove(Move.CLOSE);
		}
	}

	/// <summary>
	/// Places the resting position at (x, y) and the slide's starting point 93 pixels lower. The
	/// region is 20 pixels taller than the background texture.
	/// </summary>
	public	void SetPos(float x, float y) {
		region = new Rect(x, y, bgSprite.texWidth, bgSprite.texHeight + 20);
		targetPos = region.y;
		initPos = y + 93;
	}

	public	void Enable(bool enableDlg)
	{
		Enable (enableDlg, string.Empty);
	}

	/// <summary>
	/// The message is stored for the first share button; Enable(false) replaces it with an empty
	/// string.
	/// </summary>
	public	void Enable(bool enableDlg, string _shareMessage)
	{
		SetMove (enableDlg ? Move.OPEN : Move.CLOSE);
		region.y   = initPos;
		shareMessage = _shareMessage;
		enable_    = enableDlg;
		if (enable)
		{
			Main.I.AddDlg(this);
		}
		else
		{
			Main.I.SubDlg(this);
		}
	}
	/// <summary>
	/// Input is allowed only once the open slide has finished, no wait, exit or fade-out dialog is
	/// active, and Main.I reports the panel enabled. The top info dialog's buttons are switched off
	/// each frame the panel draws.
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
