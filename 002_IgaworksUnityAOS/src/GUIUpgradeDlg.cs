/*
 * Draws the upgrade tab of the store as an IMGUI dialog, with seven upgradeable item slots in a
 * grid and an info panel holding a purchase button. SelectItem caches the selected slot, its
 * current level, its max level and its item spec, and DrawInfo and DrawUpgradeList read that cache
 * on every OnGUI pass. GetItemLevel reads levels from the user's item data, and GetMaxLevel caps
 * them; the grid gauges and the spec lookup both come from these two values. A purchase goes
 * through a message box whose confirm callback, OnPurchaseReady, sends a request carrying a
 * one-step item delta. Because the selection is cached, RefreshInfo has to run after the user's
 * item data changes, and Update and OnGUI do nothing until enable is set.
 */
using UnityEngine;

public class GUIUpgradeDlg
{
	GUISprite	bgSprite;
	GUISprite	infoBgSprite;
	GUISprite	chamSprite;
	GUISprite	equipSprite;

	GUISprite levelGaugeMaxSprite;
	GUISprite levelGaugeLeftSprite;
	GUISprite levelGaugeCenterSprite;
	GUISprite levelGaugeRightSprite;

	GUISprite iconBandSprite;
	GUISprite saleSignSprite;

	GUIStyle upgradeTapBtnStyle;
	GUIStyle itemTapBtnStyle;
	GUIStyle avatarTapBtnStyle;
	/// <summary>
	/// The first index is the slot (0 to 6) and the second picks the look: 1 when the slot equals
	/// selectIndex, 0 otherwise.
	/// </summary>
	GUIStyle[,] upgradeBtnStyle = new GUIStyle[7,2];
	/// <summary>
	/// Index 1 is used for coin-priced items and index 0 for every other price type; the choice is
	/// made in DrawInfo.
	/// </summary>
	GUIStyle[] purchaseBtnStyle = new GUIStyle[2];
	GUIStyle commingsoonBtnStyle;

    GUIStyle movieBtnStyle;

	GUIStyle closeBtnStyle;

	GUIStyle itemTextStyle;
    GUIStyle movieTextStyle;
	GUIStyle nameTextStyle;
	GUIStyle descTextStyle;
	GUIStyle priceTextStyle;
	GUIStyle saleTextStyle;

	/// <summary>
	/// The selection fields below are written only by SelectItem, so they stay stale until it runs
	/// again.
	/// </summary>
	int selectIndex;
	ItemInfo.ItemSpec selectItemSpec;
	int selectItemLv;
	int selectItemMaxLv;

	/// <summary>
	/// This is the group rectangle for OnGUI, and every draw coordinate inside the dialog is
	/// relative to its origin at (12, 74).
	/// </summary>
	Rect region;

	bool enable_ = false;
	/// <summary>
	/// OnGUI copies this into GUI.enabled each frame, so setting it false still draws the dialog
	/// but blocks all of its controls.
	/// </summary>
	bool enableGUI_ = true;

	public bool enable {
		get { return enable_; }
		set {
			enable_ = value;
		}
	}
	public bool enableGUI {
		get { return enableGUI_; }
		set {
			enableGUI_ = value;
		}
	}

