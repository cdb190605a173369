using UnityEngine;

/// <summary>
/// Terms dialog shown to players in Korea on first start, with one check box for each of its two
/// parts. OK is live once both are ticked; it closes the dialog, and Openning moves on once enable
/// is cleared at the end of the close slide. There is no close button.
/// </summary>
public class GUIAgreementDlg : GUIMoveBaseDlg
{
	GUISprite bgSprite;
	GUISprite backSprite;
	GUISprite[] titleSprite = new GUISprite[2];
	GUISprite[] checkBoxSprite = new GUISprite[2];
	GUISprite[] checkIconSprite = new GUISprite[2];
	GUISprite okTextSprite;
	GUIStyle okBtnStyle;

	bool[] check = new bool[2];

	bool enable_ = false;
	bool enableGUI_ = true;

	public GUIAgreementDlg()
	{
		bgSprite = GUIResMgr.LoadSprite( "bg_main", 0.0f, 0.0f );

		backSprite = GUIResMgr.LoadSprite( "bg_white-box", 0.0f, 0.0f );
		backSprite.Size( Util.WIDTH, Util.HEIGHT );
		backSprite.color = new Color32( 0, 0, 0, 200 );

		// Each part has its title on the left and its check box on the right of the same row.
		titleSprite[0] = GUIResMgr.LoadSprite( "tittle_(kr)accept1", 12.0f, 12.0f );
		titleSprite[1] = GUIResMgr.LoadSprite( "tittle_(kr)accept2", 12.0f, 225.0f );
		for( int i = 0; i < 2; i++ )
		{
			checkBoxSprite[i] = GUIResMgr.LoadSprite( "bg_check-box2", 396.0f, titleSprite[i].pos.y );
			checkIconSprite[i] = GUIResMgr.LoadSprite( "icon_check2", 403.0f, titleSprite[i].pos.y + 7.0f );
		}

		okTextSprite = GUIResMgr.LoadSprite( "text_ok", 177.0f, 489.0f );

		okBtnStyle = new GUIStyle();
		okBtnStyle.normal.background = GUIResMgr.FindTexture2D( "btn_174-green" );
		okBtnStyle.active.background = GUIResMgr.FindTexture2D( "btn_174-green_pused" );

		// The region is 100 px taller than the panel so the OK button below it stays inside the
		// group.
		this.region = new Rect( 13.0f, 74.0f, this.bgSprite.width, this.bgSprite.height + 100.0f );
		this.targetPos = this.region.y;
	}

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

		for( int i = 0; i < 2; i++ )
		{
			titleSprite[i].OnGUI( true );

			// Tapping the box ticks or clears it.
			if( GUI.Button( checkBoxSprite[i].drawRect, string.Empty, GUIStyle.none ) )
			{
				check[i] = !check[i];
				AudioMgr.PlaySound( "btn-click", false );
			}
			checkBoxSprite[i].OnGUI( true );
			if( check[i] )
			{
				checkIconSprite[i].OnGUI( true );
			}
		}

		bool enableOKBtn = ( check[0] && check[1] ) ? this.enableGUI : false;

		GUI.enabled = enableOKBtn;

		if( Util.Button( new Rect( 140, 465, 174, 80 ), string.Empty, okBtnStyle, enableOKBtn ) )
		{
			this.SetMove( Move.CLOSE );
			AudioMgr.PlaySound( "btn-click", false );
		}

		okTextSprite.OnGUI( enableOKBtn );

		GUI.enabled = this.enableGUI;

		GUI.EndGroup();
	}

	/// <summary>
	/// Each open starts with both boxes clear. The dialog is registered with Main while it is open.
	/// </summary>
	void Enable( bool enableDlg )
	{
		this.SetMove( enableDlg ? Move.OPEN : Move.CLOSE );
		this.region.y = this.initPos;

		enable_ = enableDlg;

		if( this.enable == true )
		{
			Main.I.AddDlg( this );
			check[0] = false;
			check[1] = false;
		}
		else
		{
			Main.I.SubDlg( this );
		}
	}

	/// <summary>
	/// Input is blocked while any shared window is up, while another dialog is on top, or until the
	/// open slide completes.
	/// </summary>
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
