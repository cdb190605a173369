/*
 * Runs the startup sequence as a state machine that Update steps once per frame and OnGUI draws.
 * The state picks the handler, and the step field picks what that handler does this frame.
 * SetState restarts at step 0, and SetStep resets stepTime, so every delay counts from the last
 * step change. LOADING spreads data setup over frames, then INIT, AGREEMENT and CONNECT wait on
 * the public InitSystem, InitContacts, InitEnd, SetStep and ConnectEnd calls. AD_CONNECT sets up
 * ads one second apart and then hands control to the main menu.
 */
using UnityEngine;

/// <summary>
/// Openning.
/// </summary>
public class Openning
{
    /// <summary>
    /// State.
    /// </summary>
    public enum State
    {
        LOADING,    // 로딩중.
        INIT,       // 초기화 중.
        AGREEMENT,  // 이용약관.
        CONNECT,    // 연결 중.
        AD_CONNECT, // 광고 연결.
        NONE,       // no state.
    }

    /// <summary>
    /// 약관 배경.
    /// </summary>
    private GUIAgreementDlg guiAgreementDlg;
    /// <summary>
    /// The gui create name dlg.
    /// </summary>
    private GUICreateNameDlg guiCreateNameDlg;
    /// <summary>
    /// 배경 이미지.
    /// </summary>
    private GUISprite bgSprite;

    /// <summary>
    /// The state_.
    /// </summary>
    State state_;
    /// <summary>
    /// The step.
    /// </summary>
    int step;
    /// <summary>
    /// The step time.
    /// </summary>
    float stepTime;

    /// <summary>
    /// The enable GU i_.
    /// </summary>
    bool enableGUI_ = true;
    /// <summary>
    /// Gets a value indicating whether this <see cref="Openning"/> class.
    /// </summary>
    /// <value><c>true</c> if this class; otherwise, <c>false</c>.</value>
    public bool enableGUI
    {
        get
        {
            // EnableGUI recomputes this at the start of every OnGUI call; it is false while a
            // wait, exit or fade-out dialog, or any dialog counted by GetDlgCount, is active.
            return enableGUI_;
        }
    }

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    public Openning()
    {
        // OnGUI draws this background in every state, so it must be loaded before the first frame.
        bgSprite = GUIResMgr.LoadSprite("img_tittle", 0, 0);

        // Going through SetState also zeroes step and stepTime, so loading starts at step 0.
        SetState(State.LOADING);
    }
    /// <summary>
    /// Gets the state.
    /// </summary>
    /// <returns>The state.</returns>
    public State state
    {
        get
        {
            return state_;
        }
    }

