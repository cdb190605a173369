/*
 * Shows a tab of two buttons that opens the Google Play Games leaderboard and achievements
 * screens. It works the same way as the friend tab: it unfolds upward from y 640 to 547, its
 * background height and button rects are scaled by the fraction of the move completed, and a click
 * anywhere else or Esc starts the closing move. Update switches it off when that move reaches
 * CLOSE_END.
 */
using UnityEngine;

public class GUIGooglePlayGameDlg : GUIMoveBaseDlg
{
	GUISprite bgSprite;
	
	GUIStyle leaderboardBtnStyle;
	GUIStyle achievementsBtnStyle;
	
	public GUIGooglePlayGameDlg()
	{
		bgSprite = GUIResMgr.LoadSprite("bg_tap");
		
		leaderboardBtnStyle = new GUIStyle();
		leaderboardBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_best");
		leaderboardBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_best_pused");
		
		achievementsBtnStyle = new GUIStyle();
		achievementsBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_achievement");
		achievementsBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_achievement_pused");
		
		// Sits at x 332 on the same row as the friend tab at x 179.
		region = new Rect(332, 547, bgSprite.width, bgSprite.height+20);
		targetPos = region.y;
		initPos = 640;
		
		moveTimeValue = 0.5f;
	}
	
	bool enable_ = false;
	public bool enable { get{ return enable_; } set{ Enable(value); } }
	
	bool enableGUI_= true;
	public bool enableGUI { get{ return enableGUI_; } }
	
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
		
		GUI.BeginGroup(region);
		
		// For example, at y 570.25 the ratio is 69.75 / 93 = 0.75, so the buttons are 37.5 pixels
		// tall at y 10.5.
		float ratio = (initPos-region.y)/(initPos-targetPos);
		bgSprite.height = bgSprite.texHeight*ratio;
		bgSprite.OnGUI(true);
		
		if(GUI.Button(new Rect(12, 14*ratio, 50, 50*ratio), string.Empty, leaderboardBtnStyle)) 
		{ 
			GooglePlayGameServiceManager.I.ShowLeaderboad();
			AudioMgr.PlaySound("btn-click"); 
		}
		
		if(GUI.Button(new Rect(78, 14*ratio, 50, 50*ratio), string.Empty, achievementsBtnStyle)) 
		{
			GooglePlayGameServiceManager.I.ShowAchievements();
			AudioMgr.PlaySound("btn-click"); 
		}
		
		GUI.EndGroup();
		
		// Handled after the group, so a click on a tab button is processed first. Any other click
		// closes the tab.
		if(GUI.Button(new Rect(0, 0, Util.WIDTH, Util.HEIGHT), string.Empty, GUIStyle.none) || Main.I.CheckEscKeyUp())
		{
			SetMove(Move.CLOSE);
		}
	}
	
	//===============================================================================
	void Enable(bool enableDlg)
	{
		SetMove(enableDlg ? Move.OPEN : Move.OPEN_END);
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
		
		// Keeps the top info bar's buttons disabled while this tab is showing.
		Main.I.guiTopInfoDlg.enableBtn = false;
	}
}
