/*
 * Draws the top status bar: cash and coin totals, the experience gauge, the level badge and two
 * shop buttons, plus candy and coin sparkles fired at random intervals. Update drives only the
 * sparkles. OnGUI first recomputes enableGUI_ through EnableGUI, which starts from enableBtn and
 * is forced off while a wait, exit, fade, message box or web view dialog is showing or a shop
 * dialog is sliding. That value then sets GUI.enabled for the controls.
 */
using UnityEngine;

public class GUITopInfoDlg
{
	RandomPlayEffect	candyEffect;
	RandomPlayEffect	coinEffect;
	GUISprite		bgSprite;
	GUISprite		expGaugeSprite;
	GUISprite		levelIconSprite;
	GUISprite		candyEffectSprite;
	GUISprite		coinEffectSprite;
	GUIStyle		purchaseBtnStyle;
	GUIStyle		numberTextStyle;
	GUIStyle		levelTextStyle;
	Rect			region;

	bool	enable_ = true;
	bool	enableBtn_ = true;		// 블록의 클릭을 방지
	bool	enableGUI_ = true;		// 액션을 방지할 때는 false

	public GUITopInfoDlg()
	{
		candyEffect = new RandomPlayEffect(2.0f, 5.0f);
		coinEffect = new RandomPlayEffect(2.0f, 5.0f);

		bgSprite = GUIResMgr.LoadSprite("bg_top", 0, 0);
		expGaugeSprite = GUIResMgr.LoadSprite("img_bar-exp", 349, 8);
		levelIconSprite = GUIResMgr.LoadSprite("icon_lv", 0, 0);
		candyEffectSprite = GUIResMgr.LoadSprite("fx_candy", 0, 2);
		coinEffectSprite = GUIResMgr.LoadSprite("fx_coin", 141, 2);
		purchaseBtnStyle = new GUIStyle();
		purchaseBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_plus");
		purchaseBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_plus_pused");
		numberTextStyle = new GUIStyle();
		numberTextStyle.alignment = TextAnchor.MiddleCenter;
		numberTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		numberTextStyle.fontSize = 16;
		numberTextStyle.normal.textColor = Color.white;
		levelTextStyle = new GUIStyle();
		levelTextStyle.alignment = TextAnchor.MiddleCenter;
		levelTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		levelTextStyle.fontSize = 16;
		levelTextStyle.normal.textColor = new Color32(255, 234, 0, 255);

		region = new Rect(15, 18, bgSprite.width, bgSprite.height);
	}

	public bool enable
	{
	    get { return enable_; }
	    set { enable_ = value; }
	}
	public bool enableBtn
	{
	    get { return enableBtn_; }
	    set { enableBtn_ = value; }
	}

	public bool enableGUI
	{
	    get { return enableGUI_; }
	}

	public void Update()
	{		
		if(!enable) {
			return;
		}

		// An anim starts on a frame when the RandomPlayEffect's Update returns true; the sprite
		// itself is updated on every frame so that a running anim keeps going.
		if(candyEffect.Update()) {
			candyEffectSprite.PlayAnim("fx_candy-anim");
		}
		candyEffectSprite.Update();

		if(coinEffect.Update()) {
			coinEffectSprite.PlayAnim("fx_coin-anim");
		}
		coinEffectSprite.Update();
	}

