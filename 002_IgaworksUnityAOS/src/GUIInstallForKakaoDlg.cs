/*
 * Shows a full-screen prompt asking the player to install another app, and records the answer.
 * Setting enable starts the base class's open or close move and adds or removes the dialog through
 * Main.I. Update steps that move each frame and switches the dialog off once closing ends. OnGUI
 * decides each frame whether input is allowed and draws a dimmed backdrop and the panel. Either
 * button stores ck_for_kakao, sends it with SendCS_SET_CHECK_STR_REQ and starts closing.
 */
using UnityEngine;

public class GUIInstallForKakaoDlg : GUIMoveBaseDlg {
    GUISprite bgSprite;
    GUISprite backSprite;
    GUIStyle okBtnStyle;
    GUIStyle closeBtnStyle;
    GUIStyle btnTextStyle;

    bool enable_ = false;
    bool enableGUI_ = true;

    //========================================
    public GUIInstallForKakaoDlg()
    {
        bgSprite = GUIResMgr.LoadSprite("img_kakao", 0, 0);

        backSprite = GUIResMgr.LoadSprite("bg_white-box", 0, 0);
        // The backdrop is sized to the whole screen and tinted black at alpha 200. It is drawn
        // outside the group, so it dims everything behind the panel.
        backSprite.Size ( Util.WIDTH, Util.HEIGHT );
        backSprite.color = new Color32( 0, 0, 0, 200 );

        okBtnStyle = new GUIStyle();
        okBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_174-green");
        okBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_174-green_pused");

        closeBtnStyle = new GUIStyle();
        closeBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_close");
        closeBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_close_pused");

        btnTextStyle = new GUIStyle ();
        btnTextStyle.alignment = TextAnchor.MiddleCenter;
        btnTextStyle.font = TextMgr.FindFont("nanumfont-bold");
        btnTextStyle.fontSize = 20;
        btnTextStyle.normal.textColor = Color.white;

        // The panel sits at (33, 72) and is 100 pixels taller than its image; targetPos takes that
        // starting y.
        this.region = new Rect(33, 72, this.bgSprite.width, this.bgSprite.height+100);
        targetPos = region.y;
    }

    //========================================
    public bool enable
    {
        get
        {
            return this.enable_;
        }
        set
        {
            this.Enable( value );
            return;
        }
    }

    //========================================
    public bool enableGUI
    {
        get
        {
            return this.enableGUI_;
        }
    }

    //========================================
    public void Update ()
    {
        // When the close move reports CLOSE_END, enable goes false through Enable, which resets
        // region.y to initPos and calls Main.I.SubDlg.
        if( this.ProcessMove ( 20 ) == Move.CLOSE_END )
        {
            enable = false;
        }

        if( false == enable )
        {
            return;
        }
    }

    //========================================
    public void OnGUI()
    {
        if( false == enable )
        {
            return;
        }

        // EnableGUI runs before GUI.enabled is set, so the buttons do nothing this frame while a
        // shared overlay is up or the open move is unfinished.
        EnableGUI();

        // 여기서부터의 GUI처리는 객체의 enableGUI 여부에 따라 처리한다.
        GUI.enabled = enableGUI;

        this.backSprite.OnGUI(true);

        GUI.BeginGroup(region);
        this.bgSprite.OnGUI(true);

        // happy
        if( GUI.Button( new Rect (120,348,174,80),string.Empty, okBtnStyle ) )
        {
            Main.I.settingData.ck_for_kakao = 1;
            Main.I.SendCS_SET_CHECK_STR_REQ( );

            // The store page opens only when the package is not installed; either way ck_for_kakao
            // becomes 1 and the dialog closes.
            if(false == Main.I.CheckInstalledPackage("com.tallenix.larvalinkforkakao"))
            {
                // 설치하기로 go~~~
                AndroidManager.I.Call( "gotoWeb", "https://play.google.com/store/apps/details?id=com.tallenix.larvalinkforkakao", 0 );
            }

            SetMove( Move.CLOSE );
            AudioMgr.PlaySound( "btn-click" );
        }
        // The label is drawn after the button over the same rect, so the text lands on top of the
        // button texture.
        Util.BoldOutlineLabel(new Rect (120,348,174,80), "설치하러 가기", new Color32( 34, 77, 9, 255), btnTextStyle, true );

        // unhappy
        if (GUI.Button(new Rect(368, 0, 50, 50), string.Empty, closeBtnStyle) || Main.I.CheckEscKeyUp ())
        {
            Main.I.settingData.ck_for_kakao = 0;
            Main.I.SendCS_SET_CHECK_STR_REQ( );

            SetMove( Move.CLOSE );
            AudioMgr.PlaySound( "btn-click" );
        }

        GUI.EndGroup();
    }

    //========================================
    void Enable(bool enableDlg)
    {
        // region.y is reset to initPos on both open and close. enable_ is set before the check
        // below, so that check reads the new value.
        SetMove( enableDlg ? Move.OPEN : Move.CLOSE);

        this.region.y = initPos;
        enable_ = enableDlg;
        if (enable)
        {
            Main.I.AddDlg(this);
        }
        else
        {
            Main.I.SubDlg(this);
        }
    }

    //========================================
    void EnableGUI()
    {
        // Any one of these disables input: the wait, exit or fade overlay showing, Main.I not
        // treating this as the enabled dialog, or the move not at OPEN_END.
        bool enableGUI = true;

        // 공용 윈도우 연결고리
        if( Main.I.guiWaitDlg.enable ) enableGUI=false;
        else if( Main.I.guiExitDlg.enable ) enableGUI=false;
        else if( Main.I.guiFadeOut.enable ) enableGUI = false;
        else if( false == Main.I.IsEnableGUIDlg(this) ) enableGUI=false;
        else if( this.move != Move.OPEN_END ) enableGUI=false;

        enableGUI_ = enableGUI;

        // While the dialog is visible, the top info bar's buttons are switched off every frame.
        Main.I.guiTopInfoDlg.enableBtn = false;
    }
}
