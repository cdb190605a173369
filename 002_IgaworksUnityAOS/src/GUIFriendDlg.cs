/*
 * Shows a small tab that unfolds upward from below, with two invite buttons. The Facebook button
 * sends an invite when logged in and otherwise starts a login. The KakaoTalk button passes a fixed
 * message and two store links to the Android side. Base-class movement brings region.y from
 * initPos 640 to 547, and OnGUI scales the tab's height by how far it has travelled. A click
 * anywhere, or Esc, starts the closing move, and Update turns the tab off at CLOSE_END.
 */
using UnityEngine;

public class GUIFriendDlg : GUIMoveBaseDlg
{
	GUISprite bgSprite;

	GUIStyle facebookBtnStyle;
	GUIStyle kakaoBtnStyle;
	GUIStyle infoTextStyle;

	public GUIFriendDlg()
	{
		bgSprite = GUIResMgr.LoadSprite("bg_tap");

		facebookBtnStyle = new GUIStyle();
		facebookBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_facebook");
		facebookBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_facebook_pused");
		
		kakaoBtnStyle = new GUIStyle();
		kakaoBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_kakao");
		kakaoBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_kakao_pused");

		infoTextStyle = new GUIStyle();
		infoTextStyle.alignment = TextAnchor.MiddleCenter;
		infoTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		infoTextStyle.fontSize = 16;
		infoTextStyle.normal.textColor = Color.white;

		// The region is 20 pixels taller than the background texture.
		region = new Rect(179, 547, bgSprite.width, bgSprite.height+20);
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

		if(!enable)
			return;
	}
	
//===============================================================================
	public void OnGUI()
	{
		if(!enable)
			return;
		
		EnableGUI();
		GUI.enabled = enableGUI;

		GUI.BeginGroup(region);
		
		// ratio is 0 when y is 640 and 1 when y is 547. For example, at y 593.5 it is 46.5 / 93 =
		// 0.5, so the background and buttons are drawn at half height.
		float ratio = (initPos-region.y)/(initPos-targetPos);
		bgSprite.height = bgSprite.texHeight*ratio;
		bgSprite.OnGUI(true);


		if(GUI.Button(new Rect(12, 14*ratio, 50, 50*ratio), string.Empty, facebookBtnStyle)) 
		{ 
			if(FacebookManager.I.isLogin == true)
			{
				FacebookManager.I.InvitationFriend(SystemTextInfo.FindSysTextSpec((int)SystemTextInfo.SYSTEX.INVITATION_FRIEND).description);
			}
			else
			{
				FacebookManager.I.Login();
			}

			AudioMgr.PlaySound("btn-click"); 
		}
		if(GUI.Button(new Rect(78, 14*ratio, 50, 50*ratio), string.Empty, kakaoBtnStyle)) 
		{
			AndroidManager.I.Call("KaKaoTalk_SendAppLink", "우주최강 코믹쇼! 라바!! 이제 게임으로 같이 즐겨요~!", "https://itunes.apple.com/app/id000000000?mt=8", "https://play.google.com/store/apps/details?id=com.example.larvalink");
			AudioMgr.PlaySound("btn-click"); 
		}

		GUI.EndGroup();

		// This invisible full-screen button is handled after the group, so a click that the tab
		// buttons don't take closes the tab.
		if(GUI.Button(new Rect(0, 0, Util.WIDTH, Util.HEIGHT), string.Empty, GUIStyle.none) || Main.I.CheckEscKeyUp())
		{
			SetMove(Move.CLOSE);
		}
	}

	//===============================================================================
	void Enable(bool enableDlg)
	{
		SetMove(enableDlg ? Move.OPEN : Move.OPEN_END);
		// Starts the unfold from y 640 every time the tab opens.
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
		
		// Keeps the top info bar's buttons disabled on every frame this tab draws.
		Main.I.guiTopInfoDlg.enableBtn = false;
	}
}
