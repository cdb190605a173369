/*
 * Draws the fixed bottom bar of six icon buttons and opens the matching dialog or store tab when
 * one is pressed. Update must run each frame so the avatar button's flash sprite can start and
 * advance, and OnGUI then draws the bar inside region, placing the buttons left to right at a
 * fixed step. The enable flag gates both methods. enableGUI only sets GUI.enabled, so the bar
 * stays visible while its buttons ignore input.
 */
using UnityEngine;

public class GUIBottomIconBarDlg
{
	RandomPlayEffect	avatarBtnEffect;
	
	GUISprite			mailCountBgSprite;
	GUISprite			avatarBtnEffectSprite;

	GUIStyle			avatarBtnStyle;
	GUIStyle			profileBtnStyle;
	GUIStyle			mailBtnStyle;
	GUIStyle			friendBtnStyle;
	GUIStyle			optionBtnStyle;
	GUIStyle			googleBtnStyle;
	
	GUIStyle			mailCountTextStyle;
	
	Rect				region;
	
	//---------------------------------------------------------------------------------------

	bool	enable_		= true;
	public bool enable
	{
		get { return enable_;  }
		set { enable_ = value; }
    }

    bool enableGUI_ = true;
    public bool enableGUI
	{
        get { return enableGUI_; }
        set { enableGUI_ = value; }
	}
	
	/// <summary>
	/// Loads all sprites and textures once. Each button style has a normal and a pressed texture,
	/// and the badge text style is centred so the count sits in the middle of its background
	/// sprite.
	/// </summary>
	public GUIBottomIconBarDlg()
	{
		avatarBtnEffect = new RandomPlayEffect(2.0f, 10.0f);
		
		mailCountBgSprite		= GUIResMgr.LoadSprite("icon_message_notifications");
		avatarBtnEffectSprite 	= GUIResMgr.LoadSprite("fx_menu_btn", 11, 5);
		
		avatarBtnStyle = new GUIStyle();
		avatarBtnStyle.normal.background 	= GUIResMgr.FindTexture2D("btn_icon_avatar");
		avatarBtnStyle.active.background	= GUIResMgr.FindTexture2D("btn_icon_avatar_pused");
		
		profileBtnStyle = new GUIStyle();
		profileBtnStyle.normal.background 	= GUIResMgr.FindTexture2D("btn_icon_profile");
		profileBtnStyle.active.background	= GUIResMgr.FindTexture2D("btn_icon_profile_pused");
		
		mailBtnStyle = new GUIStyle();
		mailBtnStyle.normal.background 		= GUIResMgr.FindTexture2D("btn_icon_message");
		mailBtnStyle.active.background		= GUIResMgr.FindTexture2D("btn_icon_message_pused");
		
		friendBtnStyle = new GUIStyle();
		friendBtnStyle.normal.background 	= GUIResMgr.FindTexture2D("btn_icon_friend");
		friendBtnStyle.active.background	= GUIResMgr.FindTexture2D("btn_icon_friend_pused");
		
		optionBtnStyle = new GUIStyle();
		optionBtnStyle.normal.background 	= GUIResMgr.FindTexture2D("btn_icon_settings");
		optionBtnStyle.active.background	= GUIResMgr.FindTexture2D("btn_icon_settings_pused");
		
		googleBtnStyle = new GUIStyle();
		googleBtnStyle.normal.background 	= GUIResMgr.FindTexture2D("btn_icon_achievement");
        googleBtnStyle.active.background	= GUIResMgr.FindTexture2D("btn_icon_achievement_pused");
		
		mailCountTextStyle = new GUIStyle();
		mailCountTextStyle.alignment			= TextAnchor.MiddleCenter;
		mailCountTextStyle.font					= TextMgr.FindFont("nanumfont-bold");
		mailCountTextStyle.fontSize				= 14;
		mailCountTextStyle.normal.textColor		= Color.white;
		
		region			= new Rect(0, 635, Util.WIDTH, 85);
	}
	
