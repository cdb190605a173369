/*
 * Shows a modal profile panel with the player's name, avatar and flag above a two-column grid of
 * six play-record tiles, and hosts child dialogs for changing the name and the flag. Setting
 * enable starts an open or close slide through the base class's move state and adds or removes
 * this dialog with Main.I. Update advances that slide each frame and turns the dialog off once the
 * close slide ends. OnGUI draws a dimming backdrop, then the profile and record panels, then the
 * child dialogs on top. Input works only while no wait, exit or fade dialog is showing, Main.I
 * allows this dialog, and the open slide has finished.
 */
using UnityEngine;

public class GUIProfileDlg : GUIMoveBaseDlg {
    public GUIChangeNameDlg guiChangeNameDlg;
    public GUIChangeFlagDlg guiChangeFlagDlg;

    private GUISprite profileBGSprite;
    private GUISprite recordBGSprite;
    private GUISprite nameBGSprite;
    private GUISprite recordItemBGSprite;

    private GUISprite profileTitleSprite;
    private GUISprite recordTitleSprite;

    private GUISprite avatarSprite;
    private GUISprite flagSprite;
    private GUISprite recordIconSprite;

    private GUISprite backSprite;

    private GUIStyle changeBtnStyle;
    private GUIStyle closeBtnStyle;

    private GUIStyle nameTextStyle;
    private GUIStyle recordNameTextStyle;
    private GUIStyle recordTextStyle;
    private GUIStyle recordShadowTextStyle;

    /// <summary>
    /// Backing flag read by Update and OnGUI; the public setter goes through Enable, so every
    /// change also sets the slide direction and registers or removes the dialog.
    /// </summary>
    private bool enable_ = false;
    public bool enable {
        get { return enable_; }
        set { Enable(value); }
    }

    /// <summary>
    /// Recomputed at the start of each OnGUI by EnableGUI and applied to GUI.enabled, so buttons do
    /// not respond while another modal covers this one or while the panel is sliding.
    /// </summary>
    private bool enableGUI_ = true;
    public bool enableGUI {
        get { return enableGUI_; }
    }

    public GUIProfileDlg() {
        guiChangeNameDlg = new GUIChangeNameDlg();
        guiChangeFlagDlg = new GUIChangeFlagDlg();

        profileBGSprite = GUIResMgr.LoadSprite("bg_pop3", 0, 0);
        recordBGSprite = GUIResMgr.LoadSprite("bg_pop4", 0, 0);
        nameBGSprite = GUIResMgr.LoadSprite("bg_profile_name", 74, 85);
        recordItemBGSprite = GUIResMgr.LoadSprite("bg_record", 0, 0);
        avatarSprite = GUIResMgr.LoadSprite("icon_avatar", 14, 80);
        flagSprite = GUIResMgr.LoadSprite("icon_flag", 338, 88);
        recordIconSprite = GUIResMgr.LoadSprite("icon_record", 0, 0);

        // 백스프라이트
        backSprite = GUIResMgr.LoadSprite("bg_white-box", 0, 0);
        // Stretched over the whole screen in black at alpha 200 of 255, so the game behind stays
        // faintly visible while the panel is open.
        backSprite.Size(Util.WIDTH, Util.HEIGHT);
        backSprite.color = new Color32(0, 0, 0, 200);

        changeBtnStyle = new GUIStyle();
        changeBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_refresh");
        changeBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_refresh_pused");

        closeBtnStyle = new GUIStyle();
        closeBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_close");
        closeBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_close_pused");

        nameTextStyle = new GUIStyle();
        nameTextStyle.alignment = TextAnchor.MiddleCenter;
        nameTextStyle.font = TextMgr.FindFont("nanumfont-bold");
        nameTextStyle.fontSize = 14;
        nameTextStyle.normal.textColor = Color.white;

        recordNameTextStyle = new GUIStyle();
        recordNameTextStyle.alignment = TextAnchor.MiddleLeft;
        recordNameTextStyle.font = TextMgr.FindFont("nanumfont-bold");
        recordNameTextStyle.fontSize = 12;
        recordNameTextStyle.normal.textColor = new Color32(14, 64, 74, 255);

        recordTextStyle = new GUIStyle();
        recordTextStyle.alignment = TextAnchor.MiddleCenter;
        recordTextStyle.font = TextMgr.FindFont("nanumfont-bold");
        recordTextStyle.fontSize = 20;
        recordTextStyle.normal.textColor = new Color32(38, 38, 38, 255);

        recordShadowTextStyle = new GUIStyle();
        recordShadowTextStyle.alignment = TextAnchor.MiddleCenter;
        recordShadowTextStyle.font = TextMgr.FindFont("nanumfont-bold");
        recordShadowTextStyle.fontSize = 20;
        recordShadowTextStyle.normal.textColor = new Color32 (180, 180, 180, 255);

        // The record panel is drawn 156 px below the profile panel's top, so the region's height
        // is 156 plus the record background's height; targetPos records the resting y for the
        // slide.
        region = new Rect(12f, 74f, recordBGSprite.width, 156f + recordBGSprite.height);
        targetPos = region.y;

        SetInternational();
    }

