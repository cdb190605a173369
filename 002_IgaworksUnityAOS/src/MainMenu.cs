using UnityEngine;

/// <summary>
/// The main menu: the rank tab between the top info bar and the bottom icon bar, the ready button
/// that leads to the store, and the roulette button. While nothing else is up it also shows the
/// announcement and then the notifications the login chain queued, one at a time.
/// </summary>
public class MainMenu
{
	/// <summary>
	/// Text id of a notification is this plus its Main.NotificationType.
	/// </summary>
	const int NOTIFICATION_TEXT_ID = 165;

	public GUIRankTabDlg guiRankTabDlg;

	private GUISprite bgSprite;
	private GUISprite readyTextSprite;
	private GUISprite rouletteSprite;
	private GUISprite rouletteEventSprite;
	private GUISprite rouletteNumSprite;
	private GUIStyle readyBtnStyle;
	private GUIStyle rouletteNumTextStyle;
	private bool enableGUI_ = true;

	public MainMenu()
	{
		// Main fills the rank lists during the login chain, so the rank tab is made here. The bars
		// and the shared dialogs are made after this, so only Update and OnGUI use them.
		guiRankTabDlg = new GUIRankTabDlg();

		bgSprite = GUIResMgr.LoadSprite("img_main_02", 0, 0);
		readyTextSprite = GUIResMgr.LoadSprite("text_ready", 161, 536);
		readyBtnStyle = new GUIStyle();
		readyBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_ready");
		readyBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_ready_pused");

		// The roulette button sits left of the ready button: the event art, an "on" mark while an
		// event runs, and a badge with the player's roulette count.
		rouletteSprite = GUIResMgr.LoadSprite("fx_event", 17, 512);
		rouletteSprite.PlayAnim("fx_event-anim");
		rouletteEventSprite = GUIResMgr.LoadSprite("effect_event-on", 45, 596);
		rouletteEventSprite.PlayAnim("effect_event-on-anim");
		rouletteNumSprite = GUIResMgr.LoadSprite("bg_roulette-num", 99, 512);

		rouletteNumTextStyle = new GUIStyle();
		rouletteNumTextStyle.alignment = TextAnchor.MiddleCenter;
		rouletteNumTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		rouletteNumTextStyle.fontSize = 14;
		rouletteNumTextStyle.normal.textColor = Color.white;
	}

	public void SetInternational()
	{
		guiRankTabDlg.SetInternational();
	}

	public void Update()
	{
		ShowPopup();

		rouletteSprite.Update();
		rouletteEventSprite.Update();

		guiRankTabDlg.Update();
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

	public void OnGUI()
	{
		// This must run before GUI.enabled is read, so that this frame's blocking state applies to
		// every control drawn below.
		EnableGUI();
		GUI.enabled = enableGUI_;
		bgSprite.OnGUI(true);
		guiRankTabDlg.OnGUI();

		// The rank tab sets GUI.enabled itself, so it is set again for the buttons below.
		GUI.enabled = enableGUI_;
		if (GUI.Button(new Rect(161, 536, 158, 92), string.Empty, readyBtnStyle)) {
			Main.I.SendCS_SALE_EVENT_INFO_REQ();
			Main.I.store.SetBaseTap(Store.Tap.ITEM);
			AudioMgr.PlaySound("btn-click", false);
		}
		readyTextSprite.OnGUI(true);

		if (GUI.Button(new Rect(17, 512, 128, 128), string.Empty, GUIStyle.none)) {
			Main.I.guiRouletteEventDlg.Init();
			Main.I.SendCS_ROULETTE_OPEN_REQ();
			AudioMgr.PlaySound("btn-click", false);
		}
		rouletteSprite.OnGUI(true);
		if (Main.I.guiRouletteEventDlg.eventFlag == 1) {
			rouletteEventSprite.OnGUI(true);
		}
		if (Main.I.user.GetRoulette() > 0) {
			rouletteNumSprite.OnGUI(true);
			GUI.Label(rouletteNumSprite.drawRect, Main.I.user.GetRoulette().ToString(), rouletteNumTextStyle);
		}

		Main.I.guiBottomIconBarDlg.OnGUI();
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
	/// While no shared window or dialog is up, the announcement comes first, then each queued
	/// notification in an OK box. The box is a dialog, so the next one waits until it is closed.
	/// </summary>
	private void ShowPopup()
	{
		if (Main.I.guiWaitDlg.enable || Main.I.guiExitDlg.enable || Main.I.guiFadeOut.enable || Main.I.GetDlgCount() > 0) {
			return;
		}

		if (Main.I.flagData.showAnnouncementDlg == 1) {
			Main.I.ShowAnnouncement(true);
			Main.I.flagData.showAnnouncementDlg = 0;
			return;
		}

		Main.NotificationType notification = Main.I.GetNotification();
		if (notification != Main.NotificationType.NONE) {
			Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(NOTIFICATION_TEXT_ID + (int)notification).description);
		}
	}

	private void EnableGUI()
	{
		// Input is blocked while the wait, exit or fade-out window is shown, or while any dialog
		// is counted by GetDlgCount.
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
		guiRankTabDlg.enableGUI = enableGUI;
		// Open dialogs clear the top info buttons every frame; the screen sets them back.
		Main.I.guiTopInfoDlg.enableBtn = true;
		Main.I.guiBottomIconBarDlg.enableGUI = enableGUI;
	}
}