	/// <summary>
	/// SelectItem reads Main.I.user, so user item data has to exist before this dialog is
	/// constructed.
	/// </summary>
	public GUIUpgradeDlg()
	{
		bgSprite	=	GUIResMgr.LoadSprite( "bg_main", 0.0f, 0.0f );

		infoBgSprite	=	GUIResMgr.LoadSprite( "bg_upgrade-info", 23.0f, 73.0f );

		chamSprite	=	GUIResMgr.LoadSprite( "effect_gem_cham", 0.0f, 0.0f );
		// The animation advances only through chamSprite.Update, which Update calls while the
		// dialog is enabled.
		chamSprite.PlayAnim( "effect_gem_cham-anim" );
		chamSprite.scale	=	new Vector2( 0.6f, 0.6f );

		equipSprite	=	GUIResMgr.LoadSprite( "img_check", 0.0f, 0.0f );

		levelGaugeMaxSprite		=	GUIResMgr.LoadSprite( "img_lv-max", 0.0f, 0.0f );
		levelGaugeLeftSprite	=	GUIResMgr.LoadSprite( "img_score-exp1", 0.0f, 0.0f );
		// The gauge pieces are forced to a height of 30 so they line up with the 30-high level
		// label rect in DrawLevel.
		levelGaugeLeftSprite.height	=	30.0f;
		levelGaugeCenterSprite	=	GUIResMgr.LoadSprite( "img_score-exp2", 0.0f, 0.0f );
		levelGaugeCenterSprite.height	=	30.0f;
		levelGaugeRightSprite	=	GUIResMgr.LoadSprite( "img_score-exp3", 0.0f, 0.0f );
		levelGaugeRightSprite.height	=	30.0f;

		iconBandSprite	=	GUIResMgr.LoadSprite( "icon_band", 333.0f, 287.0f );
		iconBandSprite.SetImgIndex( 4 );

		saleSignSprite	=	GUIResMgr.LoadSprite( "img_sale", 3.0f, 355.0f );



		upgradeTapBtnStyle	=	new GUIStyle();
		itemTapBtnStyle	=	new GUIStyle();
		avatarTapBtnStyle	=	new GUIStyle();

		upgradeBtnStyle[0,0]	=	new GUIStyle();
		upgradeBtnStyle[0,0].normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box1_off" );
		upgradeBtnStyle[0,1]	=	new GUIStyle();
		upgradeBtnStyle[0,1].normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box1_on" );

		upgradeBtnStyle[1,0]	=	new GUIStyle();
		upgradeBtnStyle[1,0].normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box2_off" );
		upgradeBtnStyle[1,1]	=	new GUIStyle();
		upgradeBtnStyle[1,1].normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box2_on" );

		upgradeBtnStyle[2,0]	=	new GUIStyle();
		upgradeBtnStyle[2,0].normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box3_off" );
		upgradeBtnStyle[2,1]	=	new GUIStyle();
		upgradeBtnStyle[2,1].normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box3_on" );

		upgradeBtnStyle[3,0]	=	new GUIStyle();
		upgradeBtnStyle[3,0].normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box4_off" );
		upgradeBtnStyle[3,1]	=	new GUIStyle();
		upgradeBtnStyle[3,1].normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box4_on" );

		upgradeBtnStyle[4,0]	=	new GUIStyle();
		upgradeBtnStyle[4,0].normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box5_off" );
		upgradeBtnStyle[4,1]	=	new GUIStyle();
		upgradeBtnStyle[4,1].normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box5_on" );

		upgradeBtnStyle[5,0]	=	new GUIStyle();
		upgradeBtnStyle[5,0].normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box6_off" );
		upgradeBtnStyle[5,1]	=	new GUIStyle();
		upgradeBtnStyle[5,1].normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box6_on" );

		upgradeBtnStyle[6,0]	=	new GUIStyle();
		upgradeBtnStyle[6,0].normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box7_off" );
		upgradeBtnStyle[6,1]	=	new GUIStyle();
		upgradeBtnStyle[6,1].normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box7_on" );



		purchaseBtnStyle[0]	=	new GUIStyle();
		purchaseBtnStyle[0].normal.background	=	GUIResMgr.FindTexture2D( "btn_108-yellow1" );
		purchaseBtnStyle[0].active.background	=	GUIResMgr.FindTexture2D( "btn_108-yellow_pused" );
		purchaseBtnStyle[1]	=	new GUIStyle();
		purchaseBtnStyle[1].normal.background	=	GUIResMgr.FindTexture2D( "btn_108-yellow2" );
		purchaseBtnStyle[1].active.background	=	GUIResMgr.FindTexture2D( "btn_108-yellow_pused" );

		commingsoonBtnStyle	=	new GUIStyle();
		commingsoonBtnStyle.normal.background	=	GUIResMgr.FindTexture2D( "btn_upgrade-box8" );

		movieBtnStyle	=	new GUIStyle();
		movieBtnStyle.normal.background	=	GUIResMgr.FindTexture2D( "btn_play2" );
		movieBtnStyle.active.background		=	GUIResMgr.FindTexture2D( "btn_play2_pused" );


		closeBtnStyle	=	new GUIStyle();
		closeBtnStyle.normal.background	=	GUIResMgr.FindTexture2D( "btn_close" );
		closeBtnStyle.active.background	=	GUIResMgr.FindTexture2D( "btn_close_pused" );

		itemTextStyle	=	new GUIStyle();
		itemTextStyle.alignment	=	TextAnchor.MiddleCenter;
		itemTextStyle.font	=	TextMgr.FindFont( "nanumfont-bold" );
		itemTextStyle.fontSize	=	16;
		itemTextStyle.normal.textColor	=	Color.white;

        movieTextStyle	=	new GUIStyle();
		movieTextStyle.alignment	=	TextAnchor.MiddleCenter;
		movieTextStyle.font	=	TextMgr.FindFont( "nanumfont-bold" );
		movieTextStyle.fontSize	=	14;
		movieTextStyle.normal.textColor	=	Color.yellow;

		nameTextStyle	=	new GUIStyle();
		nameTextStyle.alignment	=	TextAnchor.MiddleCenter;
		nameTextStyle.font	=	TextMgr.FindFont( "nanumfont-bold" );
		nameTextStyle.fontSize	=	18;
		nameTextStyle.normal.textColor	=	Color.yellow;

		descTextStyle	=	new GUIStyle();
		descTextStyle.alignment	=	TextAnchor.UpperLeft;
		descTextStyle.font	=	TextMgr.FindFont( "nanumfont-bold" );
		descTextStyle.fontSize	=	14;
		descTextStyle.normal.textColor	=	Color.white;
		descTextStyle.wordWrap	=	true;
		descTextStyle.clipping	=	TextClipping.Clip;

		priceTextStyle	=	new GUIStyle();
		priceTextStyle.alignment	=	TextAnchor.MiddleCenter;
		priceTextStyle.font	=	TextMgr.FindFont( "nanumfont-bold" );
		priceTextStyle.fontSize	=	20;
		priceTextStyle.normal.textColor	=	Color.white;

		saleTextStyle	=	new GUIStyle();
		saleTextStyle.alignment	=	TextAnchor.MiddleCenter;
		saleTextStyle.font	=	TextMgr.FindFont( "nanumfont-bold" );
		saleTextStyle.fontSize	=	16;
		saleTextStyle.normal.textColor	=	Color.white;

		// This selects the first slot so DrawInfo has a spec to show, and SetInternational selects
		// it again below.
		SelectItem( 0 );

		region	=	new Rect( 12.0f, 74.0f,
								bgSprite.width, bgSprite.height );

		SetInternational();
	}