    /// <summary>
    /// 국제판으로 설정.
    /// </summary>
    public void SetInternational()
    {
        // guiCreateNameDlg is created only at loading step 19, so this relies on that step having
        // run.
        guiCreateNameDlg.SetInternational();
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public void Update()
    {
        // NONE has no case, so in that state Update does nothing.
        switch (state)
        {
            case State.LOADING:
                Update_Loading();
                break;
            case State.INIT:
                Update_Init();
                break;
            case State.AGREEMENT:
                Update_Agreement();
                break;
            case State.CONNECT:
                Update_Connect();
                break;
            case State.AD_CONNECT:
                Update_AdConnect();
                break;
        }
    }

    /// <summary>
    /// Runs one step of the loading state.
    /// </summary>
    void Update_Loading()
    {
        stepTime += Time.deltaTime;
        // Integer percent of 20 steps: step 10 gives 50%, and step 20 gives 100%.
        int progress_value = step * 100 / 20;
        string progress_value_str = string.Format("{0:0}%", progress_value);
        Main.I.guiWaitDlg.Enable(true, "Loading...", progress_value_str);
        switch (step)
        {
            case 0:
                Main.I.guiTipDlg.enable = true;
                SetStep(++step);
                break;
            case 1:
                // Holds step 1 for at least 0.3 s of accumulated frame time.
                if (stepTime >= 0.3f)
                {
                    SetStep(++step);
                }
                break;
            // Steps 11 to 19 run one initializer per frame, and the wait dialog's percent is
            // refreshed between them.
            case 11:
                GUIResMgr.LoadAllRes();
                SetStep(++step);
                break;
            case 12:
                ResMgr.Init();
                SetStep(++step);
                break;
            case 13:
                AudioMgr.Init(Main.I);
                SetStep(++step);
                break;
            case 14:
                LevelInfo.Init();
                SetStep(++step);
                break;
            case 15:
                ItemInfo.Init();
                SetStep(++step);
                break;
            case 16:
                AvatarFeature.Init();
                SetStep(++step);
                break;
            case 17:
                TutorialInfo.Init();
                SetStep(++step);
                break;
            case 18:
                SystemTextInfo.Init();
                SetStep(++step);
                break;
            case 19:
                Main.I.InitClass();
                // The later AGREEMENT and CONNECT states call Update on these two dialogs every
                // frame.
                guiAgreementDlg = new GUIAgreementDlg();
                guiCreateNameDlg = new GUICreateNameDlg();
                SetStep(++step);
                break;
            case 20:
                Main.I.InitValue();
                // SetState resets step to 0 before the dialog is hidden; INIT step 0 opens it
                // again with a new message.
                SetState(State.INIT);
                Main.I.guiWaitDlg.Enable(false);
                break;
            default:
                SetStep(++step);
                break;
        }
    }

    void Update_Init()
    {
        switch (step)
        {
            case 0:
                // InitInApp moves to step 1, so the in-app call is made only once.
                InitInApp();
                Main.I.guiWaitDlg.Enable(true, "data checking...", string.Empty);
                break;
            // Steps 1 to 3 do nothing here; INIT is left only through InitSystem, InitContacts and
            // InitEnd.
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
        }
    }

    void InitInApp()
    {
        AndroidManager.I.Call("InAppInit");

        SetStep(1);
    }

    public void InitSystem()
    {
        bool success = GooglePlayGameServiceManager.I.Init();
        // On failure the contact request is sent at once and step becomes 3; on success step
        // becomes 2, and the contact request waits for a separate InitContacts call.
        if (!success)
        {
            InitContacts();
            return;
        }

        SetStep(2);
    }

    public void InitContacts()
    {
        AndroidManager.I.Call("getPhoneInfo", string.Empty);
        SetStep(3);
    }

    public void InitEnd()
    {
        Main.I.guiWaitDlg.Enable(false);
        SetState(State.AGREEMENT);
    }

    void Update_Agreement()
    {
        switch (step)
        {
            case 0:
                // The flag is saved as 2 once it has been handled, so later runs take the else
                // branch straight to CONNECT.
                if (Main.I.flagData.showAgreementDlg == 1)
                {
                    // Only the "kr" country code is shown the dialog; any other code has the flag
                    // set to 2 without seeing it.
                    if (Main.I.countryCode == "kr")
                    {
                        guiAgreementDlg.enable = true;
                        SetStep(1);
                    }
                    else
                    {
                        Main.I.flagData.showAgreementDlg = 2;
                        Main.I.flagData.Save();
                        SetState(State.CONNECT);
                    }
                }
                else
                {
                    SetState(State.CONNECT);
                }
                break;
            case 1:
                // Waits until the dialog has turned itself off.
                if (!guiAgreementDlg.enable)
                {
                    Main.I.flagData.showAgreementDlg = 2;
                    Main.I.flagData.Save();
                    SetState(State.CONNECT);
                }
                break;
        }

        // Runs every frame in this state, including the frame in which the state has just changed
        // to CONNECT.
        guiAgreementDlg.Update();
    }

    void Update_Connect()
    {
        switch (step)
        {
            case 0:             
                Main.I.Connect();

                // Step 1 then idles until a SetStep or ConnectEnd call from outside.
                SetStep(++step);
                break;
            case 1: // 연결전.
                break;
            case 2: // 연결 후.
                // Step 2 opens the name dialog only after the Google login dialog has closed, then
                // drops back to idle step 1.
                if (!Main.I.guiGoogleLoginDlg.enable)
                {
                    guiCreateNameDlg.enable = true;
                    SetStep(1);
                }
                break;
            case 3:
                // Step 3 closes the name dialog with a CLOSE move if it is open, then idles again.
                if (guiCreateNameDlg.enable)
                {
                    guiCreateNameDlg.SetMove(GUIMoveBaseDlg.Move.CLOSE);
                }
                SetStep(1);
                break;
        }

        guiCreateNameDlg.Update();
        Main.I.guiGoogleLoginDlg.Update();
    }

    public void ConnectEnd()
    {
        SetState(State.AD_CONNECT);
    }

    void Update_AdConnect()
    {
        // Every step from 1 on waits this one second, measured from its own SetStep.
        const float _deplayTime = 1f;

        stepTime += Time.deltaTime;
        // Any time the wait dialog gets closed it is reopened on the next frame, until step 100 is
        // reached after EndOpenning.
        if (step != 100)
        {
            if (!Main.I.guiWaitDlg.enable)
            {
                Main.I.guiWaitDlg.Enable(true, SystemTextInfo.FindSysTextSpec(33).description, string.Empty);
            }
        }

        switch (step)
        {
            case 0:
                SetStep(++step);
                break;
            case 1:
                if (stepTime >= _deplayTime)
                {
                    // ad_free_flag gates only the banner and the interstitial; the in-house ad in
                    // step 3 is created in every case.
                    if (Main.I.settingData.ad_free_flag == 0)
                    {
                        GoogleAdmobManager.I.CreateBanner();
                    }
                    SetStep(++step);
                }
                break;
            case 2:
                if (stepTime >= _deplayTime)
                {
                    if (Main.I.settingData.ad_free_flag == 0)
                    {
                        GoogleAdmobManager.I.CreateInterstitialAd();
                    }
                    SetStep(++step);
                }
                break;
            case 3:
                if (stepTime >= _deplayTime)
                {
                    GoogleAdmobManager.I.CreateInHouseAd();
                    SetStep(++step);
                }
                break;
            case 4:
                if (stepTime >= _deplayTime)
                {
                    // On other platforms this step and the next one only wait out their delay.
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        MetapsManager.I.Connect();
                    }
                    SetStep(++step);
                }
                break;

            case 5:
                if (stepTime >= _deplayTime)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        DirectTapManager.I.Connect();
                    }
                    SetStep(++step);
                }
                break;
            case 6:
                if (stepTime >= _deplayTime)
                {
                    // Steps 1 to 6 and 99 each take one second, so about seven seconds pass from
                    // ConnectEnd to the main menu.
                    SetStep(99);
                }
                break;
            case 99:
                if (stepTime >= _deplayTime)
                {
                    EndOpenning();
                    // Step 100 has no case and stops the wait-dialog check, so EndOpenning runs
                    // once.
                    SetStep(++step);
                }
                break;
        }
    }

    /// <summary>
    /// Raises the GUI event.
    /// </summary>
    public void OnGUI()
    {
        EnableGUI();
        // Set before anything is drawn, so every control in this pass follows it.
        GUI.enabled = enableGUI;
        bgSprite.OnGUI(true);
        switch (state)
        {
            case State.LOADING:
                Main.I.guiTipDlg.OnGUI();
                break;
            case State.INIT:
                Main.I.guiTipDlg.OnGUI();
                break;
            case State.AGREEMENT:
                guiAgreementDlg.OnGUI();
                break;
            case State.CONNECT:
                Main.I.guiTipDlg.OnGUI();
                guiCreateNameDlg.OnGUI();
                Main.I.guiGoogleLoginDlg.OnGUI(); 
                break;
            case State.AD_CONNECT:
                Main.I.guiTipDlg.OnGUI();
                break;
        }
    }
    /// <summary>
    /// Ends the openning.
    /// </summary>
    public void EndOpenning()
    {
        Main.I.guiWaitDlg.Enable(false);
        Main.I.guiTipDlg.enable = false;
        Main.I.SetMainState(Main.MainState.MAIN_MENU);
    }

    public void SetState(State _state)
    {
        state_ = _state;
        // Every state change restarts at step 0 with a zero timer.
        SetStep(0);
    }

    public void SetStep(int step_)
    {
        step = step_;
        // Restarting the timer here means that calling SetStep with the current step restarts that
        // step's delay.
        stepTime = 0f;
    }

    /// <summary>
    /// 클라이언트 입력을 활성화.
    /// </summary>
    void EnableGUI()
    {
        bool enable = true;

        if (Main.I.guiWaitDlg.enable)
        {
            enable = false;
        }
        else if (Main.I.guiExitDlg.enable)
        {
            enable = false;
        }
        else if (Main.I.guiFadeOut.enable)
        {
            enable = false;
        }
        else
        {
            // Dialogs are counted only when none of the three named dialogs is active; any of the
            // four checks turns input off.
            int dlg_count = Main.I.GetDlgCount();
            if (dlg_count > 0)
            {
                enable = false;
            }
        }
        enableGUI_ = enable;
    }
}
