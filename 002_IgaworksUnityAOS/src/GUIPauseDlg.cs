/*
 * Shows a pause dialog that slides in over gameplay. Gameplay is paused as soon as the dialog
 * starts opening and resumed only when the close slide ends. OnGUI draws a dark full-screen
 * overlay, the panel, and a row of three buttons. Continue, or Esc, starts the close slide.
 * Restart and quit each first report gained coin, sausage and spent cash, then show an
 * interstitial ad. Update disables the dialog once closing finishes, and input is blocked while
 * other overlays are up or the slide is still moving.
 */
using UnityEngine;

public class GUIPauseDlg : GUIMoveBaseDlg
{
    private GUISprite bgSprite;
    private GUISprite imageBgSprite;
    private GUISprite titleSprite;
    private GUISprite imageSprite;
    private GUISprite backSprite;

    private GUIStyle continueBtnStyle;
    private GUIStyle restartBtnStyle;
    private GUIStyle quitBtnStyle;
    private GUIStyle btnTextStyle;

    private bool enable_ = false;
    private bool enableGUI_ = true;

    public bool enable
    {
        get { return enable_; }
    }

    public bool enableGUI
    {
        get { return enableGUI_; }
    }

    public GUIPauseDlg()
    {
        this.bgSprite = GUIResMgr.LoadSprite("bg_pop0");
        this.imageBgSprite = GUIResMgr.LoadSprite("bg_pop1_m", 47, 62);
        this.imageSprite = GUIResMgr.LoadSprite("img_pop_pause", 47, 62);
        this.backSprite = GUIResMgr.LoadSprite("bg_white-box");
        this.backSprite.Size(Util.WIDTH, Util.HEIGHT);
        this.backSprite.color = new Color32(0,0,0,200);

        this.continueBtnStyle = new GUIStyle();
        this.continueBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_146-green");
        this.continueBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_146-green_pused");
        this.restartBtnStyle = new GUIStyle();
        this.restartBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_146-blue");
        this.restartBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_146-blue_pused");
        this.quitBtnStyle = new GUIStyle();
        this.quitBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_146-yellow");
        this.quitBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_146-yellow_pused");

        this.btnTextStyle = new GUIStyle();
        this.btnTextStyle.alignment = TextAnchor.MiddleCenter;
        this.btnTextStyle.font = TextMgr.FindFont("nanumfont-bold");
        this.btnTextStyle.fontSize = 18;
        this.btnTextStyle.normal.textColor = Color.white;

        // The height adds 300 to the background's height. targetPos keeps this y as the slide
        // destination, which Enable(enableDlg, true) jumps to directly.
        this.region = new Rect(50, 134, this.bgSprite.width, this.bgSprite.height + 300);
        this.targetPos = this.region.y;

        this.SetInternational();
    }

    public void SetInternational()
    {
        this.titleSprite = GUIResMgr.LoadSprite("tittle_pop(" + Main.I.optionData.languageCode + ")", 60, 18);
        this.titleSprite.SetImgIndex(6);
    }

    public void Update()
    {
        GUIMoveBaseDlg.Move moveState = this.ProcessMove();
        // Enable(false) unregisters the dialog once the close slide has ended.
        if (moveState == GUIMoveBaseDlg.Move.CLOSE_END)
            Enable(false);

        if (!this.enable)
            return;        
    }

