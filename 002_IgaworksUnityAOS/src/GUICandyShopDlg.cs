/*
 * Runs the candy purchase dialog: it lists five candy packs from a fixed table, offers a
 * free-candy reward video and a coupon dialog, and starts a store purchase when a pack is
 * confirmed. Opening goes through the enable setter, which starts the slide from GUIMoveBaseDlg,
 * registers the dialog with Main and, until one store price has been received, asks the platform
 * store for price strings. Update advances the slide and disables the dialog when the closing
 * slide ends, while OnGUI draws everything inside region. A buy press only stores the chosen pack
 * and shows a confirmation box. OnPurchaseReady, run as that box's callback, sends the ready
 * request, and PurchaseCandy credits the candy when a SKU is passed back.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;

public class GUICandyShopDlg : GUIMoveBaseDlg
{
	public GUICouponDlg guiCouponDlg;
	
	GUISprite bgSprite;
	GUISprite listBGSprite;
	GUISprite adFreeBGSprite;
	GUISprite titleSprite;
	
	GUISprite candyIconSprite;
	
	GUISprite saleSignSprite;
	
	GUISprite backSprite;
	
	GUIStyle closeBtnStyle;
	GUIStyle buyBtnStyle;
	GUIStyle freeCandyBtnStyle;
	GUIStyle couponBtnStyle;
	
	GUIStyle countTextStyle;
	GUIStyle countShadowTextStyle;
	GUIStyle etcTextStyle;
	GUIStyle adFreeTextStyle;
	
	GUIStyle priceTextStyle;
	
	GUIStyle btnTextStyle;
	
	GUIStyle saleTextStyle;
	
	//-------------------------------------------------------------------------------------------------

    ArrayList candyDataList              = new ArrayList();
    /// <summary>
    /// This is set on a buy press and read by OnPurchaseReady, so it must hold the pack the
    /// confirmation box was shown for.
    /// </summary>
    public GUICandyShopDlg.CandyData selectCandyData;

    //-------------------------------------------------------------------------------------------------
    private bool isDefaultPriceText = true;
	
	// ￦ 기호
	byte[]	wonSign = {226, 130, 169};
	/// <summary>
	/// This is decoded once in the constructor from wonSign. Enable uses it to respace that text in
	/// store prices.
	/// </summary>
	string	encodingWonSign;
	
	//------------------------------------------------------------------------------------------------
	
	bool enable_ = false;
	/// <summary>
	/// Setting this always runs Enable, even with the current value, so assigning true again
	/// re-registers the dialog and restarts the slide.
	/// </summary>
	public bool enable 
	{
		get { return enable_;  }
		set { Enable(value);}
    }

    bool enableGUI_ = true;
    public bool enableGUI
    {
        get { return enableGUI_; }
    }

    public GUICandyShopDlg()
	{
		guiCouponDlg = new GUICouponDlg();
		
		bgSprite 			= GUIResMgr.LoadSprite("bg_main");
		listBGSprite 		= GUIResMgr.LoadSprite("bg_info1");
		adFreeBGSprite 			= GUIResMgr.LoadSprite("bg_characteristic");
		candyIconSprite		= GUIResMgr.LoadSprite("icon_candy");
        saleSignSprite = GUIResMgr.LoadSprite("img_sale", 3, 355);

		backSprite 			= GUIResMgr.LoadSprite("bg_white-box");
		// The backdrop is sized to the full screen and drawn before the group, so it dims
		// everything behind the dialog.
		backSprite.Size(Util.WIDTH, Util.HEIGHT);
		backSprite.color 	= new UnityEngine.Color32(0, 0, 0, 200);
		
		closeBtnStyle = new GUIStyle();
		closeBtnStyle.normal.background 	= GUIResMgr.FindTexture2D("btn_close");
		closeBtnStyle.active.background		= GUIResMgr.FindTexture2D("btn_close_pused");
		
		buyBtnStyle = new GUIStyle();
		buyBtnStyle.normal.background 		= GUIResMgr.FindTexture2D("btn_108-yellow3");
		buyBtnStyle.active.background		= GUIResMgr.FindTexture2D("btn_108-yellow_pused");
		
		freeCandyBtnStyle = new GUIStyle();
		freeCandyBtnStyle.normal.background 	= GUIResMgr.FindTexture2D("btn_146-yellow");
		freeCandyBtnStyle.active.background		= GUIResMgr.FindTexture2D("btn_146-yellow_pused");
		
		couponBtnStyle = new GUIStyle();
		couponBtnStyle.normal.background 	= GUIResMgr.FindTexture2D("btn_146-green");
		couponBtnStyle.active.background	= GUIResMgr.FindTexture2D("btn_146-green_pused");
		
		countTextStyle = new GUIStyle();
		countTextStyle.alignment				= TextAnchor.MiddleLeft;
		countTextStyle.font 					= TextMgr.FindFont("nanumfont-bold");
		countTextStyle.fontSize					= 20;
		countTextStyle.normal.textColor			= new UnityEngine.Color32(33, 33, 33, 255);
		
		countShadowTextStyle = new GUIStyle();
		countShadowTextStyle.alignment				= TextAnchor.MiddleLeft;
		countShadowTextStyle.font 					= TextMgr.FindFont("nanumfont-bold");
		countShadowTextStyle.fontSize				= 20;
		countShadowTextStyle.normal.textColor		= new UnityEngine.Color32(180, 180, 180, 255);
		
		etcTextStyle = new GUIStyle();
		etcTextStyle.alignment					= TextAnchor.MiddleLeft;
		etcTextStyle.font 						= TextMgr.FindFont("nanumfont-bold");
		etcTextStyle.fontSize					= 16;
		etcTextStyle.normal.textColor			= new UnityEngine.Color32(255, 0, 192, 255);
		
		adFreeTextStyle = new GUIStyle();
		adFreeTextStyle.alignment				= TextAnchor.MiddleCenter;
		adFreeTextStyle.font 					= TextMgr.FindFont("nanumfont-bold");
		adFreeTextStyle.fontSize				= 14;
		adFreeTextStyle.normal.textColor		= UnityEngine.Color.white;
		
		priceTextStyle = new GUIStyle();
		priceTextStyle.alignment				= TextAnchor.MiddleCenter;
		priceTextStyle.font 					= TextMgr.FindFont("nanumfont-bold");
		priceTextStyle.fontSize					= 14;
		priceTextStyle.normal.textColor			= UnityEngine.Color.yellow;
		
		btnTextStyle = new GUIStyle();
		btnTextStyle.alignment				= TextAnchor.MiddleCenter;
		btnTextStyle.font 					= TextMgr.FindFont("nanumfont-bold");
		btnTextStyle.fontSize				= 16;
		btnTextStyle.normal.textColor		= UnityEngine.Color.white;
		
		saleTextStyle = new GUIStyle();
		saleTextStyle.alignment				= TextAnchor.MiddleCenter;
		saleTextStyle.font 					= TextMgr.FindFont("nanumfont-bold");
		saleTextStyle.fontSize				= 16;
		saleTextStyle.normal.textColor		= UnityEngine.Color.white;

        // The arguments are image index, candy count, price, bonus label, store SKU, and the price
        // text shown until a store price replaces it.
        candyDataList.Add(new GUICandyShopDlg.CandyData(0, 20, 2200, string.Empty, "jalrarex_cash_id_2200", "￦ 2,200"));
        candyDataList.Add(new GUICandyShopDlg.CandyData(1, 55, 5500, "(+10%)", "jalrarex_cash_id_5500", "￦ 5,500"));
        candyDataList.Add(new GUICandyShopDlg.CandyData(2, 120, 11000, "(+20%)", "jalrarex_cash_id_11000", "￦ 11,000"));
        candyDataList.Add(new GUICandyShopDlg.CandyData(3, 390, 33000, "(+30%)", "jalrarex_cash_id_33000", "￦ 33,000"));
        candyDataList.Add(new GUICandyShopDlg.CandyData(4, 750, 55000, "(+50%)", "jalrarex_cash_id_55000", "￦ 55,000"));

        // The sale rows repeat the normal prices with larger candy counts and their own SKUs.
        candyDataList.Add(new GUICandyShopDlg.CandyData(0, 26, 2200, "(+30%)", "jalrarex_cash_id_2200_sale", "￦ 2,200"));
        candyDataList.Add(new GUICandyShopDlg.CandyData(1, 70, 5500, "(+40%)", "jalrarex_cash_id_5500_sale", "￦ 5,500"));
        candyDataList.Add(new GUICandyShopDlg.CandyData(2, 150, 11000, "(+50%)", "jalrarex_cash_id_11000_sale", "￦ 11,000"));
        candyDataList.Add(new GUICandyShopDlg.CandyData(3, 480, 33000, "(+60%)", "jalrarex_cash_id_33000_sale", "￦ 33,000"));
        candyDataList.Add(new GUICandyShopDlg.CandyData(4, 900, 55000, "(+80%)", "jalrarex_cash_id_55000_sale", "￦ 55,000"));

        encodingWonSign = System.Text.Encoding.UTF8.GetString(wonSign);

        region			= new Rect(Global.posX + 12, Global.posY + 74, 
            bgSprite.width, bgSprite.height + 100);
		
		// The constructed y becomes the resting position the opening slide moves toward. Enable
		// starts each slide from initPos.
		targetPos = region.y;
		
		SetInternational();
	}
	
	public void SetInternational()
	{
		// The title sprite is reloaded for the current language code, so calling this again after
		// a language change swaps the title image.
		titleSprite 		= GUIResMgr.LoadSprite("tittle_main(" + Main.I.optionData.languageCode + ")", 12, 12);
		titleSprite.SetImgIndex(1);
	}
	
	//----------------------------------------------------------------------------------------------
	
	public void Update()
	{
        // Once the closing slide at speed 20 finishes, setting enable to false here runs Enable,
        // which also unregisters the dialog from Main.
        if (ProcessMove(20.0f) == Move.CLOSE_END)
		{
			enable = false;
		}
        if (enable == false)
			return;

        // The coupon dialog is only updated while this dialog is enabled.
        guiCouponDlg.Update();

	}

	public void OnGUI()
	{
        if (enable == false)
			return;

        // This is recomputed every frame before drawing, so input is blocked while any overlay is
        // open or the slide is still moving.
        EnableGUI();

        GUI.enabled = enableGUI;

		backSprite.OnGUI(true);
		
		GUI.BeginGroup(region);
		
		bgSprite.OnGUI(true);
		titleSprite.OnGUI(true);

        // The list is drawn first, so its BUY labels use btnTextStyle after DrawCandy has reset it
        // to centred alignment.
        DrawCandyList();
	
		if(GUI.Button(new Rect(155, 456, 146, 72), "", freeCandyBtnStyle) == true)
		{
            // "aa" and "bb" in the text are replaced by the used and maximum counts.
            User.DailyCountData vcc = (User.DailyCountData)Main.I.user.dailyCountDataArray[(int)User.DailyCountType.VIDEO_ADS_FREE_CANDY];
            // The offer is only made while today's count is below its maximum. Confirming the box
            // runs OnShowMovieAd.
            if (vcc.count < vcc.maxCount)
            {
                Main.I.guiMessageBoxDlg.Enable(true,
                    SystemTextInfo.FindSysTextSpec(127).description.Replace("aa", vcc.count.ToString()).Replace("bb", vcc.maxCount.ToString()),
                    OnShowMovieAd);
            }
            else
            {
                Main.I.guiMessageBoxDlg.Enable(true,
                    SystemTextInfo.FindSysTextSpec(128).description);
            }
            AudioMgr.PlaySound("btn-click");
		}
		candyIconSprite.SetImgIndex(1);
		candyIconSprite.Move(160, 466);
		candyIconSprite.OnGUI(true);
		
		// btnTextStyle is shared with the BUY labels. It is set to left alignment here, and
		// DrawCandy resets it to centred on the next frame before using it.
		btnTextStyle.alignment = TextAnchor.MiddleLeft;
		Util.BoldOutlineLabel(new Rect(210, 456, 91, 72), 
                SystemTextInfo.FindSysTextSpec(94).description,
                new UnityEngine.Color32(125, 95, 0, 255), btnTextStyle, true);
		
		if(IsSale() == true)
		{
			saleSignSprite.OnGUI(true);
			// The label is placed 102 pixels right and 58 pixels down from the sale sign sprite's
			// position.
			Util.BoldOutlineLabel(new Rect(saleSignSprite.pos.x + 102, saleSignSprite.pos.y + 58, 49, 28), 
			"30%", UnityEngine.Color.black, saleTextStyle, true);
		}
		
		// x 버튼
		if (GUI.Button(new Rect(422 - 16, Global.posY + 0, 50, 50), "", closeBtnStyle)
            || Main.I.CheckEscKeyUp())
		{
			// This only starts the closing slide. Update disables the dialog once ProcessMove
			// reports CLOSE_END.
			SetMove(Move.CLOSE);
			AudioMgr.PlaySound("btn-click");
		}
		
		GUI.EndGroup();

        // The coupon dialog is drawn after EndGroup, so it uses screen coordinates rather than
        // region's.
        guiCouponDlg.OnGUI();
    }
    private void OnShowMovieAd()
    {
        // Requests a video ad with the CANDY reward type.
        VideoAdsManager.I.ShowAd(VideoAdsManager.RewardType.CANDY);
    }

    private void DrawCandyList()
	{
		float x						= 36;
		float y						= 72;
		
		float vInterval				= 64;
		
		int index = 0;

        // With a sale active the list starts at entry 5, so the rows show entries 5 to 9 instead
        // of 0 to 4.
        if (IsSale() == true)
		{
			index += 5;
		}
		
		// Rows are 64 apart starting at y 72, giving y values 72, 136, 200, 264 and 328. The row
		// number also picks the candy icon frame.
		for(uint i = 0; i < 5; i++)
		{
            GUICandyShopDlg.CandyData ccd = (GUICandyShopDlg.CandyData)candyDataList[index];
			DrawCandy(i, x, y, ccd);
			y += vInterval;
			index++;
		}
	}
	
    private void DrawCandy(uint iconIndex, float x, float y, GUICandyShopDlg.CandyData candyData)
	{
		// listBG 표시
        listBGSprite.Move(x, y);
        listBGSprite.OnGUI(true);
		
		// candyIcon 표시
		candyIconSprite.Move(x + 5, y + 2);
		// The icon frame index comes from the row number, not from candyData.img.
		candyIconSprite.SetImgIndex(iconIndex);
		candyIconSprite.OnGUI(true);
		
		// candy 개수
        GUI.Label(new Rect(x + 65, y + 8, 60, 50), "X " + candyData.count, countShadowTextStyle);
        Util.BoldOutlineLabel(new Rect(x + 65, y + 5, 60, 50), "X " + candyData.count,
            UnityEngine.Color.white, countTextStyle, true);
		
		// 추가 혜택
        GUI.Label(new Rect(x + 135, y + 5, 60, 50), candyData.etc, etcTextStyle);
		
        // The ad-free badge only appears when the ad_free_flag setting is 0. Its text is Korean
        // for language code kr and English otherwise.
        if (Main.I.settingData.ad_free_flag == 0)
		{
            adFreeBGSprite.Move(x + 210, y + 5);
            adFreeBGSprite.OnGUI(true);
            if (Main.I.optionData.languageCode.Equals("kr") == true)
            {
                GUI.Label(new Rect(x + 210, y + 5, 50, 50), "광고\n제거", adFreeTextStyle);
            }
            else
            {
                GUI.Label(new Rect(x + 210, y + 5, 50, 50), "Ad\nFree", adFreeTextStyle);
            }
		}
		
		// buy 버튼
		if(GUI.Button(new Rect(x + 267, y + 3, 108, 54), "", buyBtnStyle) == true)
		{
            // Only the selection is recorded here, and nothing is sent until the player confirms.
            // The message text's 00 placeholder is replaced by the pack's price text.
            selectCandyData = candyData;
            Main.I.guiMessageBoxDlg.Enable(true, 
                SystemTextInfo.FindSysTextSpec(73).description.Replace("00", candyData.priceText), OnPurchaseReady);
			AudioMgr.PlaySound("btn-click");
		}

        btnTextStyle.alignment = TextAnchor.MiddleCenter;
        Util.BoldOutlineLabel(new Rect(x + 267, y + 7, 108, 22), "BUY",
            new UnityEngine.Color32(166, 151, 84, 255), btnTextStyle, true);

        Util.BoldOutlineLabel(new Rect(x + 267, y + 29, 108, 22), candyData.priceText,
            new UnityEngine.Color32(49, 34, 2, 255), priceTextStyle, true);
    }
	
	/// <summary>
	/// Runs as the confirmation box callback. It logs the purchase start with the shown price, then
	/// sends the purchase-ready request with the SKU of selectCandyData.
	/// </summary>
	private void OnPurchaseReady()
	{
        Main.I.SendCS_SET_LOG_REQ(1, string.Empty, "purchase-start: " + selectCandyData.priceText);

        Main.I.SendCS_PURCHASE_CASH_READY_REQ(selectCandyData.skuItemId);
	}
	
    /// <summary>
    /// For a known SKU this credits the pack's candy count to the user and returns the pack. An
    /// unknown SKU changes nothing and returns null.
    /// </summary>
    public GUICandyShopDlg.CandyData PurchaseCandy(string skuItemId)
	{
        GUICandyShopDlg.CandyData ccd = FindCandyPrice(skuItemId);
		if(ccd != null)
		{
			Main.I.user.AddCash(ccd.count);
            return ccd;
		}
		
		return null;
	}
	
	/// <summary>
	/// Asks the Android side for the store price of the SKU through the InApp_GetPrice call, then
	/// passes the result through Main.Encoding_String.
	/// </summary>
	private string GetInAppItemPrice(string skuItemId)
	{
		return Main.Encoding_String(AndroidManager.I.Call<string>("InApp_GetPrice", skuItemId));
	}

    /// <summary>
    /// A linear search over both the normal and sale entries that returns the first exact SKU
    /// match, or null if there is none. A null skuItemId throws on the Equals call.
    /// </summary>
    public GUICandyShopDlg.CandyData FindCandyPrice(string skuItemId)
	{
		for(int i = 0; i < candyDataList.Count; i++)
		{
            GUICandyShopDlg.CandyData ccd = (GUICandyShopDlg.CandyData)candyDataList[i];
			if(skuItemId.Equals(ccd.skuItemId) == true)
			{
				return ccd;
			}
		}
		
		return null;
    }
	
	/// <summary>
	/// Returns true only when cash_sale_flag is 1 and cash_sale_os_type is 0 or equals the running
	/// osType. For example, flag 1 with type 0 counts as a sale on every OS.
	/// </summary>
	private bool IsSale()
	{
        if (Main.I.settingData.cash_sale_flag == 1)
		{
            if (Main.I.settingData.cash_sale_os_type == 0 || Main.I.settingData.cash_sale_os_type == Main.I.osType)
			{
				return true;
			}
		}
		
		return false;
	}
	
	// ----------------------------------------------------------------------------------------------------
	
	void Enable(bool enableDlg)
	{
		// Every open or close restarts the slide from initPos.
		SetMove(enableDlg ? Move.OPEN : Move.CLOSE);
		region.y			= initPos;
		
		enable_ = enableDlg;

		if (enable == true)
		{
			// Switching from the coin shop skips the slide: the dialog jumps to its open position,
			// and the coin shop is closed so only one shop shows.
			if (Main.I.guiCoinShopDlg.enable == true)
			{
				SetMove(Move.OPEN_END);
				region.y		= targetPos;
                Main.I.guiCoinShopDlg.enable = false;
            }
		
			Main.I.AddDlg(this);

            // Prices are fetched on each opening until one lookup succeeds. After that, the stored
            // texts are kept and no further lookups are made.
            if (isDefaultPriceText == true)
            {
                for (int i = 0; i < candyDataList.Count; i++)
                {
                    GUICandyShopDlg.CandyData ccd = (GUICandyShopDlg.CandyData)candyDataList[i];
                    string priceText = GetInAppItemPrice(ccd.skuItemId);
                    // A result of "0" leaves that entry's default text. Other results get a space
                    // inserted after the currency symbol; for example, "$0.99" becomes "＄ 0.99".
                    if (priceText.Equals("0") == false)
                    {
                        priceText = priceText.Replace(encodingWonSign, "￦ "); 
                        priceText = priceText.Replace("￦", "￦ ").Replace("$", "＄ ").Replace("￡", "￡ ");
                        priceText = priceText.Replace("￥", "￥ ").Replace("€", "€ ");
                        ccd.priceText = priceText;
                        isDefaultPriceText = false;
                    }
                }
            }
        }
		else
		{
			Main.I.SubDlg(this);
		}
	}

    /// <summary>
    /// Checks in order and blocks input on the first match: the wait, exit or fade-out overlay is
    /// enabled, Main.IsEnableGUIDlg returns false for this dialog, or the slide is not at OPEN_END.
    /// </summary>
    private void EnableGUI()
    {
        bool enable = true;

        if (Main.I.guiWaitDlg.enable == true)
        {
            enable = false;
        }
        else if (Main.I.guiExitDlg.enable == true)
        {
            enable = false;
        }
        else if (Main.I.guiFadeOut.enable == true)
        {
            enable = false;
        }
        else if (Main.I.IsEnableGUIDlg(this) == false)
        {
            enable = false;
        }
        else if (this.move != Move.OPEN_END)
        {
            enable = false;
        }

        enableGUI_ = enable;
    }

    /// <summary>
    /// One shop row. priceText starts as the constructor default, and Enable may overwrite it with
    /// the store's text.
    /// </summary>
    public class CandyData
    {
        public int img;
        public int count;
        public int price;
        public string etc;
        public string skuItemId;

        public string priceText;

        public CandyData(int _img, int _count, int _price, string _etc, string _skuItemId, string defaultPriceText)
        {
            img = _img;
            count = _count;
            price = _price;
            etc = _etc;
            skuItemId = _skuItemId;
            priceText = defaultPriceText;
        }
    }
}
