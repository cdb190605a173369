/*
 * Runs a sliding settings dialog. Update advances the open/close slide and a pulsing highlight
 * alpha. OnGUI draws toggles, language flags, account buttons and links on each frame while the
 * dialog is enabled. Toggles and the language choice write straight into Main.I.optionData, so
 * changes take effect at once. Opening through enable snapshots optionData into oldOptionData;
 * closing saves the options and compares them with that snapshot, sending push-registration and
 * language requests only for values that changed. Input is greyed out while another blocking
 * overlay is up or the slide has not finished.
 */
using UnityEngine;

public class GUIOptionDlg : GUIMoveBaseDlg
{
    private GUISprite bgSprite;
    private GUISprite languageBGSprite;
    private GUISprite userIdBGSprite;
    private GUISprite versionBGSprite;
    private GUISprite lineBGSprite;
    private GUISprite titleSprite;
    private GUISprite iconSprite;
    /// <summary>
    /// Element 0 is drawn for an option value of 0 and element 1 for a value of 1. The toggles
    /// index this array directly with the stored value, so each option must stay 0 or 1.
    /// </summary>
    private GUISprite[] checkBoxBGSprite = new GUISprite[2];
    private GUISprite languageIconSprite;
    private GUISprite languageSelectSprite;
    private GUISprite youtubeSprite;
    private GUISprite backSprite;

    private GUIStyle closeBtnStyle;
    private GUIStyle resetBtnStyle;
    private GUIStyle baseBtnStyle;
    private GUIStyle blogBtnStyle;
    private GUIStyle googleBtnStyle;
    private GUIStyle facebookBtnStyle;
    private GUIStyle userIdTextStyle;
    private GUIStyle versionTextStyle;
    private GUIStyle baseTextStyle;

    /// <summary>
    /// Snapshot of the options taken when the dialog opens. On close it is compared with the live
    /// options to decide which server requests to send.
    /// </summary>
    private Main.OptionData oldOptionData = new Main.OptionData();
    /// <summary>
    /// The order here sets both the sprite frame index and the left-to-right position of each
    /// language icon.
    /// </summary>
    private string[] languageCodeArray = new string[5];
    /// <summary>
    /// selectIconAlpha drives the fading alpha of the selected-language marker; this flag says
    /// whether that alpha is currently rising or falling.
    /// </summary>
    private bool selectIconAlphaInc = true;
    private float selectIconAlpha = 0;
    private bool enable_ = false;
    private string version = string.Empty;
    private string userId = string.Empty;
    /// <summary>
    /// Recomputed in every OnGUI by EnableGUI; while false, all buttons in the dialog are inert for
    /// that frame.
    /// </summary>
    private bool enableGUI_ = true;

    public bool enable
    {
        get { return enable_; }
        // Setting goes through Enable, which starts the slide and registers or unregisters the
        // dialog. Enable does not compare with the current value, so assigning the same value
        // again repeats those side effects.
        set { Enable(value); }
    }

    public bool enableGUI
    {
        get { return enableGUI_; }
    }