	public void SetInternational()
	{
		// Tab textures are looked up by a language-tagged name; a code of "en" gives
		// "tap_(en)upgrade_on". The upgrade tab uses the _on image because this dialog is that
		// tab.
		upgradeTapBtnStyle.normal.background	=	GUIResMgr.FindTexture2D( "tap_(" + Main.I.optionData.languageCode + ")upgrade_on" );
		itemTapBtnStyle.normal.background		=	GUIResMgr.FindTexture2D( "tap_(" + Main.I.optionData.languageCode + ")item_off" );
		avatarTapBtnStyle.normal.background		=	GUIResMgr.FindTexture2D( "tap_(" + Main.I.optionData.languageCode + ")avata_off" );

		// This re-selects the current slot so the cached spec is looked up again after the
		// language changes.
		SelectItem( selectIndex );
	}

	public void Update()
	{
		if( enable == false ) return;

		chamSprite.Update();
	}

	public void OnGUI()
	{
		if( enable == false ) return;

		// GUI.enabled is set before the group opens, and DrawInfo overrides it for the purchase
		// button and then restores it.
		GUI.enabled	=	enableGUI;
		GUI.BeginGroup( region );

		bgSprite.OnGUI( true );

		// The upgrade tab only plays a click sound, since it is the tab already showing; the other
		// two tabs switch the store tab.
		if( GUI.Button( new Rect( 45.0f, 10.0f, 120.0f, 55.0f ), "", upgradeTapBtnStyle ) ) { AudioMgr.PlaySound( "btn-click", false ); }
		if( GUI.Button( new Rect( 167.0f, 10.0f, 120.0f, 55.0f ), "", itemTapBtnStyle ) ) { Main.I.store.SetTap( Store.Tap.ITEM ); AudioMgr.PlaySound( "btn-click", false ); }
		if( GUI.Button( new Rect( 289.0f, 10.0f, 120.0f, 55.0f ), "", avatarTapBtnStyle ) ) { Main.I.store.SetTap( Store.Tap.AVATAR ); AudioMgr.PlaySound( "btn-click", false ); }

		DrawInfo();

		DrawUpgradeList();

		// The sale badge appears only for a positive percent, and its label is placed relative to
		// the sprite's position.
		if( Main.I.settingData.item_upgrade_sale_percent > 0 ) {
			saleSignSprite.OnGUI( true );
			Util.BoldOutlineLabel( new Rect( saleSignSprite.pos.x + 102.0f, saleSignSprite.pos.y + 58.0f, 49.0f, 28.0f ), Main.I.settingData.item_upgrade_sale_percent.ToString() + "%", Color.black, saleTextStyle, true );
		}

		// The close button and the escape key share one path, which cleans up the store before
		// returning to the main menu.
		if( GUI.Button( new Rect( 406.0f, 0.0f, 50.0f, 50.0f ), "", closeBtnStyle ) || Main.I.CheckEscKeyUp() ) {
			Main.I.store.Cleanup();
			Main.I.SetMainState( Main.MainState.MAIN_MENU );
			AudioMgr.PlaySound( "btn-click", false ); 
		}

		GUI.EndGroup();
	}
	