	public void Update()
	{
		if(enable == false)
			return;
			
		// A new flash starts only on frames where the effect object reports true. The sprite still
		// updates every frame so that an animation already playing keeps advancing.
		if(avatarBtnEffect.Update() == true)
		{
			avatarBtnEffectSprite.PlayAnim("fx_menu_btn-anim");
		}
		avatarBtnEffectSprite.Update();
	}
	
	public void OnGUI()
	{
        if (enable == false)
            return;

		GUI.enabled = enableGUI;
		
        // The coordinates below are relative to region, so the bar's screen position comes only
        // from the region set in the constructor.
        GUI.BeginGroup(region);

        float halfInterval = 4.0f;
		float x;
		float y				= 5.0f;
		float interval		= 78.0f;
		
		// Button x positions step by 78 from 11, giving 11, 89, 167, 245, 323 and 401. Each button
		// is 70 wide, which leaves 8 pixels between buttons.
		x = 0 + halfInterval + 7.0f;
		
		if(GUI.Button(new Rect(x, y, 70, 74), "", avatarBtnStyle) == true)
		{
			// Inside the store the tab is just switched. From anywhere else, the sale event info
			// is requested first and the store is opened at the avatar tab.
			if(Main.I.mainState == Main.MainState.STORE)
			{
				Main.I.store.SetTap(Store.Tap.AVATAR);
			}
			else
			{
				Main.I.SendCS_SALE_EVENT_INFO_REQ();
				Main.I.store.SetBaseTap(Store.Tap.AVATAR);	
			}
			AudioMgr.PlaySound("btn-click");
		}
		// This is drawn after the avatar button so the flash appears on top of it.
		if(avatarBtnEffectSprite.IsPlayAnim() == true)
		{
			avatarBtnEffectSprite.OnGUI(true);
		}
		
		x += interval;
        if (GUI.Button(new Rect(x, y, 70, 74), "", profileBtnStyle) == true)
		{	
            Main.I.guiProfileDlg.enable = true;
			AudioMgr.PlaySound("btn-click");
		}
        x += interval;
        if (GUI.Button(new Rect(x, y, 70, 74), "", mailBtnStyle) == true)
		{
            Main.I.guiMailDlg.enable = true;
			AudioMgr.PlaySound("btn-click");
		}
		// The badge only shows for a positive count. For the mail button at x 167 it moves to
		// (214, 2), overlapping the button's top right corner, and the count is drawn centred in
		// the sprite's drawRect.
		if(Main.I.guiMailDlg.GetMailCount() > 0)
		{	
			mailCountBgSprite.Move(x + 47, y - 3);
			mailCountBgSprite.OnGUI(true);
			GUI.Label(mailCountBgSprite.drawRect, Main.I.guiMailDlg.GetMailCount().ToString(), mailCountTextStyle);
		}
		
		x += interval;
        if (GUI.Button(new Rect(x, y, 70, 74), "", friendBtnStyle) == true)
		{
            Main.I.guiFriendDlg.enable = true;
			AudioMgr.PlaySound("btn-click");
		}
		
		x += interval;
        if (GUI.Button(new Rect(x, y, 70, 74), "", optionBtnStyle) == true)
		{
            Main.I.guiOptionDlg.enable = true;
			AudioMgr.PlaySound("btn-click");
		}
		
		x += interval;
        if (GUI.Button(new Rect(x, y, 70, 74), "", googleBtnStyle) == true)
		{
            // The achievement icon opens a different dialog depending on whether the game-service
            // manager reports a login.
            if (GooglePlayGameServiceManager.I.isLogin == true)
            {
                Main.I.guiGooglePlayGameDlg.enable = true;
            }
            else
            {
                Main.I.guiGoogleLoginDlg.enable = true;
            }
            AudioMgr.PlaySound("btn-click");
		}

        GUI.EndGroup();
    }
}