    public void OnGUI()
    {
        if (!this.enable)
            return;

        Vector2 pos;

        EnableGUI();
        GUI.enabled = this.enableGUI;
        this.backSprite.OnGUI(true);
        GUI.BeginGroup(this.region);        
        this.bgSprite.OnGUI(true);
        titleSprite.OnGUI(true);
        this.imageBgSprite.OnGUI(true);
        this.imageSprite.OnGUI(true);
        GUI.EndGroup();

        // The button row sits in its own group 320 below region.y, so it moves with the sliding
        // panel. The buttons are 146 wide at x 0, 155 and 310, leaving 9-pixel gaps.
        pos = new Vector2(12, this.region.y + 320);
        GUI.BeginGroup(new Rect(pos.x, pos.y, 468, 72));
        if (GUI.Button(new Rect(0, 0, 146, 72), string.Empty, this.continueBtnStyle) || Main.I.CheckEscKeyUp())
        {
            this.SetMove(Move.CLOSE);
            AudioMgr.PlaySound("btn-click");
        }
        Util.BoldOutlineLabel(new Rect(0, 0, 146, 72), SystemTextInfo.FindSysTextSpec(146).description, new Color32(34, 77, 9, 255), this.btnTextStyle);

        if (GUI.Button(new Rect(155, 0, 146, 72), string.Empty, this.restartBtnStyle))
        {
            // 획득 재화 저장
            uint coin = (uint)Main.I.gamePlay.GetGainedCoin();
            uint sausage = (uint)Main.I.gamePlay.GetGainedSausage();
            uint cash = (uint)Main.I.gamePlay.GetSpentCash();
            Main.I.SendCS_SAVE_GAINED_COIN_REQ(coin, sausage, cash);

            // 전면광고 켜기            
            Main.I.guiAdvertising.ShowInterstitialAd();

            // Besides the save and the ad, restart requests sale event info and switches the store
            // to its item tab.
            Main.I.SendCS_SALE_EVENT_INFO_REQ();
            
            Main.I.store.SetBaseTap(Store.Tap.ITEM);
            
            AudioMgr.PlaySound("btn-click");
        }
        Util.BoldOutlineLabel(new Rect(155, 0, 146, 72), SystemTextInfo.FindSysTextSpec(147).description, new Color32(0, 87, 145, 255), this.btnTextStyle);

        if (GUI.Button(new Rect(310, 0, 146, 72), string.Empty, this.quitBtnStyle))
        {
            // 획득 재화 저장
            uint coin = (uint)Main.I.gamePlay.GetGainedCoin();
            uint sausage = (uint)Main.I.gamePlay.GetGainedSausage();
            uint cash = (uint)Main.I.gamePlay.GetSpentCash();
            Main.I.SendCS_SAVE_GAINED_COIN_REQ(coin, sausage, cash);

            // 전면광고 켜기
            Main.I.guiAdvertising.ShowInterstitialAd();

            // Quit returns to the main menu after the same save and ad steps as restart.
            Main.I.SetMainState(Main.MainState.MAIN_MENU);            
            AudioMgr.PlaySound("btn-click");
        }
        Util.BoldOutlineLabel(new Rect(310, 0, 146, 72), SystemTextInfo.FindSysTextSpec(148).description, new Color32(125, 95, 0, 255), this.btnTextStyle);
        
        GUI.EndGroup();
        
    }

    /// <summary>
    /// Pauses gameplay as soon as opening starts and resumes it only once closing has fully ended,
    /// so the game stays frozen through both slides.
    /// </summary>
    protected override void OnSetMove(Move moveState)
    {
        if (moveState == Move.OPEN)
        {
            Main.I.gamePlay.pause = true;
        }
        else if (moveState == Move.CLOSE_END)
        {
            Main.I.gamePlay.pause = false;
        }
    }

    public void Enable(bool enableDlg)
    {
        Enable(enableDlg, false);
    }

    /// <summary>
    /// When direct is true the slide is skipped: the state jumps to OPEN_END and region.y to
    /// targetPos, so the panel appears in place and EnableGUI's OPEN_END check passes at once.
    /// </summary>
    public void Enable(bool enableDlg, bool direct)
    {
        this.SetMove(enableDlg ? Move.OPEN : Move.CLOSE);
        this.region.y = this.initPos;
        this.enable_ = enableDlg;
        if (this.enable)
        {
            if (direct)
            {
                this.SetMove(Move.OPEN_END);
                this.region.y = targetPos;
            }
            Main.I.AddDlg(this);
        }
        else
        {
            Main.I.SubDlg(this);
        }
    }

    /// <summary>
    /// Uses the same ordered checks as the options dialog, but this dialog leaves the top info
    /// dialog's buttons alone.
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
    }
}
