/*
 * Shows a modal purchase offer for the last-fever item over a dimmed screen, with the week best
 * and current total scores, a price button and a close button. Setting enable to true fills in the
 * scores and price, registers the dialog with Main.I and starts the open movement. Update advances
 * the movement and clears enable when the close movement ends. A purchase is only recorded as a
 * flag when the button is pressed with enough cash. The item is used in OnSetMove once closing
 * finishes, so the closing movement plays first.
 */
using UnityEngine;

public class GUILastFeverDlg : GUIMoveBaseDlg
{
	GUISprite bgSprite;
	GUISprite scoreBgSprite;
	GUISprite titleSprite;
	GUISprite imgSprite;
	GUISprite scoreIconSprite;
	GUISprite candyIconSprite;
	GUISprite saleSignSprite;
	GUISprite backSprite;

	GUIStyle	purchaseBtnStyle;
	GUIStyle	closeBtnStyle;

	GUIStyle	infoTextStyle;
	GUIStyle	scoreNameTextStyle;
	GUIStyle	scoreTextStyle;
	GUIStyle	scoreShadowTextStyle;
	GUIStyle	priceTextStyle;
	GUIStyle	saleTextStyle;

	string		bestScore = string.Empty;
	string		totalScore = string.Empty;
	int			price;

	/// <summary>
	/// Set only by a purchase press with enough cash, and cleared by close, Esc or reopening; it is
	/// read when the close movement ends.
	/// </summary>
	bool		purchase;
	
	bool		enable_ = false;
	bool		enableGUI_ = true;
	
	public GUILastFeverDlg()
	{
		bgSprite = GUIResMgr.LoadSprite("bg_pop0", 0, 0);

		scoreBgSprite = GUIResMgr.LoadSprite("bg_record", 0, 0);
		// icon
		imgSprite = GUIResMgr.LoadSprite("img_pop_last-fever", 0, 0);
		scoreIconSprite = GUIResMgr.LoadSprite("icon_record", 0, 0);
		candyIconSprite = GUIResMgr.LoadSprite("icon_candy", 130, 385);
		saleSignSprite = GUIResMgr.LoadSprite("img_sale", 3, 204);

		// back
		backSprite = GUIResMgr.LoadSprite("bg_white-box", 0, 0);
		// Stretched over the whole screen and tinted black at alpha 200 of 255, it dims everything
		// behind the dialog; it is drawn before BeginGroup, so its coordinates stay in screen
		// space.
		backSprite.Size(Util.WIDTH, Util.HEIGHT);
		backSprite.color = new Color32(0, 0, 0, 200);

		purchaseBtnStyle = new GUIStyle();
		purchaseBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_146-yellow");
		purchaseBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_146-yellow_pused");

		closeBtnStyle = new GUIStyle();
		closeBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_close");
		closeBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_close_pused");

		// text
		infoTextStyle = new GUIStyle ();
		infoTextStyle.alignment = TextAnchor.MiddleCenter;
		infoTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		infoTextStyle.fontSize = 14;
		infoTextStyle.normal.textColor = Color.white;
		infoTextStyle.wordWrap = true;
		infoTextStyle.clipping = TextClipping.Clip;
		
		scoreNameTextStyle = new GUIStyle ();
		scoreNameTextStyle.alignment = TextAnchor.UpperLeft;
		scoreNameTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		scoreNameTextStyle.fontSize = 12;
		scoreNameTextStyle.normal.textColor = new Color32(14, 64, 74, 255);

		scoreTextStyle = new GUIStyle ();
		scoreTextStyle.alignment = TextAnchor.MiddleCenter;
		scoreTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		scoreTextStyle.fontSize = 20;
		scoreTextStyle.normal.textColor = new Color32(38, 38, 38, 255);

		scoreShadowTextStyle = new GUIStyle ();
		scoreShadowTextStyle.alignment = TextAnchor.MiddleCenter;
		scoreShadowTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		scoreShadowTextStyle.fontSize = 20;
		scoreShadowTextStyle.normal.textColor = new Color32(180, 180, 180, 255);

		priceTextStyle = new GUIStyle();
		priceTextStyle.alignment = TextAnchor.MiddleCenter;
		priceTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		priceTextStyle.fontSize = 24;
		priceTextStyle.normal.textColor = Color.white;

		saleTextStyle = new GUIStyle();
		saleTextStyle.alignment = TextAnchor.MiddleCenter;
		saleTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		saleTextStyle.fontSize = 16;
		saleTextStyle.normal.textColor = Color.white;

		// Everything drawn between BeginGroup and EndGroup uses coordinates relative to this rect,
		// so changing region.y slides the whole dialog.
		region = new Rect(50, 134, bgSprite.width, bgSprite.height + 200);
		targetPos = region.y;
		
		SetInternational ();
	}
	public bool enable {
		get { return enable_; }
		// Assigning runs Enable, which also starts the open or close movement and adds or removes
		// the dialog with Main.I.
		set { Enable (value); }
	}
	public bool enableGUI {
		get { return enableGUI_; }
	}
	public void SetInternational()
	{
		titleSprite = GUIResMgr.LoadSprite("tittle_pop(" + Main.I.optionData.languageCode + ")", 60, 18);
		titleSprite.SetImgIndex (4);
	}
	
