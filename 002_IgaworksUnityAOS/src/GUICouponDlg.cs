/*
 * Shows a coupon entry panel that takes a 16-character code, checks that it parses as a number and
 * sends it to the server. An optional event banner opens a web page through the Android bridge.
 * Enable(true) registers the panel with Main and clears any earlier entry. Update advances the
 * slide and unregisters the panel at CLOSE_END. OnGUI recomputes enableGUI_ before drawing, so
 * every control follows the current blocking state.
 */
using UnityEngine;

public class GUICouponDlg : GUIMoveBaseDlg
{
	protected GUISprite bgSprite;
	protected GUISprite inputBGSprite;
	protected GUISprite titleSprite;
	protected GUISprite okTextSprite;
	protected GUISprite eventBannerSprite;
	protected GUISprite backSprite;
	protected GUIStyle okBtnStyle;
	protected GUIStyle closeBtnStyle;
	protected GUIStyle numberTextStyle;
	protected GUIStyle infoTextStyle;
	string[] numberArray = new string[4];
	string number_ = string.Empty;
	bool enable_ = false;
	bool enableGUI_ = true;

	public GUICouponDlg()
	{
		bgSprite = GUIResMgr.LoadSprite( "bg_pop1", 0.0f, 0.0f );

		inputBGSprite = GUIResMgr.LoadSprite( "bg_pop1_name", 47, 112 );

		// The title asset is fixed here rather than built from the language code.
		titleSprite = GUIResMgr.LoadSprite( "tittle_pop(kr)_coupon", 60.0f, 18.0f );

		okTextSprite = GUIResMgr.LoadSprite( "text_ok", 140.0f, 222.0f );

		eventBannerSprite = GUIResMgr.LoadSprite( "img_event-banner", 25.0f, 310 );

		backSprite = GUIResMgr.LoadSprite( "bg_white-box", 0.0f, 0.0f );
		backSprite.Size( Util.WIDTH, Util.HEIGHT );
		backSprite.color = new Color32( 0, 0, 0, 200 );

		okBtnStyle = new GUIStyle();
		okBtnStyle.normal.background = GUIResMgr.FindTexture2D( "btn_174-green" );
		okBtnStyle.active.background = GUIResMgr.FindTexture2D( "btn_174-green_pused" );

		closeBtnStyle = new GUIStyle();
		closeBtnStyle.normal.background = GUIResMgr.FindTexture2D( "btn_close" );
		closeBtnStyle.active.background = GUIResMgr.FindTexture2D( "btn_close_pused" );

		numberTextStyle = new GUIStyle();
		numberTextStyle.alignment = TextAnchor.MiddleCenter;
		numberTextStyle.font = TextMgr.FindFont( "nanumfont-bold" );
		numberTextStyle.fontSize = 18;
		numberTextStyle.normal.textColor = new Color32( 255, 246, 0, 255 );

		infoTextStyle = new GUIStyle();
		infoTextStyle.alignment = TextAnchor.MiddleCenter;
		infoTextStyle.font = TextMgr.FindFont( "nanumfont-bold" );
		infoTextStyle.fontSize = 20;
		infoTextStyle.normal.textColor = Color.white;

		this.region = new Rect(
				50.0f,
				134.0f,
				this.bgSprite.width,
				this.bgSprite.height + 100.0f );

		this.targetPos = this.region.y;
	}

	public string number { get{ return number_; } }
	public bool enable { get{ return enable_; } set{ Enable(value); } }
	public bool enableGUI { get{ return enableGUI_; } }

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

		Util.BoldOutlineLabel( new Rect( 0, 70, this.region.width, 30.0f), "쿠폰번호를 입력하세요",
				new Color32(25,79,91,255),
				infoTextStyle );
		inputBGSprite.OnGUI( true );

		// Input is capped at 16 characters.
		number_ = GUI.TextField( inputBGSprite.drawRect, number, 16, numberTextStyle );

		// OK works only at exactly 16 characters; with 15 it stays disabled.
		bool enableOKBtn = ( number.Length == 16 ) ? true : false;
		GUI.enabled = enableOKBtn ? this.enableGUI : false;

		if( Util.Button( new Rect( 103, 198, 174, 80 ), string.Empty, okBtnStyle, enableOKBtn ) )
		{
			// This local hides the number property, so the property has to be reached as
			// this.number.
			double number;

			// Only a string that double.TryParse accepts is sent, such as sixteen digits; a code
			// containing letters shows a notification instead.
			if( double.TryParse(this.number, out number) == true )
			{
				Main.I.SendCS_PURCHASE_CASH_BY_COUPON_REQ( this.number );
			}
			else
			{
				Main.I.SetNotify( "유효하지 않은 쿠폰 번호입니다.", 4.0f );
			}

			AudioMgr.PlaySound( "btn-click", false );
		}

		// The OK label gets the same length flag as the button.
		okTextSprite.OnGUI( enableOKBtn );

		GUI.enabled = this.enableGUI;

		// The banner and its button appear only when the event flag is exactly 1.
		if( Main.I.flagData.eventFlag == 1 )
		{
			eventBannerSprite.OnGUI( true );

			if( GUI.Button( eventBannerSprite.drawRect, string.Empty, GUIStyle.none ) )
			{
				// Opens the fixed event page through the Android bridge's gotoWeb call.
				AndroidManager.I.Call( "gotoWeb", "http://www.event-shop.example/FrontStore/PointBBS/iBoardView.phtml?bbsid=pbbs_event&iArticleId=10", 0 );
				AudioMgr.PlaySound( "btn-click", false );
			}
		}

		if( GUI.Button( new Rect( 330.0f, 0.0f, 50, 50 ), string.Empty, closeBtnStyle ) ||
				Main.I.CheckEscKeyUp() == true )
		{
			this.SetMove( Move.CLOSE );
			AudioMgr.PlaySound( "btn-click", false );
		}

		GUI.EndGroup();
	}

	/// <summary>
	/// Resets the entered code and the numberArray slots, the same clearing that Enable(true)
	/// performs.
	/// </summary>
	public void ClearTextField()
	{
		for( int i = 0; i < 4; ++i )
		{
			numberArray[i] = string.Empty;
		}

		number_ = string.Empty;
	}

	void Enable( bool enableDlg )
	{
		this.SetMove( enableDlg ? Move.OPEN : Move.CLOSE );
		this.region.y = this.initPos;

		enable_ = enableDlg;

		if( enable == true )
		{
			Main.I.AddDlg( this );

			// Each open starts from an empty code.
			for( int i = 0; i < 4; ++i )
			{
				numberArray[i] = string.Empty;
			}

			number_ = string.Empty;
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