	private void OnShowMovieAd() 
	{
    	VideoAdsManager.I.ShowAd( VideoAdsManager.RewardType.COIN );
	}

	void DrawUpgradeList()
	{
		// The grid has four slots on the first row and three slots plus a placeholder on the
		// second. Each x += inside a Rect also moves the x that the following DrawLevel uses; for
		// example, the second button sits at 21 + 104 = 125 and its gauge at 139.
		float	x	=	21.0f;
		float	y	=	183.0f;

		float	interW	=	104.0f;
		float	interH	=	107.0f;

		// Slots 0 and 3 show an on/off mark through DrawEquip, while the other slots show level
		// gauges through DrawLevel.
		if( GUI.Button( new Rect( x, y, 100.0f, 100.0f ), "", upgradeBtnStyle[0, selectIndex == 0 ? 1 : 0 ] ) ) { SelectItem( 0 ); AudioMgr.PlaySound( "btn-click", false ); }		// 아이템 : 파트너 착용
		DrawEquip( 0, x + 14.0f, y + 66.0f );

		if( GUI.Button( new Rect( x += interW, y, 100.0f, 100.0f ), "", upgradeBtnStyle[1, selectIndex == 1 ? 1 : 0] ) ) { SelectItem(1); AudioMgr.PlaySound( "btn-click", false ); }		// 아이템 : 폭탄
		DrawLevel( 1, x + 14.0f, y + 66.0f );

		if( GUI.Button( new Rect( x += interW, y, 100.0f, 100.0f ), "", upgradeBtnStyle[2, selectIndex == 2 ? 1 : 0] ) ) { SelectItem(2); AudioMgr.PlaySound( "btn-click", false ); }		// 아이템 : 보석 연결
		DrawLevel( 2, x + 14.0f, y + 66.0f );

		if( GUI.Button( new Rect( x += interW, y, 100.0f, 100.0f ), "", upgradeBtnStyle[3, selectIndex == 3 ? 1 : 0] ) ) { SelectItem(3); AudioMgr.PlaySound( "btn-click", false ); }		// 아이템 : 할로윈 참
		// The animated charm sprite is drawn over slot 3's button before its equip mark.
		chamSprite.Move( x + 27.0f, y + 8.0f );
		chamSprite.OnGUI( true );
		DrawEquip( 3, x + 14.0f, y + 66.0f );



		// This starts the second row: x goes back to the left edge and y moves down one row height
		// of 107.
		x	=	21.0f;
		y	+=	interH;

		if( GUI.Button( new Rect( x, y, 100.0f, 100.0f ), "", upgradeBtnStyle[4, selectIndex == 4 ? 1 : 0] ) ) { SelectItem(4); AudioMgr.PlaySound( "btn-click", false ); }		// 아이템 : 보석 강화
		DrawLevel( 4, x + 14.0f, y + 66.0f );

		if( GUI.Button( new Rect( x += interW, y, 100.0f, 100.0f ), "", upgradeBtnStyle[5, selectIndex == 5 ? 1 : 0] ) ) { SelectItem(5); AudioMgr.PlaySound( "btn-click", false ); }		// 아이템 : 보석 대박
		DrawLevel( 5, x + 14.0f, y + 66.0f );

		if( GUI.Button( new Rect( x += interW, y, 100.0f, 100.0f ), "", upgradeBtnStyle[6, selectIndex == 6 ? 1 : 0] ) ) { SelectItem(6); AudioMgr.PlaySound( "btn-click", false ); }		// 아이템 : 타임 휨 증가
		DrawLevel( 6, x + 14.0f, y + 66.0f );

		// The return value is ignored, so this placeholder button reacts to clicks but does
		// nothing.
		GUI.Button( new Rect( x += interW, y, 100.0f, 100.0f ), "", commingsoonBtnStyle );
	}