	public void Update ()
	{
		// When the close movement ends the dialog turns itself off, which removes it from Main.I.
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
		
		EnableGUI ();
		
		// With GUI.enabled false the buttons below still draw but ignore clicks.
		GUI.enabled = enableGUI;
		
		backSprite.OnGUI(true);
		
		GUI.BeginGroup (region);
		
		bgSprite.OnGUI (true);
		titleSprite.OnGUI (true);
		imgSprite.OnGUI(true);

		// record
		scoreBgSprite.Move (0, 306);
		scoreBgSprite.OnGUI (true);
		
		scoreIconSprite.SetImgIndex (0);
		scoreIconSprite.Move (scoreBgSprite.pos.x + 2, scoreBgSprite.pos.y);
		scoreIconSprite.OnGUI (true);
		
		GUI.Label (new Rect (scoreBgSprite.pos.x + 42, scoreBgSprite.pos.y, 115, 20), 
		           "Best Score", scoreNameTextStyle);
		// The grey copy is drawn 3 pixels below the main label and before it, so it shows as a
		// shadow under the outlined score.
		GUI.Label (new Rect (scoreBgSprite.pos.x, scoreBgSprite.pos.y + 23, scoreBgSprite.width, 40), bestScore, scoreShadowTextStyle);
		Util.BoldOutlineLabel (new Rect (scoreBgSprite.pos.x, scoreBgSprite.pos.y + 20, scoreBgSprite.width, 40), bestScore, Color.white, scoreTextStyle, true);

		// total
		scoreBgSprite.Move (210, 306);
		scoreBgSprite.OnGUI (true);
		
		scoreIconSprite.SetImgIndex (5);
		scoreIconSprite.Move (scoreBgSprite.pos.x + 2, scoreBgSprite.pos.y);
		scoreIconSprite.OnGUI (true);
		
		GUI.Label (new Rect (scoreBgSprite.pos.x + 42, scoreBgSprite.pos.y, 115, 20), 
		           "Total Score", scoreNameTextStyle);
		GUI.Label (new Rect (scoreBgSprite.pos.x, scoreBgSprite.pos.y + 23, scoreBgSprite.width, 40), totalScore, scoreShadowTextStyle);
		Util.BoldOutlineLabel (new Rect (scoreBgSprite.pos.x, scoreBgSprite.pos.y + 20, scoreBgSprite.width, 40), totalScore, Color.white, scoreTextStyle, true);

		// purchase
		if (GUI.Button (new Rect (117, 374, 146, 72), string.Empty, purchaseBtnStyle)) {
			// Cash equal to the price is enough, e.g. 100 cash buys at a price of 100; otherwise a
			// message box offers to open the candy shop.
			if (Main.I.user.GetCash () >= price) {
				purchase = true;
				// The item is not used here; OnSetMove uses it once the close movement reaches
				// CLOSE_END.
				SetMove (Move.CLOSE);
			} else {
                Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(9).description,
				           OnGoCandyShop, null);
			}

			AudioMgr.PlaySound("btn-click", false);
		}
		candyIconSprite.OnGUI (true);
		Util.BoldOutlineLabel (new Rect (157, 374, 106, 72), price.ToString(), 
		                       new Color32(153, 107, 0, 255), priceTextStyle, true);
		