	public void OnGUI()
	{
		if(!enable) {
			return;
		}

		EnableGUI();
		GUI.enabled = enableGUI;
		GUI.BeginGroup(region);
		bgSprite.OnGUI(true);
		
		// 캔디
		Util.BoldOutlineLabel(new Rect(41, 0, 53, 42),
			Main.I.user.GetCash().ToString("#,##0"), Color.black, numberTextStyle, true);
		if(candyEffectSprite.IsPlayAnim()) {
			candyEffectSprite.OnGUI(true);
		}

		// 코인
		Util.BoldOutlineLabel(new Rect(180, 0, 93, 42),
			Main.I.user.GetCoin().ToString("#,##0"), Color.black, numberTextStyle, true);
		if(coinEffectSprite.IsPlayAnim()) {
			coinEffectSprite.OnGUI(true);
		}

		// 경험치
		int expPercent = GetExpPercent();
		if(expPercent > 0) {
			// The gauge is 100 pixels long: its width equals expPercent and the clip rect starts
			// at the remainder, so 37% gives width 37 and clip x 63.
			float expGaugeWidth = 100.0f * expPercent / 100.0f;
			expGaugeSprite.width = expGaugeWidth;
			expGaugeSprite.clipRect = new Rect(100.0f - expGaugeWidth, 0, expGaugeWidth, 27);
			expGaugeSprite.OnGUI(true);
		}
		Util.BoldOutlineLabel(new Rect(349, 8, 100, 27),
			expPercent.ToString() + "%", Color.black, numberTextStyle, true);

		// 상점 버튼
		GUI.enabled = !Main.I.guiCandyShopDlg.enable ? enableGUI : false;
		if(Util.Button(new Rect(94, 2, 38, 38), string.Empty, purchaseBtnStyle, enableBtn)) {
			// The candy button sends a request through Main instead of opening a dialog, while the
			// coin button opens the coin shop directly.
			Main.I.SendCS_PURCHASE_CASH_OPEN_REQ();
			AudioMgr.PlaySound("btn-click", false);
		}
		GUI.enabled = enableGUI;

		GUI.enabled = !Main.I.guiCoinShopDlg.enable ? enableGUI : false;
		if(Util.Button(new Rect(273, 2, 38, 38), string.Empty, purchaseBtnStyle, enableBtn)) {
			Main.I.guiCoinShopDlg.enable = true;
			AudioMgr.PlaySound("btn-click", false);
		}
		GUI.enabled = enableGUI;

		GUI.EndGroup();

		// 레벨
		GUI.BeginGroup(new Rect(region.x + 316, region.y - 5, levelIconSprite.width, levelIconSprite.height));
		levelIconSprite.OnGUI(true);
		Util.BoldOutlineLabel(new Rect(11, 12, 27, 27),
			Main.I.user.GetLevel().ToString(), new Color32(57, 39, 1, 255), levelTextStyle, true);
		GUI.EndGroup();
	}

	private int GetExpPercent()
	{
		int percent = 0;
		int level = Main.I.user.GetLevel();
		uint exp = Main.I.user.exp_;
		// At or above Util.MAX_LEVEL the gauge is full; otherwise it is exp over the next level's
		// needExp, truncated, so 45 of 120 gives 37.
		if(level >= Util.MAX_LEVEL) {
			percent = 100;
		} else {
			int nextLevel = level + 1;
			LevelInfo.LevelSpec levelSpec = LevelInfo.FindLevelSpec(nextLevel);
			percent = (int)((float)exp * 100.0f / (float)levelSpec.needExp);
		}
		return percent;
	}

	private void EnableGUI()
	{
		// Because this starts from enableBtn, clearing enableBtn also turns off all the bar's
		// controls.
		bool enable = enableBtn;

		// 강제 제한
		if(Main.I.guiWaitDlg.enable) {
			enable = false;
		} else if(Main.I.guiExitDlg.enable) {
			enable = false;
		} else if(Main.I.guiFadeOut.enable) {
			enable = false;
		} else if(Main.I.guiMessageBoxDlg.enable) {
			enable = false;
		} else if(Main.I.guiWebViewDlg.enable) {
			enable = false;
		} else if(Main.I.guiCandyShopDlg.move == GUIMoveBaseDlg.Move.OPEN ||
			Main.I.guiCandyShopDlg.move == GUIMoveBaseDlg.Move.CLOSE) {
			enable = false;
		} else if(Main.I.guiCoinShopDlg.move == GUIMoveBaseDlg.Move.OPEN ||
			Main.I.guiCoinShopDlg.move == GUIMoveBaseDlg.Move.CLOSE) {
			enable = false;
		} else if(Main.I.guiAvatarShopDlg.move == GUIMoveBaseDlg.Move.OPEN ||
			Main.I.guiAvatarShopDlg.move == GUIMoveBaseDlg.Move.CLOSE) {
			enable = false;
		}

		enableGUI_ = enable;
	}
}