	/// <summary>
	/// A slot at its max level shows the check sprite; otherwise the text OFF is drawn where the
	/// check would be.
	/// </summary>
	void DrawEquip( int itemIndex, float x, float y )
	{
		int	level		=	GetItemLevel( itemIndex );
		int	maxLevel	=	GetMaxLevel( itemIndex );

		if( level == maxLevel ) {
			equipSprite.Move( x, y );
			equipSprite.OnGUI( true );
		}
		else {
			// This changes the shared itemTextStyle, and DrawLevel sets the colour back to white
			// before drawing its own label.
			itemTextStyle.normal.textColor	=	new Color32( 97, 160, 169, 255 );
			GUI.Label( new Rect( x, y, 72.0f, 30.0f ), "OFF", itemTextStyle );
		}
	}

	void DrawLevel( int itemIndex, float x, float y )
	{
		int	level		=	GetItemLevel( itemIndex );
		int	maxLevel	=	GetMaxLevel( itemIndex );

		if( level == maxLevel ) {
			levelGaugeMaxSprite.Move( x, y );
			levelGaugeMaxSprite.OnGUI( true );
		}
		else {
			// The ratio maps level 1 to 0 and the max level to 1. For level 3 of 5 it is 2/4 =
			// 0.5, which makes the centre piece 22 wide, while level 1 gives 0 and draws no gauge
			// at all. Every slot that reaches this branch has a max of at least 2, so the division
			// is never by zero.
			float	ratio	=	(float)(level - 1) / (maxLevel - 1);

			if( ratio > 0.0f ) {
				levelGaugeLeftSprite.Move( x, y );
				levelGaugeLeftSprite.OnGUI( true );

				// The pieces are chained: the centre starts at the left piece's right edge, and
				// the right cap starts after the centre's scaled width.
				levelGaugeCenterSprite.Move( levelGaugeLeftSprite.pos.x + levelGaugeLeftSprite.width, levelGaugeLeftSprite.pos.y );
				levelGaugeCenterSprite.width	=	44.0f * ratio;
				levelGaugeCenterSprite.OnGUI( true );

				levelGaugeRightSprite.Move( levelGaugeCenterSprite.pos.x + levelGaugeCenterSprite.width, levelGaugeCenterSprite.pos.y );
				levelGaugeRightSprite.OnGUI( true );
			}
		}

		// The level label is drawn in every case, including over the MAX sprite.
		itemTextStyle.normal.textColor	=	Color.white;
		Util.BoldOutlineLabel( new Rect( x, y, 72.0f, 30.0f ), "Lv." + level,
										new Color32( 50, 50, 50, 255 ), itemTextStyle, true );
	}

