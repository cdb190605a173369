/*
 * Runs the lobby screen. It owns the upgrade, item and avatar tab dialogs and a free-avatar
 * dialog, and each frame it passes Update and OnGUI to them and to the shared dialogs held on
 * Main.I. OnGUI first works out whether input is allowed and pushes that flag to the dialogs
 * before anything is drawn. Init resets the spent-coin and spent-candy counters and opens the tab
 * stored by SetBaseTap. The start button either shows the free-avatar dialog or goes through
 * StartGame.
 */
using UnityEngine;

public class Store 
{
	public enum Tap
	{
		UPGRADE,
		ITEM,
		AVATAR,
	}
	
	private GUIUpgradeDlg guiUpgradeDlg;
	private GUIItemShopDlg guiItemShopDlg;
	private GUIAvatarDlg guiAvatarDlg;
	private GUIFreeAvatarDlg guiFreeAvatarDlg;
	private GUISprite bgSprite;
	private GUISprite startTextSprite;
	private GUIStyle startBtnStyle;
	private int spentCoin_;
	private int spentCandy_;
	/// <summary>
	/// currentTap records the last SetTap call. baseTap is the tab that Init reopens, and it
	/// changes only through SetBaseTap.
	/// </summary>
	private Tap currentTap = Tap.ITEM;
	private Tap baseTap = Tap.ITEM;
	private bool enableGUI_ = true;
	
	public Store()
	{
		guiUpgradeDlg = new GUIUpgradeDlg();
		guiItemShopDlg = new GUIItemShopDlg();
		guiAvatarDlg = new GUIAvatarDlg();
		guiFreeAvatarDlg = new GUIFreeAvatarDlg();
        bgSprite = GUIResMgr.LoadSprite("img_main_02", 0, 0);
        startTextSprite = GUIResMgr.LoadSprite("text_start", 161, 536);
		startBtnStyle = new GUIStyle();
		startBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_ready");
		startBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_ready_pused");
    }
	
	public int spentCoin 
	{
		get {
			return spentCoin_;
		}
	}
	
	public int spentCandy
	{
		get {
			return spentCandy_;
		}
	}
	
	public bool enableGUI
	{
		get {
			return enableGUI_;
		}	
	}
	
	public void SetInternational()
	{
		guiUpgradeDlg.SetInternational();
		guiItemShopDlg.SetInternational();
		guiAvatarDlg.SetInternational();
		guiFreeAvatarDlg.SetInternational();
	}
	
	public void Update()
	{
		guiUpgradeDlg.Update();
		guiItemShopDlg.Update();
		guiAvatarDlg.Update();
		guiFreeAvatarDlg.Update();
        Main.I.guiBottomIconBarDlg.Update();
    	Main.I.guiProfileDlg.Update();		
        Main.I.guiMailDlg.Update();
        Main.I.guiFriendDlg.Update();
        Main.I.guiOptionDlg.Update();
        Main.I.guiGooglePlayGameDlg.Update();
        Main.I.guiTutorialDlg.Update();
        Main.I.guiGoogleLoginDlg.Update();
        Main.I.guiAvatarShopDlg.Update();
        Main.I.guiCoinShopDlg.Update();
        Main.I.guiCandyShopDlg.Update();
        Main.I.guiTopInfoDlg.Update();
	}
	
	/// <summary>
	/// Immediate-mode GUI draws later calls over earlier ones, so the background goes first and the
	/// shared Main.I dialogs go last, where they sit above the store.
	/// </summary>
	public void OnGUI()
	{
		// This must run before GUI.enabled is set, so the start button and tab dialogs are
		// disabled in the same frame a blocking dialog appears.
		EnableGUI();
		GUI.enabled = enableGUI;
        bgSprite.OnGUI(true);
		guiUpgradeDlg.OnGUI();
		guiItemShopDlg.OnGUI();
		guiAvatarDlg.OnGUI();
		// The button and startTextSprite share a position, and the sprite is drawn right after, so
		// the label appears over the button texture.
		if (GUI.Button(new Rect(161, 536, 158, 92), string.Empty, startBtnStyle)) {
			// When the free-avatar dialog reports it can be shown, the click opens it instead of
			// starting the game. The click sound plays in both cases.
			if (guiFreeAvatarDlg.CheckEnable()) {
				guiFreeAvatarDlg.enable = true;
			}else {
				StartGame();
			}
			AudioMgr.PlaySound("btn-click", false);
		}
        startTextSprite.OnGUI(true);
        Main.I.guiBottomIconBarDlg.OnGUI();
		guiFreeAvatarDlg.OnGUI();
		Main.I.guiProfileDlg.OnGUI();
        Main.I.guiMailDlg.OnGUI();
        Main.I.guiFriendDlg.OnGUI();
        Main.I.guiOptionDlg.OnGUI();
        Main.I.guiGooglePlayGameDlg.OnGUI();
        Main.I.guiTutorialDlg.OnGUI();
        Main.I.guiGoogleLoginDlg.OnGUI();
        Main.I.guiAvatarShopDlg.OnGUI();
        Main.I.guiCoinShopDlg.OnGUI();
        Main.I.guiCandyShopDlg.OnGUI();
        Main.I.guiTopInfoDlg.OnGUI();
    }
    
