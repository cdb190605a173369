/*
 * Shows the name panel for a new user. The player types a name and OK sends a new-user request
 * with it, while a second button sends the same request with an empty string. Enable(true)
 * registers the panel with Main and clears the field. Update advances the slide and unregisters
 * the panel at CLOSE_END. Neither button closes the panel here, and there is no close button or
 * escape handling.
 */
using UnityEngine;
using System.Xml.Schema;

public class GUICreateNameDlg : GUIMoveBaseDlg
{
	GUISprite bgSprite;
	GUISprite inputBGSprite;
	GUISprite titleSprite;
	GUISprite okTextSprite;
	GUISprite backSprite;
	GUIStyle okBtnStyle;
	GUIStyle autoCreateBtnStyle;
	GUIStyle nameTextStyle;
	GUIStyle infoTextStyle;
	GUIStyle autoCreateTextStyle;
	/// <summary>
	/// The typed name: GUI.TextField rewrites it on each pass, and it is emptied on each open.
	/// </summary>
	string name_ = string.Empty;
	bool enable_ = false;
	bool enableGUI_ = true;

	public GUICreateNameDlg()
	{
		bgSprite = GUIResMgr.LoadSprite( "bg_pop1", 0.0f, 0.0f );

		inputBGSprite = GUIResMgr.LoadSprite( "bg_pop1_name", 47, 112 );

		okTextSprite = GUIResMgr.LoadSprite( "text_ok", 140.0f, 222.0f );

		backSprite = GUIResMgr.LoadSprite( "bg_white-box", 0.0f, 0.0f );
		backSprite.Size( Util.WIDTH, Util.HEIGHT );
		backSprite.color = new Color32( 0, 0, 0, 200 );

		okBtnStyle = new GUIStyle();
		okBtnStyle.normal.background = GUIResMgr.FindTexture2D( "btn_174-green" );
		okBtnStyle.active.background = GUIResMgr.FindTexture2D( "btn_174-green_pused" );

		autoCreateBtnStyle = new GUIStyle();
		autoCreateBtnStyle.normal.background = GUIResMgr.FindTexture2D( "btn_146-blue" );
		autoCreateBtnStyle.active.background = GUIResMgr.FindTexture2D( "btn_146-blue_pused" );

		nameTextStyle = new GUIStyle();
		nameTextStyle.alignment = TextAnchor.MiddleCenter;
		nameTextStyle.font = TextMgr.FindFont( "nanumfont-bold" );
		nameTextStyle.fontSize = 16;
		nameTextStyle.normal.textColor = Color.white;

		infoTextStyle = new GUIStyle();
		infoTextStyle.alignment = TextAnchor.MiddleCenter;
		infoTextStyle.font = TextMgr.FindFont( "nanumfont-bold" );
		infoTextStyle.fontSize = 14;
		infoTextStyle.normal.textColor = Color.white;

		autoCreateTextStyle = new GUIStyle();
		autoCreateTextStyle.alignment = TextAnchor.MiddleCenter;
		autoCreateTextStyle.font = TextMgr.FindFont( "nanumfont-bold" );
		autoCreateTextStyle.fontSize = 22;
		autoCreateTextStyle.normal.textColor = Color.white;

		// The group is 100 units taller than the background sprite, leaving room for controls
		// below it.
		this.region = new Rect(
				50.0f,
				134.0f,
				this.bgSprite.width,
				this.bgSprite.height + 100.0f );

		this.targetPos = this.region.y;

		SetInternational();
	}

	public string name { get{ return name_; } }
	public bool enable { get{ return enable_; } set{ Enable(value); } }
	public bool enableGUI { get{ return enableGUI_; } }

	public void SetInternational()
	{
		titleSprite = GUIResMgr.LoadSprite( "tittle_pop(" + Main.I.optionData.languageCode + ")", 60, 18.0f );
		// Uses the same title sheet as the rename panel, but frame 2.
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
		Util.BoldOutlineLabel( new Rect(70.0f, 60.0f, 235.0f, 45.0f), SystemTextInfo.FindSysTextSpec(14).description,
				new Color32(31,124,155,255),
				infoTextStyle );
		inputBGSprite.OnGUI( true );

		// Capped at 12 characters.
		name_ = GUI.TextField( inputBGSprite.drawRect, name, 12, nameTextStyle );

		// Folds enableGUI in, so OK is off either for an empty name or while input is blocked.
		bool enableOKBtn = ( 0 < name.Length ) ? this.enableGUI : false;

		GUI.enabled = enableOKBtn;

		if( Util.Button( new Rect( 103, 198, 174, 80 ), string.Empty, okBtnStyle, enableOKBtn ) )
		{
			// The panel stays open after sending; nothing in this code closes it.
			Main.I.SendCS_NEW_USER_DATA_REQ( name );

			AudioMgr.PlaySound( "btn-click", false );
		}

		okTextSprite.OnGUI( enableOKBtn );

		GUI.enabled = this.enableGUI;

		// Gated by GUI.enabled alone, so it works even with an empty field.
		if( Util.Button( new Rect( 117, 320, 146, 72 ), string.Empty, autoCreateBtnStyle ) )
		{
			// Sends the new-user request with an empty name, whatever has been typed.
			Main.I.SendCS_NEW_USER_DATA_REQ( string.Empty );
			AudioMgr.PlaySound( "btn-click", false );
		}

		// Drawn after the button on the same rectangle, so the text shows on top of it.
		Util.BoldOutlineLabel( new Rect(117.0f, 320.0f, 146.0f, 72.0f), SystemTextInfo.FindSysTextSpec(158).description,
				new Color32(0,87,145,255),
				autoCreateTextStyle );

		GUI.EndGroup();
	}

	void Enable( bool enableDlg )
	{
		this.SetMove( enableDlg ? Move.OPEN : Move.CLOSE );
		this.region.y = this.initPos;

		enable_ = enableDlg;

		if( this.enable == true )
		{
			Main.I.AddDlg( this );
			name_ = string.Empty;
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
			// Input stays off until the open slide reaches OPEN_END.
			enableGUI = false;
		}

		enableGUI_ = enableGUI;
	}
}
