/*
 * Shows a popup over a darkened screen. It holds a guest notice, a button that calls
 * GooglePlayGameServiceManager.I.Login, and a close button. Enable registers the dialog with Main
 * and resets its y to initPos. Base-class movement then slides the panel to the resting y of 134.
 * EnableGUI keeps input off until the panel is fully open and no wait, exit or fade overlay is
 * active. Closing only starts the move back, and Update clears enable at CLOSE_END.
 */
using UnityEngine;

public class GUIGoogleLoginDlg : GUIMoveBaseDlg
{
	GUISprite bgSprite;
	GUISprite infoBgSprite;
	GUISprite backSprite;
	
	GUIStyle googleBtnStyle;
	GUIStyle closeBtnStyle;
	GUIStyle infoTextStyle;
	GUIStyle btnTextStyle;
	
	public GUIGoogleLoginDlg()
	{
		bgSprite = GUIResMgr.LoadSprite("bg_pop1");
		// The notice box's drawRect also serves as the text area for the guest message.
		infoBgSprite = GUIResMgr.LoadSprite("bg_pop1_s", 47, 62);
		backSprite = GUIResMgr.LoadSprite("bg_white-box");
		backSprite.Size(Util.WIDTH, Util.HEIGHT);
		backSprite.color = new Color32(0, 0, 0, 200);
		
		googleBtnStyle = new GUIStyle();
		googleBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_146-google");
		googleBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_146-google_pused");
		
		closeBtnStyle = new GUIStyle();
		closeBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_close");
		closeBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_close_pused");
		
		infoTextStyle = new GUIStyle();
		infoTextStyle.alignment = TextAnchor.MiddleCenter;
		infoTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		infoTextStyle.fontSize = 16;
		infoTextStyle.normal.textColor = Color.white;

		btnTextStyle = new GUIStyle();
		btnTextStyle.alignment = TextAnchor.MiddleCenter;
		btnTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		btnTextStyle.fontSize = 18;
		btnTextStyle.normal.textColor = Color.white;
		
		// targetPos takes the y from this rect. The starting y, initPos, is not set here and keeps
		// the base class value.
		region = new Rect(50, 134, bgSprite.width, bgSprite.height);
		targetPos = region.y;		
	}
	
	bool enable_ = false;
	public bool enable { get{ return enable_; } set{ Enable(value); } }
	
	bool enableGUI_= true;
	public bool enableGUI { get{ return enableGUI_; } }
	
	public enum ActionType { NONE, LOGIN, GUEST }

	//===============================================================================
	public void Update()
	{
		if(ProcessMove(20) == Move.CLOSE_END) enable = false;
		
		if(!enable) return;		
	}
	
	//===============================================================================
	public void OnGUI()
	{
		if(!enable)
			return;
		
		EnableGUI();
		GUI.enabled = enableGUI;
		
		backSprite.OnGUI(true);
		
		GUI.BeginGroup(region);
		
		bgSprite.OnGUI(true);
		infoBgSprite.OnGUI(true);
		
		Util.BoldOutlineLabel(infoBgSprite.drawRect, SystemTextInfo.FindSysTextSpec((int)SystemTextInfo.SYSTEX.GOOGLE_GUEST).description,  new Color32(23, 73, 84, 255), infoTextStyle, true);

		// The login call does not close the popup. It stays open until the close button or Esc is
		// used.
		if(GUI.Button(new Rect(117, 204, 146, 72), string.Empty, googleBtnStyle)) 
		{
			GooglePlayGameServiceManager.I.Login();
			AudioMgr.PlaySound("btn-click"); 
		}
		// The label starts at x 166, 49 pixels into the 146-wide button, so the text sits in the
		// button's right part.
		Util.BoldOutlineLabel(new Rect(166, 204, 90, 72), SystemTextInfo.FindSysTextSpec((int)SystemTextInfo.SYSTEX.GOOGLE).description, new Color32(146, 36, 20, 255), btnTextStyle, true);

		if(GUI.Button(new Rect(330, 0, 50, 50), string.Empty, closeBtnStyle) || Main.I.CheckEscKeyUp())
		{
			SetMove(Move.CLOSE);
			AudioMgr.PlaySound("btn-click"); 
		}		
		
		GUI.EndGroup();
	}
	
	//===============================================================================
	void Enable(bool enableDlg)
	{
		SetMove(enableDlg ? Move.OPEN : Move.OPEN_END);
		// Each opening starts from initPos so the slide runs its full distance.
		region.y = initPos;
		enable_ = enableDlg;
		
		if(enable)
		{
			Main.I.AddDlg(this);
		}
		else
		{
			Main.I.SubDlg(this);
		}
	}
	
	//===============================================================================
	void EnableGUI()
	{
		bool enable = true;
		
		if(Main.I.guiWaitDlg.enable) enable = false; 
		else if(Main.I.guiExitDlg.enable) enable = false;
		else if(Main.I.guiFadeOut.enable) enable = false;
		else if(!Main.I.IsEnableGUIDlg(this)) enable = false;
		else if(move != Move.OPEN_END) enable = false;
		
		enableGUI_ = enable;
		
		// Besides computing the input state, this disables the top info bar's buttons on every
		// frame the popup draws.
		Main.I.guiTopInfoDlg.enableBtn = false;
	}
}