    /// <summary>
    /// The spent counters are not clamped, so subtracting more than was added leaves them negative.
    /// Init is the only reset.
    /// </summary>
    public void AddSpentCoin(int add)
    {
        spentCoin_ += add;
    }
    
    public void SubSpentCoin(int sub)
    {
        spentCoin_ -= sub;
    }
    
    public void AddSpentCandy(int add)
    {
    	spentCandy_ += add;	
    }
    
    public void SubSpentCandy(int sub)
    {
    	spentCandy_ -= sub;
    }
    
    /// <summary>
    /// Exactly one of the three tab dialogs is left enabled. The free-avatar dialog is not touched,
    /// and a value outside the enum changes no flags.
    /// </summary>
    public void SetTap(Tap tap)
    {
    	currentTap = tap;
    	switch (currentTap) {
    		case Tap.UPGRADE:
				guiUpgradeDlg.enable = true;
		    	guiItemShopDlg.enable = false;
		    	guiAvatarDlg.enable = false;
		    	break;
    		case Tap.ITEM:
		    	guiUpgradeDlg.enable = false;
		    	guiItemShopDlg.enable = true;
		    	guiAvatarDlg.enable = false;
		    	break;
		    case Tap.AVATAR:
		    	guiUpgradeDlg.enable = false;
		    	guiItemShopDlg.enable = false;
		    	guiAvatarDlg.enable = true;
				break;
    	}
    }
    
    public void Init()
    {
    	spentCoin_ = 0;
    	spentCandy_ = 0;
    	
    	guiUpgradeDlg.Init();
    	guiItemShopDlg.Init();
    	guiAvatarDlg.Init();
    	
    	SetTap(baseTap);	
    	
    	AudioMgr.PlayMusic("main-bgm");
    }
    
    public void Cleanup()
    {
    	guiItemShopDlg.RestoreMoney();
    	guiAvatarDlg.ChangeAvatar(0);	
    }
    
    public void StartGame()
    {
    	// The start request is sent only when ChangeAvatar(1) returns false. A true result sends
    	// nothing here.
    	if (guiAvatarDlg.ChangeAvatar(1) == false) {
			Main.I.SendCS_START_GAME_REQ();
    	}
    }
    
    public void RefreshInfo()
    {
    	guiUpgradeDlg.RefreshInfo();
    	guiItemShopDlg.RefreshInfo();
    	guiAvatarDlg.RefreshInfo();
    }
    
    public void SetBaseTap(Tap base_tap)
    {
    	baseTap = base_tap;	
    }
    
    private void EnableGUI()
    {
    	// Input is blocked if the wait, exit or fade-out dialog is enabled, or if Main.I counts
    	// any open dialog. Otherwise it stays on.
    	bool enableGUI = true;
    	if (Main.I.guiWaitDlg.enable) {
    		enableGUI = false;
    	}else if (Main.I.guiExitDlg.enable) {
    		enableGUI = false;
    	}else if (Main.I.guiFadeOut.enable) {
    		enableGUI = false;
    	}else if (Main.I.GetDlgCount() > 0) {
    		enableGUI = false;
    	}
    	enableGUI_ = enableGUI;
    	guiUpgradeDlg.enableGUI = enableGUI;
    	guiItemShopDlg.enableGUI = enableGUI;
    	guiAvatarDlg.enableGUI = enableGUI;
        // The top info buttons are enabled on every call, whatever the computed flag is.
        Main.I.guiTopInfoDlg.enableBtn = true;
        Main.I.guiBottomIconBarDlg.enableGUI = enableGUI;
    }

}
