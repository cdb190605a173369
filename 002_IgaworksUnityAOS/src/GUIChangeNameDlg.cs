/*
 * Shows a modal rename panel that slides in over a dimmed screen and lets the player edit their
 * name. It either closes, or asks the server through Main to apply the new name. Enable(true)
 * registers the panel with Main and preloads the current user name. Update advances the slide each
 * frame and, once the move reports CLOSE_END, runs Enable(false) to unregister it. OnGUI
 * recomputes enableGUI_ through EnableGUI before drawing, so every control in that pass follows
 * the current blocking state.
 */
using UnityEngine;
using System.Xml.Schema;

public class GUIChangeNameDlg : GUIMoveBaseDlg
{
	GUISprite bgSprite;
	GUISprite inputBGSprite;
	GUISprite titleSprite;
	GUISprite okTextSprite;
	GUISprite backSprite;
	GUIStyle okBtnStyle;
	GUIStyle closeBtnStyle;
	GUIStyle nameTextStyle;
	GUIStyle infoTextStyle;
	/// <summary>
	/// Edited name: GUI.TextField rewrites it on each OnGUI pass, and Enable(true) seeds it with
	/// the current user name.
	/// </summary>
	string name_ = string.Empty;
	bool enable_ = false;
	bool enableGUI_ = true;

	public GUIChangeNameDlg()
	{
		bgSprite = GUIResMgr.LoadSprite( "bg_pop1", 0.0f, 0.0f );

		inputBGSprite = GUIResMgr.LoadSprite( "bg_pop1_name", 47, 112 );

		okTextSprite = GUIResMgr.LoadSprite( "text_ok", 140.0f, 222.0f );

		backSprite = GUIResMgr.LoadSprite( "bg_white-box", 0.0f, 0.0f );
		// Stretched to the full screen and tinted black at alpha 200, dimming everything behind
		// the panel.
		backSprite.Size( Util.WIDTH, Util.HEIGHT );
		backSprite.color = new Color32( 0, 0, 0, 200 );

		okBtnStyle = new GUIStyle();
		okBtnStyle.normal.background = GUIResMgr.FindTexture2D( "btn_174-green" );
		okBtnStyle.active.background = GUIResMgr.FindTexture2D( "btn_174-green_pused" );

		closeBtnStyle = new GUIStyle();
		closeBtnStyle.normal.background = GUIResMgr.FindTexture2D( "btn_close" );
		closeBtnStyle.active.background = GUIResMgr.FindTexture2D( "btn_close_pused" );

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

		this.region = new Rect(
				50.0f,
				134.0f,
				this.bgSprite.width,
				this.bgSprite.height );

		// The constructor's y is kept as the resting position of the slide.
		this.targetPos = this.region.y;

		SetInternational();
	}

	public string name { get{ return name_; } }
	public bool enable { get{ return enable_; } set{ Enable(value); } }
	public bool enableGUI { get{ return enableGUI_; } }

	public void SetInternational()
	{
		// The title asset name is built from the language code and frame 0 is chosen; calling this
		// again reloads the title for a changed code.
		titleSprite = GUIResMgr.LoadSprite( "tittle_pop(" + Main.I.optionData.languageCode + ")", 60, 18.0f );
		titleSprite.SetImgIndex( 0 );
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

		// Drawn before BeginGroup, so it uses screen coordinates and covers the whole screen
		// rather than just the panel.
		this.backSprite.OnGUI( true );

		GUI.BeginGroup( this.region );

		bgSprite.OnGUI( true );
		titleSprite.OnGUI( true );
		Util.BoldOutlineLabel( new Rect(70.0f, 60.0f, 235.0f, 45.0f), SystemTextInfo.FindSysTextSpec(14).description,
				new Color32(31,124,155,255),
				infoTextStyle );
		inputBGSprite.OnGUI( true );

		// Accepts at most 12 characters.
		name_ = GUI.TextField( inputBGSprite.drawRect, name, 12, nameTextStyle );

		// An empty name disables only the OK button; the close button goes back to enableGUI
		// below.
		GUI.enabled = ( 0 < name.Length ) ? this.enableGUI : false;

		if( GUI.Button( new Rect( 103, 198, 174, 80 ), string.Empty, okBtnStyle ) )
		{
			// An unchanged name sends nothing and just closes, so pressing OK right after opening
			// makes no request.
			if( name.Equals( Main.I.user.GetName() ) == true )
			{
				this.SetMove( Move.CLOSE );
			}
			else
			{
				Main.I.SendCS_CHANGE_USER_NAME_REQ( name );
			}

			AudioMgr.PlaySound( "btn-click", false );
		}

		okTextSprite.OnGUI( true );

		GUI.enabled = this.enableGUI;

		// Because of short-circuit evaluation, the escape check runs only when the close button
		// was not clicked in this pass.
		if( GUI.Button( new Rect( 330.0f, 0.0f, 50, 50 ), string.Empty, closeBtnStyle ) ||
				Main.I.CheckEscKeyUp() == true )
		{
			this.SetMove( Move.CLOSE );
			AudioMgr.PlaySound( "btn-click", false );
		}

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
			name_ = Main.I.user.GetName();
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
			// Input stays off while the panel is still sliding, until the move reaches OPEN_END.
			enableGUI = false;
		}

		enableGUI_ = enableGUI;
	}
}