    public void SetInternational() {
		// Both titles load the same per-language sheet and pick frames 4 and 6; calling this again
		// after a language change reloads them and also refreshes both child dialogs.
		profileTitleSprite = GUIResMgr.LoadSprite("tittle_main(" + Main.I.optionData.languageCode + ")", 12f, 12f); profileTitleSprite.SetImgIndex(4);
		recordTitleSprite = GUIResMgr.LoadSprite("tittle_main(" + Main.I.optionData.languageCode + ")", 12f, 12f); recordTitleSprite.SetImgIndex(6);

        guiChangeNameDlg.SetInternational();
        guiChangeFlagDlg.SetInternational();
    }

    public void Update() {
        // The close check runs before the enable test, so a closing slide keeps moving while
        // enable is still true and only turns the dialog off when it reaches CLOSE_END.
        if (ProcessMove(20) == Move.CLOSE_END)
            enable = false;

        if (enable == false)
            return;

        guiChangeNameDlg.Update();
        guiChangeFlagDlg.Update();
    }

    public void OnGUI() {
        if (enable == false)
            return;

        // Runs before GUI.enabled is set so this frame's drawing uses the current blocking state
        // rather than last frame's.
        EnableGUI();

        GUI.enabled = enableGUI;

        // Draw order sets layering: backdrop first, panels next, child dialogs last so they cover
        // the panels.
        backSprite.OnGUI();

        DrawProfile();
        DrawRecord();

        guiChangeNameDlg.OnGUI();
        guiChangeFlagDlg.OnGUI();
    }

    private void DrawProfile() {
        // Everything inside the group is positioned relative to region, so changing region.y
        // during the slide moves the whole profile panel together.
        GUI.BeginGroup(new Rect(region.x, region.y, profileBGSprite.width, profileBGSprite.height));

        profileBGSprite.OnGUI();
        profileTitleSprite.OnGUI();
        avatarSprite.OnGUI();
        nameBGSprite.OnGUI();
        // The name starts 10 px right of the name background's left edge in a 180 px wide box,
        // drawn with an outline in a dark teal colour.
        Util.BoldOutlineLabel(new Rect(nameBGSprite.pos.x + 10, nameBGSprite.pos.y, 180, nameBGSprite.height), Main.I.user.GetName(),
            new Color32(16, 55, 63, 255), nameTextStyle);

        // Both change buttons only open a child dialog by setting its enable; the child handles
        // the rest, and its result is shown here on the next refresh.
        if (GUI.Button(new Rect(266, 90, 44, 36), "", changeBtnStyle)) {
            guiChangeNameDlg.enable = true;
            AudioMgr.PlaySound("btn-click");
        }

        flagSprite.OnGUI();

        if (GUI.Button(new Rect(386, 90, 44, 36), "", changeBtnStyle)) {
            guiChangeFlagDlg.enable = true;
            AudioMgr.PlaySound("btn-click");
        }

        // Escape closes the same way as the button: SetMove starts the close slide and Update
        // hides the dialog when it ends, rather than hiding it at once.
        if (GUI.Button(new Rect(406, 0, 50, 50), "", closeBtnStyle) || Main.I.CheckEscKeyUp()) {
            SetMove(Move.CLOSE);
            AudioMgr.PlaySound("btn-click");
        }

        GUI.EndGroup();
    }