		// info
		if (Main.I.settingData.item_purchase_sale_percent > 0) {
	 		Util.BoldOutlineLabel(new Rect(54, 193, 272, 42), ItemInfo.FindItemSpec(25).desc, 
			                      new Color32(80, 80, 80, 255), infoTextStyle, true);

			saleSignSprite.OnGUI(true);
			Util.BoldOutlineLabel(new Rect(saleSignSprite.pos.x + 102, saleSignSprite.pos.y + 58, 49, 28), 
			                      Main.I.settingData.item_purchase_sale_percent + "%",  Color.black, saleTextStyle, true);
		} else {
			Util.BoldOutlineLabel(new Rect(24, 247, 332, 42), ItemInfo.FindItemSpec(25).desc, 
			                      new Color32(80, 80, 80, 255), infoTextStyle, true);
		}
		
		// close button
		if (GUI.Button(new Rect(330, 0, 50, 50), string.Empty, closeBtnStyle) || Main.I.CheckEscKeyUp()) {
			// Clearing the flag keeps OnSetMove from using the item when the dialog closes without
			// a purchase.
			purchase = false;
			SetMove(Move.CLOSE);
		
			AudioMgr.PlaySound("btn-click", false);
		}
		
		GUI.EndGroup ();
	}

	void OnGoCandyShop()
	{
		Main.I.SendCS_PURCHASE_CASH_OPEN_REQ();
	}

	protected override void OnSetMove(Move moveState)
	{
		// Acts only on CLOSE_END with the flag set, so a cancel or an open transition never uses
		// the item.
		if (moveState == Move.CLOSE_END && purchase) {
			Main.I.gamePlay.UseLastFever();
		}
	}
	
	// enable
	void Enable(bool enableDlg)
	{
		SetMove (enableDlg == true ? Move.OPEN : Move.CLOSE);
		region.y = initPos;
		
		enable_ = enableDlg;

		if (enable == true) {
			// "#,##0" adds thousands separators, e.g. 1234567 becomes "1,234,567" and 0 stays "0".
			bestScore = Main.I.user.week_score_.ToString("#,##0");
			totalScore = Main.I.gamePlay.GetTotalScore().ToString("#,##0");
			price = ItemInfo.FindItemSpec(25).price;
			// Cleared on every opening so that a flag left from an earlier opening cannot use the
			// item.
			purchase = false;

			Main.I.AddDlg (this);
		} else {
			Main.I.SubDlg (this);
		}
	}
	
	void EnableGUI()
	{
		// Input stays on only when no wait, exit or fade overlay is shown, Main.I reports this
		// dialog as accepting input, and the open movement has finished.
		bool enableGUI = true;
		
		if (Main.I.guiWaitDlg.enable == true) {
			enableGUI = false;
		} else if (Main.I.guiExitDlg.enable == true) {
			enableGUI = false;
		} else if (Main.I.guiFadeOut.enable == true) {
			enableGUI = false;
		} else if (Main.I.IsEnableGUIDlg (this) == false) {
			enableGUI = false;
		} else if (move != Move.OPEN_END) {
			enableGUI = false;
		}
		
		this.enableGUI_ = enableGUI;
	}
}
