/*
 * Shows a web page in a native WebViewObject placed inside a Unity frame with a title bar, back
 * and close buttons, and an optional check-box bar. Enable(true, ...) stores the URL, caption and
 * callback and starts the open movement. The native view is created only when OnSetMove reports
 * OPEN_END. CloseWebView destroys the native view and starts the close movement, after which
 * Update calls Enable(false); that unregisters the dialog and runs the callback if the box was
 * ticked.
 */
using UnityEngine;

public class GUIWebViewDlg : GUIMoveBaseDlg
{
	public enum ActionType
	{
		NONE,
		CHECK
	}
	
	//---------------------------------------------------------------------------
	
	private static WebViewObject webViewObject = null;

	//---------------------------------------------------------------------------

	private GUISprite		titleSprite;
	private GUISprite		bodySprite;

	private GUISprite		barSprite;
	private GUISprite		checkBoxSprite;
	private GUISprite		checkIconSprite;

	//---------------------------------------------------------------------------

	private GUIStyle		backBtnStyle;
	private GUIStyle		closeBtnStyle;
	

	private GUIStyle		checkTextStyle;

	//---------------------------------------------------------------------------

	bool			enable_;
	string			webURL = string.Empty;
	string			checkText = string.Empty;
	
	ActionType		actionType;
	/// <summary>
	/// A non-null callback shows the check bar and shrinks the web view's bottom margin by the
	/// bar's 40 units.
	/// </summary>
	System.Action	actionCheck;

	//---------------------------------------------------------------------------

	bool			enableGUI_ = true;

	//-------------------
	
	public bool enable
	{
		get { return enable_; }
	}
	
	public bool enableGUI
	{
		get { return enableGUI_; }
	}


	//-------------------
	
	public GUIWebViewDlg()
	{
		titleSprite = GUIResMgr.LoadSprite("img_notice_top02", 0, 0);
		
		bodySprite = GUIResMgr.LoadSprite("bg_white-box", 0, 70);
		bodySprite.Size(480, 650);

		// The bar spans y 680 to 720, the bottom of the 720-tall region, below the body that
		// starts at y 70.
		barSprite = GUIResMgr.LoadSprite("bg_white-box", 0, 680);
		barSprite.Size(480, 40);
		barSprite.color = new Color32(213, 213, 213, 255);

		checkBoxSprite = GUIResMgr.LoadSprite("bg_check-box", 13, 688);
		
		checkIconSprite = GUIResMgr.LoadSprite("icon_check", 8, 680);

		//--------------

		backBtnStyle = new GUIStyle();
		backBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_back");
		backBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_back_pused");

		closeBtnStyle = new GUIStyle();
		closeBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_close");
		closeBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_close_pused");
		

		checkTextStyle = new GUIStyle();
		checkTextStyle.alignment = TextAnchor.MiddleLeft;
		checkTextStyle.font = TextMgr.FindFont("nanumfont");
		checkTextStyle.fontSize = 15;
		checkTextStyle.fontStyle = FontStyle.Bold;
		checkTextStyle.normal.textColor = Color.black;

		//---------------------------------------------------------------------

		region = new Rect(0, 0, 480, 720);
		
		targetPos = region.y;
	}

	//---------------------------------------------------------------------------

	public void Update() 
	{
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

		EnableGUI();

		GUI.enabled = enableGUI;

		GUI.BeginGroup(region);

		bodySprite.OnGUI();
		
		titleSprite.OnGUI();
		
		if(actionCheck != null)
		{
			barSprite.OnGUI();
			checkBoxSprite.OnGUI();
			
			if(actionType == ActionType.CHECK)	checkIconSprite.OnGUI();
			
			// The hit area extends 10 px past each side of the check box. Each click flips
			// actionType between NONE and CHECK.
			if(GUI.Button(new Rect(checkBoxSprite.pos.x - 10, checkBoxSprite.pos.y - 10, checkBoxSprite.width + 20, checkBoxSprite.height + 20), "", GUIStyle.none))
			{
				if(actionType == ActionType.NONE)
				{
					actionType = ActionType.CHECK;
				}
				else
				{
					actionType = ActionType.NONE;
				}
				
				AudioMgr.PlaySound("btn-click", false);
			}
			
			// The return value of this GUI.Button is unused, so only the enlarged box area above
			// toggles the check.
			GUI.Button(new Rect(checkBoxSprite.pos.x + checkBoxSprite.width + 10, checkBoxSprite.pos.y, 100, checkBoxSprite.height), checkText, checkTextStyle);		
		}
		
		// Back or Esc navigates back inside the web view. It does not close the dialog.
		if(GUI.Button(new Rect(15, 6, 50, 50), "", backBtnStyle) || Main.I.CheckEscKeyUp())
		{
			GoBack();
			
			AudioMgr.PlaySound("btn-click", false);
		}
		
		// Only asks the native view through CloseWebViewToUnity. The dialog's own close movement
		// starts in CloseWebView, which this method does not call.
		if(GUI.Button(new Rect(419, 6, 50, 50), "", closeBtnStyle))
		{
			CloseWebViewToUnity();
			
			AudioMgr.PlaySound("btn-click", false);
		}
		
		GUI.EndGroup();
	}