	void DrawInfo()
	{
		// At max level, the purchase button is disabled and the price label shows MAX.
		bool	isUpgrade	=	(selectItemLv < selectItemMaxLv);

		infoBgSprite.OnGUI( true );

		GUI.Label( new Rect( infoBgSprite.pos.x + 10.0f, infoBgSprite.pos.y, 267.0f, 35.0f ), selectItemSpec.name, nameTextStyle );
		GUI.Label( new Rect( infoBgSprite.pos.x + 10.0f, infoBgSprite.pos.y + 35.0f, 267.0f, 67.0f ), selectItemSpec.desc, descTextStyle );

		// At max level the button is forced off; otherwise it follows enableGUI, which is restored
		// at the end of this method.
		GUI.enabled	=	isUpgrade ? enableGUI : false;

		if( Util.Button( new Rect( 317.0f, 97.0f, 108.0f, 54.0f ), "", purchaseBtnStyle[selectItemSpec.priceType == ItemInfo.PriceType.COIN ? 1 : 0], isUpgrade ) ) {
			if( selectItemSpec.priceType == ItemInfo.PriceType.COIN ) {
				// Only an affordable price opens the confirm box with OnPurchaseReady. When the
				// price is too high, a coin item routes to the coin shop and a cash item to the
				// cash purchase request.
				if( selectItemSpec.price <= (long)Main.I.user.GetCoin() ) {
					Main.I.guiMessageBoxDlg.Enable( true, SystemTextInfo.FindSysTextSpec(26).description, OnPurchaseReady, null );
				}
				else {
					Main.I.guiMessageBoxDlg.Enable( true, SystemTextInfo.FindSysTextSpec(8).description, OnGoCoinShop, null );
				}
			}
			else {
				if( selectItemSpec.price <= (long)Main.I.user.GetCash() ) {
					Main.I.guiMessageBoxDlg.Enable( true, SystemTextInfo.FindSysTextSpec(26).description, OnPurchaseReady, null );
				}
				else {
					Main.I.guiMessageBoxDlg.Enable( true, SystemTextInfo.FindSysTextSpec(9).description, OnGoCandyShop, null );
				}
			}

			AudioMgr.PlaySound( "btn-click", false );
		}

		// The price label is drawn over the purchase button's area.
		string	strPrice	=	(isUpgrade) ? selectItemSpec.price.ToString() : "MAX";
		Util.BoldOutlineLabel( new Rect( 360.0f, 97.0f, 50.0f, 54.0f ), strPrice,
										new Color32( 162, 113, 0, 255 ), priceTextStyle, true );

		GUI.enabled	=	enableGUI;
	}

	/// <summary>
	/// This builds a delta rather than the user's full data: it zeroes everything and then sets one
	/// field for the currently selected slot. The flag slots 0 and 3 become 1, and the counter
	/// slots go from 0 to 1. It uses selectIndex as it stands when the box is confirmed.
	/// </summary>
	void OnPurchaseReady()
	{
		User.ItemData	itemData	=	new User.ItemData();
		itemData.ResetZero();

		switch( selectIndex ) {
			case 0 :	itemData.item_second_avatar_on_ = 1;	break;
			case 1 :	itemData.item_bomb_power_count_ ++;		break;
			case 2 :	itemData.item_link_bonus_count_ ++;		break;
			case 3 :	itemData.item_cham_on_ = 1;				break;
			case 4 :	itemData.item_mult_gem_count_ ++;		break;
			case 5 :	itemData.item_mult_rate_count_ ++;		break;
			case 6 :	itemData.item_time_bonus_count ++;		break;
		}

		// Exactly one of the two price arguments is non-zero, depending on the currency. The int
		// price is cast to uint, so a negative price would wrap.
		if( selectItemSpec.priceType == ItemInfo.PriceType.COIN ) {
			Main.I.SendCS_PURCHASE_ITEM_REQ( (uint)selectItemSpec.price, 0, itemData );
		}
		else {
			Main.I.SendCS_PURCHASE_ITEM_REQ( 0, (uint)selectItemSpec.price, itemData );
		}
	}

	void OnGoCoinShop()
	{
		Main.I.guiCoinShopDlg.enable	=	true;
	}

	void OnGoCandyShop()
	{
		Main.I.SendCS_PURCHASE_CASH_OPEN_REQ();
	}