    public GUIOptionDlg()
    {
        this.bgSprite = GUIResMgr.LoadSprite("bg_main");
        this.checkBoxBGSprite[0] = GUIResMgr.LoadSprite("bg_set_check-box1");
        this.checkBoxBGSprite[1] = GUIResMgr.LoadSprite("bg_set_check-box2");
        this.languageBGSprite = GUIResMgr.LoadSprite("bg_setting_lenguage", 50, 275);
        this.userIdBGSprite = GUIResMgr.LoadSprite("bg_main_text", 48, 404);
        this.versionBGSprite = GUIResMgr.LoadSprite("bg_version2");
        this.lineBGSprite = GUIResMgr.LoadSprite("img_line", 28, 254);
        
        this.iconSprite = GUIResMgr.LoadSprite("icon_set");
        this.languageIconSprite = GUIResMgr.LoadSprite("icon_flag_language");
        this.languageSelectSprite = GUIResMgr.LoadSprite("icon_language_on");
        this.youtubeSprite = GUIResMgr.LoadSprite("icon_btn_you-tube", 164, 536);

        this.backSprite = GUIResMgr.LoadSprite("bg_white-box");
        this.backSprite.Size(Util.WIDTH, Util.HEIGHT);
        this.backSprite.color = new Color32(0, 0, 0, 200);

        this.closeBtnStyle = new GUIStyle();
        this.closeBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_close");
        this.closeBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_close_pused");

        this.resetBtnStyle = new GUIStyle();
        this.resetBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_reset");
        this.resetBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_reset_pushed");

        this.baseBtnStyle = new GUIStyle();
        this.baseBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_128-gray");
        this.baseBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_128-gray_pused");
        this.blogBtnStyle = new GUIStyle();
        this.blogBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_146-blue");
        this.blogBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_146-blue_pused");
        this.googleBtnStyle = new GUIStyle();
        this.googleBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_146-google");
        this.googleBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_146-google_pused");
        this.facebookBtnStyle = new GUIStyle();
        this.facebookBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_146-facebook");
        this.facebookBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_146-facebook_pused");

        this.userIdTextStyle = new GUIStyle();
        this.userIdTextStyle.alignment = TextAnchor.MiddleLeft;
        this.userIdTextStyle.font = TextMgr.FindFont("nanumfont-bold");
        this.userIdTextStyle.fontSize = 12;
        this.userIdTextStyle.normal.textColor = Color.white;

        this.versionTextStyle = new GUIStyle();
        this.versionTextStyle.alignment = TextAnchor.MiddleCenter;
        this.versionTextStyle.font = TextMgr.FindFont("nanumfont-bold");
        this.versionTextStyle.fontSize = 14;
        this.versionTextStyle.normal.textColor = new Color32(255, 250, 107, 255);

        this.baseTextStyle = new GUIStyle();
        this.baseTextStyle.alignment = TextAnchor.MiddleCenter;
        this.baseTextStyle.font = TextMgr.FindFont("nanumfont-bold");
        this.baseTextStyle.fontSize = 18;
        this.baseTextStyle.normal.textColor = Color.white;

        this.languageCodeArray[0] = "cn";
        this.languageCodeArray[1] = "tw";
        this.languageCodeArray[2] = "kr";
        this.languageCodeArray[3] = "us";
        this.languageCodeArray[4] = "jp";

        // The height adds 150 to the background's height. GUI.BeginGroup clips drawing to this
        // rect, so anything placed past it would be cut off. targetPos keeps this y as the slide
        // destination.
        this.region = new Rect(12, 74, this.bgSprite.width, this.bgSprite.height + 150);
        this.targetPos = this.region.y;
        // The title image name embeds the language code, so the title follows a language change
        // only when SetInternational is called again.
        this.SetInternational();
    }

    public void SetInternational()
    {
        // The sprite name is built from the current code; for example "kr" gives
        // "tittle_main(kr)".
        this.titleSprite = GUIResMgr.LoadSprite("tittle_main(" + Main.I.optionData.languageCode + ")", 12, 12);
        this.titleSprite.SetImgIndex(7);
    }

    public void Update()
    {
        // When the close slide finishes, setting enable to false runs Enable(false), which saves
        // the options and sends any change requests. The early return then stops the alpha pulse
        // while the dialog is closed.
        GUIMoveBaseDlg.Move moveState = this.ProcessMove();
        if (moveState == GUIMoveBaseDlg.Move.CLOSE_END)
        {
            this.enable = false;
        }

        if (!this.enable)
            return;

        this.ProcessSelectIconAlpha();
    }

    private void ProcessSelectIconAlpha()
    {
        // The alpha moves by frame time, so a full rise from 0 to 1 takes about one second and a
        // full pulse about two at any frame rate. For example, at 60 fps each frame moves it by
        // about 0.017. The value is clamped at each end before the direction reverses.
        float t = Time.deltaTime;
        if (this.selectIconAlphaInc)
        {
            this.selectIconAlpha += t;
            if (this.selectIconAlpha >= 1)
            {
                this.selectIconAlpha = 1;
                this.selectIconAlphaInc = false;
            }
        }
        else
        {
            this.selectIconAlpha -= t;
            if (this.selectIconAlpha <= 0)
            {
                this.selectIconAlpha = 0;
                this.selectIconAlphaInc = true;
            }
        }
    }