    private void DrawRecord() {
        // The record group starts 156 px below region.y, matching the height given to region in
        // the constructor.
        GUI.BeginGroup(new Rect(region.x, region.y + 156, recordBGSprite.width, recordBGSprite.height));

        RecordData recordData = Main.I.user.recordData;

        recordBGSprite.OnGUI();
        recordTitleSprite.OnGUI();

        // Tiles sit on a grid with a 5 px gap; for a 200 px wide tile the right column starts at
        // 55 + 205 = 260, and each row is the tile height plus 5 below the last.
        float newX = 55f, newY = 76f;
        float lengthX = recordItemBGSprite.width + 5f, lengthY = recordItemBGSprite.height + 5f;

        // 하이스코어
        recordItemBGSprite.Move(newX, newY);
        recordItemBGSprite.OnGUI();
        recordIconSprite.SetImgIndex(0);
        recordIconSprite.Move(recordItemBGSprite.pos.x + 2, recordItemBGSprite.pos.y);
        recordIconSprite.OnGUI();
        GUI.Label(new Rect(recordItemBGSprite.pos.x + 42, recordItemBGSprite.pos.y, 115, 20), SystemTextInfo.FindSysTextSpec(129).description, recordNameTextStyle);
        GUI.Label(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 23, recordItemBGSprite.width, 40), recordData.bestScore.ToString("#,##0"), recordShadowTextStyle);
        Util.BoldOutlineLabel(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 20, recordItemBGSprite.width, 40), recordData.bestScore.ToString("#,##0"),
            Color.white, recordTextStyle);

        // 최고연속동물
        recordItemBGSprite.Move(newX + lengthX, newY);
        recordItemBGSprite.OnGUI();
        recordIconSprite.SetImgIndex(1);
        recordIconSprite.Move(recordItemBGSprite.pos.x + 2, recordItemBGSprite.pos.y);
        recordIconSprite.OnGUI();
        GUI.Label(new Rect(recordItemBGSprite.pos.x + 42, recordItemBGSprite.pos.y, 115, 20), SystemTextInfo.FindSysTextSpec(130).description, recordNameTextStyle);
        GUI.Label(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 23, recordItemBGSprite.width, 40), recordData.maxCombo.ToString(), recordShadowTextStyle);
        Util.BoldOutlineLabel(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 20, recordItemBGSprite.width, 40), recordData.maxCombo.ToString(), Color.white, recordTextStyle);

        // 최고연결수
        recordItemBGSprite.Move(newX, newY += lengthY);
        recordItemBGSprite.OnGUI();
        recordIconSprite.SetImgIndex(2);
        recordIconSprite.Move(recordItemBGSprite.pos.x + 2, recordItemBGSprite.pos.y);
        recordIconSprite.OnGUI();
        GUI.Label(new Rect(recordItemBGSprite.pos.x + 42, recordItemBGSprite.pos.y, 115, 20), SystemTextInfo.FindSysTextSpec(131).description, recordNameTextStyle);
        GUI.Label(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 23, recordItemBGSprite.width, 40), recordData.maxLink.ToString(), recordShadowTextStyle);
        Util.BoldOutlineLabel(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 20, recordItemBGSprite.width, 40), recordData.maxLink.ToString(),
            Color.white, recordTextStyle);

        // 생존시간
        string recordLastTime = string.Format ("{0:00}:{1:00}", recordData.maxPlayTime / 60, recordData.maxPlayTime % 60);
        recordItemBGSprite.Move(newX + lengthX, newY);
        recordItemBGSprite.OnGUI();
        recordIconSprite.SetImgIndex(3);
        recordIconSprite.Move(recordItemBGSprite.pos.x + 2, recordItemBGSprite.pos.y);
        recordIconSprite.OnGUI();
        GUI.Label(new Rect(recordItemBGSprite.pos.x + 42, recordItemBGSprite.pos.y, 115, 20), SystemTextInfo.FindSysTextSpec(132).description, recordNameTextStyle);
        GUI.Label(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 23, recordItemBGSprite.width, 40), recordLastTime, recordShadowTextStyle);
        Util.BoldOutlineLabel(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 20, recordItemBGSprite.width, 40), recordLastTime,
            Color.white, recordTextStyle);
        
		
		// 동물데이터 수
		int AVATAR_COUNT =  Main.I.user.avatar_list_.Length;

		// 상자
		recordItemBGSprite.Move(newX, newY += lengthY);
		recordItemBGSprite.OnGUI();
		recordIconSprite.SetImgIndex(6);
		recordIconSprite.Move(recordItemBGSprite.pos.x + 2, recordItemBGSprite.pos.y);
		recordIconSprite.OnGUI();
		GUI.Label(new Rect(recordItemBGSprite.pos.x + 42, recordItemBGSprite.pos.y, 115, 20), SystemTextInfo.FindSysTextSpec(150).description, recordNameTextStyle);
		GUI.Label(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 23, recordItemBGSprite.width, 40), AVATAR_COUNT.ToString(), recordShadowTextStyle);
		Util.BoldOutlineLabel(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 20, recordItemBGSprite.width, 40), AVATAR_COUNT.ToString(),
        	Color.white, recordTextStyle);

        // 총플레이 수
        recordItemBGSprite.Move(newX + lengthX, newY);
        recordItemBGSprite.OnGUI();
        recordIconSprite.SetImgIndex(4);
        recordIconSprite.Move(recordItemBGSprite.pos.x + 2, recordItemBGSprite.pos.y);
        recordIconSprite.OnGUI();
        GUI.Label(new Rect(recordItemBGSprite.pos.x + 42, recordItemBGSprite.pos.y, 115, 20), SystemTextInfo.FindSysTextSpec(133).description, recordNameTextStyle);
        GUI.Label(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 23, recordItemBGSprite.width, 40), recordData.totalPlayCount.ToString("#,##0"), recordShadowTextStyle);
        Util.BoldOutlineLabel(new Rect(recordItemBGSprite.pos.x, recordItemBGSprite.pos.y + 20, recordItemBGSprite.width, 40), recordData.totalPlayCount.ToString("#,##0"),
            Color.white, recordTextStyle);

        GUI.EndGroup();
    }

    public void RefreshFlag() {
        // Re-reads the user's country code for the flag, for callers that change it while the
        // dialog is already open, since Enable sets the flag only when opening.
        flagSprite.SetImgIndex(Util.GetFlagIndex(Main.I.user.countryCode_));
    }

    private void Enable(bool enableDlg) {
        // region.y is reset to initPos on every open and close so each slide starts from the base
        // class's starting position; enable_ is stored before the branch because the branch reads
        // it through the enable getter.
        SetMove(enableDlg ? Move.OPEN : Move.CLOSE);
        region.y = initPos;

        enable_ = enableDlg;

        if (enable) {
            Main.I.AddDlg(this);

            // The avatar frame comes from the first entry of the user's avatar array and the flag
            // from the country code, both refreshed each time the dialog opens.
            avatarSprite.SetImgIndex(Main.I.user.avatar_[0]);
            flagSprite.SetImgIndex(Util.GetFlagIndex(Main.I.user.countryCode_));
        }
        else {
            Main.I.SubDlg(this);
        }
    }

    private void EnableGUI() {
        // This local shadows the enable property; the checks stop at the first blocking condition,
        // and any one of them is enough to disable input.
        bool enable = true;

        if (Main.I.guiWaitDlg.enable == true)
            enable = false;
        else if (Main.I.guiExitDlg.enable == true)
            enable = false;
        else if (Main.I.guiFadeOut.enable == true)
            enable = false;
        else if (Main.I.IsEnableGUIDlg(this) == false)
            enable = false;
        else if (move != Move.OPEN_END)
            enable = false;

        enableGUI_ = enable;

        // Each frame this dialog is drawn, it also turns off the top info dialog's buttons,
        // whatever the checks above decided.
        Main.I.guiTopInfoDlg.enableBtn = false;
    }
}