	//---------------------------------------------------------------------------

	protected override void OnSetMove(Move moveState)
	{
		// Creating the view at OPEN_END means it appears only after the open movement finishes,
		// using the URL stored by Enable.
		if(moveState == Move.OPEN_END)
		{
			OpenWebView(webURL);
		}
	}
	
	//-------------------

	void OpenWebView(string url)
	{
		if(webViewObject != null)	return;
		
		webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
		webViewObject.Init(false, false, null);
		
		// Margins are in screen pixels: half the letterbox gap plus design units scaled by
		// ratio.y. For example, with Screen.height 1920, viewRect.height 1800 and ratio.y 2.5, the
		// top margin is 60 + 175 = 235. The bottom margin is 60 + 100 = 160 with the check bar, or
		// 60 without it.
		int topMargin    = (int)((Screen.height - Util.viewRect.height) * 0.5f) + (int)(70 * Util.ratio.y);
		int bottomMargin = 0;
		
		if(actionCheck != null)
		{
			bottomMargin    = (int)((Screen.height - Util.viewRect.height) * 0.5f) + (int)(40 * Util.ratio.y);
		}else{
			bottomMargin    = (int)((Screen.height - Util.viewRect.height) * 0.5f);
		}
		
		webViewObject.SetMargins(0, topMargin, 0, bottomMargin);
		webViewObject.TallenixWebViewCreate(url, 0, topMargin, 0, bottomMargin);
		webViewObject.LoadURL(url);
		
		webViewObject.SetVisibility(true);
	}
	
	/// <summary>
	/// Destroys the GameObject and nulls the static field, so the next open builds a new view.
	/// </summary>
	public void CloseWebView()
	{
		if(webViewObject != null)
		{
			webViewObject.CloseWebView();
			Object.Destroy(webViewObject.gameObject);
			webViewObject = null;
		}
		
		SetMove(Move.CLOSE);
	}
	
	public void CloseWebViewToUnity()
	{
		if(webViewObject != null)	webViewObject.CloseWebViewToUnity();
	}
	
	//-------------------
	
	void GoBack()
	{
		if(webViewObject != null)	webViewObject.GoBack();
	}
	
	//-------------------
	
	public void Enable(bool enableDlg) { Enable(enableDlg, string.Empty, string.Empty, null); }
	
	public void Enable(bool enableDlg, string url) { Enable(enableDlg, url, string.Empty, null); }
	
	/// <summary>
	/// Opening resets the check to NONE. Closing runs actCheck only if the box was ticked, then
	/// clears the check state and the callback. Disabling does not touch webViewObject; only
	/// CloseWebView destroys it.
	/// </summary>
	public void Enable(bool enableDlg, string url, string msg, System.Action actCheck)
	{
		SetMove(enableDlg ? Move.OPEN : Move.CLOSE);
		
		region.y = initPos;

		enable_ = enableDlg;
		
		if(enable)
		{
			actionType = ActionType.NONE;
			actionCheck = actCheck;
			
			checkText = msg;
			
			webURL = url;
			
			Main.I.AddDlg(this);
		}
		else
		{
			Main.I.SubDlg(this);
			
			if(actionType == ActionType.CHECK)
			{
				if(actionCheck != null)
				{
					actionCheck();
				}
			}
			
			actionType = ActionType.NONE;
			actionCheck = null;
		}
	}

	//---------------------------------------------------------------------------

	void EnableGUI()
	{
		bool	enable = true;
		
		if(Main.I.guiWaitDlg.enable)			enable = false;
		else if(Main.I.guiExitDlg.enable)		enable = false;
		else if(Main.I.guiFadeOut.enable)		enable = false;
		
		else if(!Main.I.IsEnableGUIDlg(this))	enable = false;
		else if(move != Move.OPEN_END)			enable = false;
		
		
		enableGUI_ = enable;
	}
	
	//---------------------------------------------------------------------------
}