    public void OnGUI()
    {
        if (!this.enable)
            return;
                
        // EnableGUI must run before GUI.enabled is set, because it refreshes enableGUI for this
        // frame. backSprite is drawn before the group begins so the dark overlay covers the whole
        // screen and not just the panel.
        EnableGUI();
        GUI.enabled = this.enableGUI;
        this.backSprite.OnGUI(true);
        GUI.BeginGroup(this.region);

        this.bgSprite.OnGUI(true);
        titleSprite.OnGUI(true);
        DrawIcon();        
        this.lineBGSprite.OnGUI(true);
        DrawLanguage();

        this.userIdBGSprite.OnGUI(true);
        // userIdTextStyle is shared between both labels. It is switched to size 14 and a cyan
        // colour for the caption, then restored to 12 and white for the id, so the order of these
        // lines matters.
        userIdTextStyle.fontSize = 14;
        userIdTextStyle.normal.textColor = new Color32(93, 222, 255, 255);
        Util.BoldOutlineLabel(new Rect(this.userIdBGSprite.pos.x + 15, this.userIdBGSprite.pos.y, 60, this.userIdBGSprite.height), "User ID", new Color32(19, 56, 64, 255), userIdTextStyle);
        userIdTextStyle.fontSize = 12;
        userIdTextStyle.normal.textColor = Color.white;
        Util.BoldOutlineLabel(new Rect(this.userIdBGSprite.pos.x + 80, this.userIdBGSprite.pos.y, 185, this.userIdBGSprite.height), this.userId, new Color32(23, 74, 85, 255), userIdTextStyle);

        // The reset button appears only when the language is kr. Clicking it does not send
        // anything directly; it opens the message box and passes OnReset as the callback.
        if (Main.I.optionData.languageCode.Equals("kr"))
        {
            if (GUI.Button(new Rect(340, 400, 70, 42), string.Empty, this.resetBtnStyle))
            {
                Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(160).description
                    , OnReset, null);
                AudioMgr.PlaySound("btn-click");
            }
        }

        if (GUI.Button(new Rect(0, 456, 146, 72), string.Empty, this.blogBtnStyle))
        {
            // The page opened in the web view depends on the language: kr gets the first link and
            // every other language gets the second.
            string url = string.Empty;
            if (Main.I.optionData.languageCode.Equals("kr"))
            {
                url = "http://blog.example/studio/50190652127";
            }
            else
            {
                url = "http://blog.example/studio/50190652175";
            }

            Main.I.guiWebViewDlg.Enable(true, url);
            AudioMgr.PlaySound("btn-click");
        }
        // The label is drawn after, and on top of, the empty-text button. The button handles the
        // click and the label supplies the localized text.
        Util.BoldOutlineLabel(new Rect(0, 456, 146, 72), SystemTextInfo.FindSysTextSpec(81).description, new Color32(0, 87, 145, 255), this.baseTextStyle);

        // Login state is read once before the button, so the click action and the label agree
        // within the frame. State 0 opens the login dialog and 1 logs out; the label text id is
        // 111 + state, giving 111 when logged out and 112 when logged in.
        int gameCenterLoginState = GooglePlayGameServiceManager.I.isLogin ? 1 : 0;
        if (GUI.Button(new Rect(155, 456, 146, 72), string.Empty, this.googleBtnStyle))
        {
            if (gameCenterLoginState == 0)
            {
                Main.I.guiGoogleLoginDlg.enable = true;
            }
            else
            {
                GooglePlayGameServiceManager.I.Logout();
            }
            AudioMgr.PlaySound("btn-click");
        }
        Util.BoldOutlineLabel(new Rect(204, 456, 90, 72), SystemTextInfo.FindSysTextSpec(111 + gameCenterLoginState).description, new Color32(146, 36, 20, 255), this.baseTextStyle);

        // Same pattern as the Google button: 0 logs in and 1 logs out, and the label id is 82 when
        // logged out and 83 when logged in.
        int facebookLoginState = FacebookManager.I.isLogin ? 1 : 0;
        if (GUI.Button(new Rect(310, 456, 146, 72), string.Empty, this.facebookBtnStyle))
        {
            if (facebookLoginState == 0)
            {
                FacebookManager.I.Login();
            }
            else
            {
                FacebookManager.I.Logout();
            }
            AudioMgr.PlaySound("btn-click");
        }
        Util.BoldOutlineLabel(new Rect(354, 456, 90, 72), SystemTextInfo.FindSysTextSpec(82 + facebookLoginState).description, new Color32(46, 68, 114, 255), this.baseTextStyle);

        // The close button or the Esc key only starts the closing slide. The dialog is actually
        // disabled later, in Update, once the slide reaches CLOSE_END.
        if (GUI.Button(new Rect(406, 0, 50, 50), string.Empty, closeBtnStyle) || Main.I.CheckEscKeyUp())
        {
            this.SetMove(Move.CLOSE);
            AudioMgr.PlaySound("btn-click");
        }

