/*
 * Runs the coin shop panel, which lists five fixed packs, each with a buy button. A buy button
 * checks the user's cash and then opens the shared message box with a follow-up callback. If the
 * pack is affordable, confirming runs OnPurchaseReady, which updates the local balances and sends
 * the purchase request. Otherwise the box offers the cash shop through OnGoCandyShop.
 * selectCoinData carries the chosen pack from the buy click to that later callback. Enable
 * registers or unregisters the panel with Main, Update advances the slide and closes at CLOSE_END,
 * and EnableGUI decides on each pass whether the controls take input.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Schema;

public class GUICoinShopDlg : GUIMoveBaseDlg
{
	/// <summary>
	/// One pack row: an icon frame, a coin count, a bonus label shown beside the count, and a price
	/// that is checked against the user's cash.
	/// </summary>
	public class CoinData
	{
		public int img;
		public int count;
		public string etc;
		public int price;

		public CoinData(int _img, int _count, string _etc, int _price)
		{
			this.img = _img;
			this.count = _count;
			this.etc = _etc;
			this.price = _price;
		}
	}


	GUISprite bgSprite;
	GUISprite listBGSprite;
	GUISprite titleSprite;
	GUISprite coinIconSprite;
	GUISprite backSprite;
	GUIStyle closeBtnStyle;
	GUIStyle buyBtnStyle;
	GUIStyle countTextStyle;
	GUIStyle countShadowTextStyle;
	GUIStyle etcTextStyle;
	GUIStyle priceTextStyle;
	/// <summary>
	/// Holds CoinData items in display order; DrawCoinList reads them by index and casts them back.
	/// </summary>
	ArrayList coinDataList = new ArrayList();
	/// <summary>
	/// Set by an affordable buy click and read later by OnPurchaseReady when the message box is
	/// confirmed.
	/// </summary>
	public CoinData selectCoinData = null;
	bool enable_ = false;
	bool enableGUI_ = true;

	public GUICoinShopDlg()
	{
		bgSprite = GUIResMgr.LoadSprite( "bg_main", 0.0f, 0.0f );
		listBGSprite = GUIResMgr.LoadSprite( "bg_info1", 0.0f, 0.0f );
		coinIconSprite = GUIResMgr.LoadSprite( "icon_coin", 0.0f, 0.0f );

		backSprite = GUIResMgr.LoadSprite( "bg_white-box", 0.0f, 0.0f );
		backSprite.Size( Util.WIDTH, Util.HEIGHT );
		backSprite.color = new Color32( 0, 0, 0, 200 );

		closeBtnStyle = new GUIStyle();
		closeBtnStyle.normal.background = GUIResMgr.FindTexture2D( "btn_close" );
		closeBtnStyle.active.background = GUIResMgr.FindTexture2D( "btn_close_pused" );

		buyBtnStyle = new GUIStyle();
		buyBtnStyle.normal.background = GUIResMgr.FindTexture2D( "btn_108-yellow1" );
		buyBtnStyle.active.background = GUIResMgr.FindTexture2D( "btn_108-yellow_pused" );

		countTextStyle = new GUIStyle();
		countTextStyle.alignment = TextAnchor.MiddleLeft;
		countTextStyle.font = TextMgr.FindFont( "nanumfont-bold" );
		countTextStyle.fontSize = 20;
		countTextStyle.normal.textColor = new Color32(33,33,33,255);

		countShadowTextStyle = new GUIStyle();
		countShadowTextStyle.alignment = TextAnchor.MiddleLeft;
		countShadowTextStyle.font = TextMgr.FindFont( "nanumfont-bold" );
		countShadowTextStyle.fontSize = 20;
		countShadowTextStyle.normal.textColor = new Color32(180,180,180,255);

		etcTextStyle = new GUIStyle();
		etcTextStyle.alignment = TextAnchor.MiddleLeft;
		etcTextStyle.font = TextMgr.FindFont( "nanumfont-bold" );
		etcTextStyle.fontSize = 16;
		etcTextStyle.normal.textColor = new Color32(255,0,192,255);

		priceTextStyle = new GUIStyle();
		priceTextStyle.alignment = TextAnchor.MiddleCenter;
		priceTextStyle.font = TextMgr.FindFont( "nanumfont-bold" );
		priceTextStyle.fontSize = 20;
		priceTextStyle.normal.textColor = Color.white;

		coinDataList.Add( new CoinData( 0, 400, string.Empty, 10 ) );
		// The bonus labels match a base rate of 400 coins per 10. At that rate price 50 would give
		// 2,000, so 2,200 is +10%. Likewise 4,000 becomes 4,800 (+20%), 12,000 becomes 15,600
		// (+30%) and 20,000 becomes 30,000 (+50%).
		coinDataList.Add( new CoinData( 1, 2200, "(+10%)", 50 ) );
		coinDataList.Add( new CoinData( 2, 4800, "(+20%)", 100 ) );
		coinDataList.Add( new CoinData( 3, 15600, "(+30%)", 300 ) );
		coinDataList.Add( new CoinData( 4, 30000, "(+50%)", 500 ) );

		this.region = new Rect(
				12.0f,
				74.0f,
				this.bgSprite.width,
				this.bgSprite.height + 100.0f );

		this.targetPos = this.region.y;

		SetInternational();
	}

	public bool enable { get{ return enable_; } set{ Enable(value); } }
	public bool enableGUI { get{ return enableGUI_; } }

	public void SetInternational()
	{
		titleSprite = GUIResMgr.LoadSprite( "tittle_main(" + Main.I.optionData.languageCode + ")", 12, 12.0f );
		titleSprite.SetImgIndex( 2 );
	}

	public void Update()
	{
		if( this.ProcessMove( 20.0f ) == Move.CLOSE_END )
		{
			this.enable = false;
		}

		if( this.enable == false )
		{
			return;
		}
	}

	public void OnGUI()
	{
		if( this.enable == false )
		{
			return;
		}

		this.EnableGUI();
		GUI.enabled = this.enableGUI;

		this.backSprite.OnGUI( true );

		GUI.BeginGroup( this.region );

		bgSprite.OnGUI( true );
		titleSprite.OnGUI( true );

		DrawCoinList();

		if( GUI.Button( new Rect( 406.0f, 0.0f, 50, 50 ), string.Empty, closeBtnStyle ) ||
				Main.I.CheckEscKeyUp() == true )
		{
			this.SetMove( Move.CLOSE );
			AudioMgr.PlaySound( "btn-click", false );
		}

		GUI.EndGroup();
	}

	void DrawCoinList()
	{
		float x = 36.0f;
		float y = 72.0f;
		float gapY = 64.0f;

		// The row count is fixed at five, so coinDataList must hold at least five items; rows land
		// at y = 72, 136, 200, 264 and 328.
		for( uint i = 0; i < 5; ++i )
		{
			CoinData coinData = (CoinData) this.coinDataList[ (int)i ];

			DrawCoin( i, x, y, coinData );

			y += gapY;
		}
	}

	void DrawCoin( uint iconIndex, float x, float y, CoinData coinData )
	{
		listBGSprite.Move( x, y );
		listBGSprite.OnGUI( true );

		coinIconSprite.Move( x + 5, y + 2 );
		// The icon frame comes from the row index passed in.
		coinIconSprite.SetImgIndex( iconIndex );
		coinIconSprite.OnGUI( true );

		// Adds thousands separators, for example 15600 becomes "15,600".
		string cnt = coinData.count.ToString("#,##0");
		// A gray copy is drawn 3 units lower first, giving a drop shadow under the outlined label.
		GUI.Label( new Rect( x + 65, y + 8, 60, 50 ), "X " + cnt, countShadowTextStyle );
		Util.BoldOutlineLabel( new Rect( x + 65, y + 5, 60, 50 ), "X " + cnt, Color.white, countTextStyle );

		GUI.Label( new Rect( x + 175, y + 5, 60, 50 ), coinData.etc, etcTextStyle );

		if( GUI.Button( new Rect( x + 267, y + 3, 108, 54 ), string.Empty, buyBtnStyle ) )
		{
			// Equal cash is enough: with cash 50, the pack priced 50 is allowed.
			if( Main.I.user.GetCash() >= coinData.price )
			{
				selectCoinData = coinData;

				Main.I.guiMessageBoxDlg.Enable( true,
						SystemTextInfo.FindSysTextSpec(10).description,
						OnPurchaseReady );
			}
			else
			{
				Main.I.guiMessageBoxDlg.Enable( true,
						SystemTextInfo.FindSysTextSpec(9).description,
						OnGoCandyShop );
			}

			AudioMgr.PlaySound( "btn-click", false );
		}

		// Drawn after the button so the price appears on top of it.
		Util.BoldOutlineLabel( new Rect( x + 267 + 43, y + 3, 50, 54 ),
				coinData.price.ToString(),
				new Color32(162,113,0,255),
				priceTextStyle );
	}

	private void OnPurchaseReady()
	{
		// The local cash and coin totals change before the request is sent; for example, the pack
		// priced 50 removes 50 cash and adds 2,200 coins.
		Main.I.user.SubCash( selectCoinData.price );
		Main.I.user.AddCoin( selectCoinData.count );

		Main.I.SendCS_PURCHASE_COIN_REQ( (uint) selectCoinData.price, (uint) selectCoinData.count );
	}

	private void OnGoCandyShop()
	{
		Main.I.SendCS_PURCHASE_CASH_OPEN_REQ();
	}

	void Enable( bool enableDlg )
	{
		this.SetMove( enableDlg ? Move.OPEN : Move.CLOSE );
		this.region.y = this.initPos;

		this.enable_ = enableDlg;

		if( this.enable == true )
		{
			// When coming from the cash shop, the slide is skipped by jumping to OPEN_END at
			// targetPos, and the cash shop is closed so only this panel stays up.
			if( Main.I.guiCandyShopDlg.enable == true )
			{
				this.SetMove( Move.OPEN_END );
				this.region.y = this.targetPos;

				Main.I.guiCandyShopDlg.enable = false;
			}

			Main.I.AddDlg( this );
		}
		else
		{
			Main.I.SubDlg( this );
		}
	}

	void EnableGUI()
	{
		bool enableGUI = true;

		if( Main.I.guiWaitDlg.enable == true )
		{
			enableGUI = false;
		}
		else if( Main.I.guiExitDlg.enable == true )
		{
			enableGUI = false;
		}
		else if( Main.I.guiFadeOut.enable == true )
		{
			enableGUI = false;
		}
		else if( Main.I.IsEnableGUIDlg( this ) == false )
		{
			enableGUI = false;
		}
		else if( this.move != Move.OPEN_END )
		{
			enableGUI = false;
		}

		enableGUI_ = enableGUI;
	}
}