	/// <summary>
	/// The spec shown is the one for the next level, and at max level it is the last upgrade spec.
	/// For slot 1 at level 2 of 5, specIndex is 1 and the spec is 12; at level 5, specIndex is 5 -
	/// 2 = 3 and the spec is 14. Slots 0 and 3 ignore specIndex and use fixed specs.
	/// </summary>
	void SelectItem( int index )
	{
		selectIndex		=	index;
		selectItemLv	=	GetItemLevel( selectIndex );
		selectItemMaxLv	=	GetMaxLevel( selectIndex );

		int	specIndex	=	0;

		if( selectItemLv < selectItemMaxLv ) {
			specIndex	=	selectItemLv - 1;
		}
		else {
			specIndex	=	selectItemMaxLv - 2;
		}

		switch( selectIndex ) {
			case 0 :	selectItemSpec	=	ItemInfo.FindItemSpec( 36 );	break;	// 아이템 : 파트너 착용
			case 1 :	selectItemSpec	=	ItemInfo.FindItemSpec( 11 + specIndex );	break;	// 아이템 : 폭탄 격
			case 2 :	selectItemSpec	=	ItemInfo.FindItemSpec( 26 + specIndex );	break;	// 아이템 : 보석 연결
			case 3 :	selectItemSpec	=	ItemInfo.FindItemSpec( 15 );	break;	// 아이템 : 할로윈 참
			case 4 :	selectItemSpec	=	ItemInfo.FindItemSpec( 2 + specIndex );	break;	// 아이템 : 보석 강화
			case 5 :	selectItemSpec	=	ItemInfo.FindItemSpec( 17 + specIndex );	break;	// 아이템 : 보석 대박
			case 6 :	selectItemSpec	=	ItemInfo.FindItemSpec( 38 + specIndex );	break;	// 아이템 : 타임 휨
		}
	}

	/// <summary>
	/// Most slots add 1 to the stored count so that levels start at 1, but slots 1 and 4 return the
	/// stored count unchanged. An unknown index gives 1.
	/// </summary>
	int GetItemLevel( int itemIndex )
	{
		switch( itemIndex ) {
			case 0 :	return Main.I.user.itemData_.item_second_avatar_on_ + 1;	// 아이템 : 파트너 착용
			case 1 :	return Main.I.user.itemData_.item_bomb_power_count_;	// 아이템 : 폭탄 격
			case 2 :	return Main.I.user.itemData_.item_link_bonus_count_ + 1;	// 아이템 : 보석 연결
			case 3 :	return Main.I.user.itemData_.item_cham_on_ + 1;	// 아이템 : 할로윈 참
			case 4 :	return Main.I.user.itemData_.item_mult_gem_count_;	// 아이템 : 보석 강화
			case 5 :	return Main.I.user.itemData_.item_mult_rate_count_ + 1;	// 아이템 : 보석 대박
			case 6 :	return Main.I.user.itemData_.item_time_bonus_count + 1;	// 아이템 : 타임 휨
			default :	return 1;
		}
	}

	/// <summary>
	/// The default of 1 matches GetItemLevel's default, so an unknown index counts as already at
	/// max.
	/// </summary>
	int GetMaxLevel( int itemIndex )
	{
		switch( itemIndex ) {
			case 0 :	return 2;	// 아이템 : 파트너 착용
			case 1 :	return 5;	// 아이템 : 폭탄 격
			case 2 :	return 11;	// 아이템 : 보석 연결
			case 3 :	return 2;	// 아이템 : 할로윈 참
			case 4 :	return 9;	// 아이템 : 보석 강화
			case 5 :	return 6;	// 아이템 : 보석 대박
			case 6 :	return 11;	// 아이템 : 타임 휨
			default :	return 1;
		}
	}

	/// <summary>
	/// Call this after the user's item data changes, because the selected level and spec are cached
	/// and will not update on their own.
	/// </summary>
	public void RefreshInfo()
	{
		SelectItem( selectIndex );
	}

	/// <summary>
	/// This resets the selection to the first slot and recomputes its cached level and spec.
	/// </summary>
	public void Init()
	{
		SelectItem( 0 );
	}
}