        if (GUI.Button(new Rect(26, 536, 128, 52), string.Empty, this.baseBtnStyle))
        {
            Main.I.guiTutorialDlg.enable = true;            
            AudioMgr.PlaySound("btn-click");
        }
        Util.BoldOutlineLabel(new Rect(26, 536, 128, 52), SystemTextInfo.FindSysTextSpec(79).description, new Color32(120, 120, 120, 255), this.baseTextStyle);

        if (GUI.Button(new Rect(164, 536, 128, 52), string.Empty, this.baseBtnStyle))
        {
            // This opens the channel through the Android bridge instead of the in-app web view.
            // The YouTube icon is drawn after the button so it appears on top of it.
            AndroidManager.I.Call("gotoYoutube", "http://www.youtube.com/user/ExampleStudio");
            AudioMgr.PlaySound("btn-click");
        }
        youtubeSprite.OnGUI(true);

        if (GUI.Button(new Rect(302, 536, 128, 52), string.Empty, this.baseBtnStyle))
        {
            string url = string.Empty;
            if (Main.I.optionData.languageCode.Equals("kr"))
            {
                url = "http://m.blog.example/studio/50171702610";
            }
            else
            {
                url = "http://m.blog.example/studio/50187853223";
            }
            // Unlike the blog button above, this link goes to the Android side with an extra
            // argument of 0 and does not use the in-app web view.
            AndroidManager.I.Call("gotoWeb", url, 0);
            AudioMgr.PlaySound("btn-click");
        }
        Util.BoldOutlineLabel(new Rect(302, 536, 128, 52), SystemTextInfo.FindSysTextSpec(84).description, new Color32(120, 120, 120, 255), this.baseTextStyle);

        GUI.EndGroup();

        // The version badge is drawn in its own group, offset from region by 158 on x and -17 on
        // y. It slides with the dialog but can reach above the panel's top edge, which the main
        // group would clip.
        GUI.BeginGroup(new Rect(this.region.x + 158, this.region.y - 17, this.versionBGSprite.width, this.versionBGSprite.height));        
        versionBGSprite.OnGUI(true);
        Util.BoldOutlineLabel(new Rect(154, 34, 53, 20), "Version", new Color32(95, 81, 8, 255), this.versionTextStyle);
        Util.BoldOutlineLabel(new Rect(154, 54, 53, 20), version, new Color32(95, 81, 8, 255), this.baseTextStyle);
        GUI.EndGroup();
    }

    private void OnReset()
    {
        // Callback from the reset confirmation; it sends the withdrawal request.
        Main.I.SendCS_WITHDRAWAL_REQ();
    }

    private void DrawIcon()
    {
        // 음악
        this.iconSprite.SetImgIndex(0);
        this.iconSprite.Move(38, 82);
        this.iconSprite.OnGUI(true);
        Util.BoldOutlineLabel(new Rect(this.iconSprite.pos.x + 42, this.iconSprite.pos.y, 100, this.iconSprite.height), SystemTextInfo.FindSysTextSpec(75).description, new Color32(43, 135, 155, 255), this.baseTextStyle);
        // The option value, 0 or 1, selects which checkbox sprite to position and draw. That
        // sprite's drawRect then serves as the hit area for the invisible button.
        this.checkBoxBGSprite[Main.I.optionData.music].Move(this.iconSprite.pos.x + 140, this.iconSprite.pos.y);        
        this.checkBoxBGSprite[Main.I.optionData.music].OnGUI(true);
        if (GUI.Button(this.checkBoxBGSprite[Main.I.optionData.music].drawRect, string.Empty, GUIStyle.none))
        {
            // Flips the value between 0 and 1. Music starts or stops immediately rather than when
            // the dialog closes.
            Main.I.optionData.music = (Main.I.optionData.music == 0) ? 1 : 0;
            if (Main.I.optionData.music == 1)
            {
                AudioMgr.PlayMusic("main-bgm");
            }
            else
            {
                AudioMgr.StopMusic();
            }
            AudioMgr.PlaySound("btn-click");
        }

        // 소리
        this.iconSprite.SetImgIndex(1);
        this.iconSprite.Move(244, 82);
        this.iconSprite.OnGUI(true);
        Util.BoldOutlineLabel(new Rect(this.iconSprite.pos.x + 42, this.iconSprite.pos.y, 100, this.iconSprite.height), SystemTextInfo.FindSysTextSpec(76).description, new Color32(43, 135, 155, 255), this.baseTextStyle);
        this.checkBoxBGSprite[Main.I.optionData.sound].Move(this.iconSprite.pos.x + 140, this.iconSprite.pos.y);
        this.checkBoxBGSprite[Main.I.optionData.sound].OnGUI(true);
        if (GUI.Button(this.checkBoxBGSprite[Main.I.optionData.sound].drawRect, string.Empty, GUIStyle.none))
        {
            Main.I.optionData.sound = (Main.I.optionData.sound == 0) ? 1 : 0;
            AudioMgr.PlaySound("btn-click");
        }

        // 진동
        this.iconSprite.SetImgIndex(2);
        this.iconSprite.Move(38, 142);
        this.iconSprite.OnGUI(true);
        Util.BoldOutlineLabel(new Rect(this.iconSprite.pos.x + 42, this.iconSprite.pos.y, 100, this.iconSprite.height), SystemTextInfo.FindSysTextSpec(77).description, new Color32(43, 135, 155, 255), this.baseTextStyle);
        this.checkBoxBGSprite[Main.I.optionData.vibration].Move(this.iconSprite.pos.x + 140, this.iconSprite.pos.y);
        this.checkBoxBGSprite[Main.I.optionData.vibration].OnGUI(true);
        if (GUI.Button(this.checkBoxBGSprite[Main.I.optionData.vibration].drawRect, string.Empty, GUIStyle.none))
        {
            Main.I.optionData.vibration = (Main.I.optionData.vibration == 0) ? 1 : 0;
            if (Main.I.optionData.vibration == 1)
            {
                // A short vibration when the option is switched on gives immediate feedback;
                // switching it off does nothing extra.
                Main.I.Vibrate(50);
            }
            AudioMgr.PlaySound("btn-click");
        }

        // 푸시
        this.iconSprite.SetImgIndex(3);
        this.iconSprite.Move(244, 142);
        this.iconSprite.OnGUI(true);
        Util.BoldOutlineLabel(new Rect(this.iconSprite.pos.x + 42, this.iconSprite.pos.y, 100, this.iconSprite.height), SystemTextInfo.FindSysTextSpec(78).description, new Color32(43, 135, 155, 255), this.baseTextStyle);
        this.checkBoxBGSprite[Main.I.optionData.push].Move(this.iconSprite.pos.x + 140, this.iconSprite.pos.y);
        this.checkBoxBGSprite[Main.I.optionData.push].OnGUI(true);
        if (GUI.Button(this.checkBoxBGSprite[Main.I.optionData.push].drawRect, string.Empty, GUIStyle.none))
        {
            // Only the stored flag changes here. The push-registration request is sent on close by
            // Enable(false).
            Main.I.optionData.push = (Main.I.optionData.push == 0) ? 1 : 0;
            AudioMgr.PlaySound("btn-click");
        }

        // 오프닝 영상
        this.iconSprite.SetImgIndex(4);
        this.iconSprite.Move(38, 202);
        this.iconSprite.OnGUI(true);
        // The font shrinks to 16 for this label and returns to 18 right after, because
        // baseTextStyle is shared by every other label.
        this.baseTextStyle.fontSize = 16;
        Util.BoldOutlineLabel(new Rect(this.iconSprite.pos.x + 42, this.iconSprite.pos.y, 100, this.iconSprite.height), SystemTextInfo.FindSysTextSpec(159).description, new Color32(43, 135, 155, 255), this.baseTextStyle);
        this.baseTextStyle.fontSize = 18;
        this.checkBoxBGSprite[Main.I.optionData.openingVideo].Move(this.iconSprite.pos.x + 140, this.iconSprite.pos.y);
        this.checkBoxBGSprite[Main.I.optionData.openingVideo].OnGUI(true);
        if (GUI.Button(this.checkBoxBGSprite[Main.I.optionData.openingVideo].drawRect, string.Empty, GUIStyle.none))
        {
            Main.I.optionData.openingVideo = (Main.I.optionData.openingVideo == 0) ? 1 : 0;
            AudioMgr.PlaySound("btn-click");
        }
    }
        	
    private void DrawLanguage()
    {   
        this.languageBGSprite.OnGUI(true);
        Util.BoldOutlineLabel(new Rect(162, 260, 130, 30), SystemTextInfo.FindSysTextSpec(80).description, new Color32(43, 135, 155, 255), this.baseTextStyle);
        // 언어설정
        float posX = 66;
        // Icons run left to right from x 66 in steps of 66, giving 66, 132, 198, 264 and 330 for
        // the five codes, all at y 303.
        float posY = 303;
        float gap = 66;        

        for (int i = 0; i < this.languageCodeArray.Length; i++)
        {
            // Only kr and us can be selected. The other flags are drawn grey with GUI disabled, so
            // their buttons ignore clicks.
            GUI.enabled = (this.languageCodeArray[i].Equals("kr") || this.languageCodeArray[i].Equals("us")) ? this.enableGUI : false;
            this.languageIconSprite.color = GUI.enabled ? Color.white : Color.gray;
            this.languageIconSprite.SetImgIndex((uint)i);
            this.languageIconSprite.Move(posX, posY);
            this.languageIconSprite.OnGUI(true);
            if (GUI.Button(this.languageIconSprite.drawRect, string.Empty, GUIStyle.none))
            {
                // Clicking the current language only plays the sound. A different choice stores
                // the code returned by CheckLanguageCode, applies it through SetLanguageCode, and
                // restarts the highlight pulse from 0.
                if (!Main.I.optionData.languageCode.Equals(this.languageCodeArray[i]))
                {
                    Main.I.optionData.languageCode = Main.I.CheckLanguageCode(this.languageCodeArray[i]);
                    Main.I.SetLanguageCode(Main.I.optionData.languageCode);
                    this.selectIconAlpha = 0;
                    this.selectIconAlphaInc = true;
                }
                AudioMgr.PlaySound("btn-click");
            }

            // GUI.enabled is restored here so a disabled flag does not grey out the highlight or
            // the following controls.
            GUI.enabled = this.enableGUI;

            // The highlight is drawn at the same position as the selected flag and fades with
            // selectIconAlpha.
            if (this.languageCodeArray[i].Equals(Main.I.optionData.languageCode))
            {
                this.languageSelectSprite.Move(posX, posY);
                this.languageSelectSprite.color.a = this.selectIconAlpha;
                this.languageSelectSprite.OnGUI(true);
            }

            posX += gap;
        }        
    }

    private void Enable(bool enableDlg)
    {
        // region.y is reset to initPos on both opening and closing before the new state is stored.
        this.SetMove(enableDlg ? Move.OPEN : Move.CLOSE);
        this.region.y = this.initPos;
        this.enable_ = enableDlg;

        if (this.enable)
        {
            this.version = Util.ver;
            // Shows the first 24 characters of the device id. This requires the id to be at least
            // 24 characters long, because Substring throws otherwise.
            this.userId = Main.I.deviceId.Substring(0, 24);
            // Copied at open time so the close branch can tell which options changed.
            this.oldOptionData.SetOptionData(Main.I.optionData);

            this.selectIconAlpha = 0;
            this.selectIconAlphaInc = true;

            Main.I.AddDlg(this);
        }
        else
        {
            // Options are saved on every close, but server requests go out only for changes since
            // the snapshot. Turning push on sends pushSenderId, turning it off sends an empty
            // string, and a different language code sends the language request.
            Main.I.SubDlg(this);
            Main.I.optionData.Save();

            if (Main.I.optionData.push != this.oldOptionData.push)
            {
                if (Main.I.optionData.push == 1)
                    Main.I.SendCS_SET_PUSH_REG_ID_REQ(Main.I.pushSenderId);
                else
                    Main.I.SendCS_SET_PUSH_REG_ID_REQ(string.Empty);
            }
            if (!Main.I.optionData.languageCode.Equals(this.oldOptionData.languageCode))
            {
                Main.I.SendCS_SET_LANG_REQ();
            }
        }
    }

    /// <summary>
    /// The checks run in order and the first match disables input: the wait, exit or fade overlay
    /// being up, IsEnableGUIDlg returning false for this dialog, or the slide not yet at OPEN_END.
    /// </summary>
    private void EnableGUI()
    {
        bool enableGUI = true;
        if (Main.I.guiWaitDlg.enable)
        {
            enableGUI = false;
        }
        else if (Main.I.guiExitDlg.enable)
        {
            enableGUI = false;
        }
        else if (Main.I.guiFadeOut.enable)
        {
            enableGUI = false;
        }
        else if (!Main.I.IsEnableGUIDlg(this))
        {
            enableGUI = false;
        }
        else if (move != Move.OPEN_END)
        {
            enableGUI = false;
        }

        this.enableGUI_ = enableGUI;

        // The top info dialog's buttons are switched off on every frame that the options dialog
        // draws.
        Main.I.guiTopInfoDlg.enableBtn = false;
    }    
}
