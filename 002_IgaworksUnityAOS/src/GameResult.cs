/*
 * Runs the post-game results screen as a three-state machine (result, level-up, rank-up) and
 * passes each frame's Update and OnGUI calls to whichever shared dialogs on Main.I belong to the
 * current state. A state change is deferred: SetState starts a fade-out and queues the switch in
 * StateProcess. StateProcess applies the switch once at least 0.05 seconds have passed and no
 * dialogs are open, then fades back in and plays the matching sound. Every OnGUI first works out
 * whether input is allowed and pushes that flag into the dialogs before drawing. SetNextMainState
 * stores the destination that GoNextMainState later hands to Main.
 */
using UnityEngine;
using System;

public class GameResult
{
    /// <summary>
    /// Holds one pending state change and fires its callback once the wait condition is met;
    /// calling SetState again overwrites any change still pending.
    /// </summary>
    private class StateProcess
    {
        private Action<GameResult.State> action = null;
        private GameResult.State nextState = GameResult.State.RESULT;
        private float stateTime = 0.0f;
        private bool enable = false;


        public StateProcess()
        {

        }

        public void SetState(Action<GameResult.State> _action, GameResult.State _nextState)
        {
            action = _action;
            nextState = _nextState;
            // Resetting the timer makes the delay count from this call, not from any earlier one.
            stateTime = 0.0f;
            enable = true;
        }

        public void Update()
        {
            if (!enable)
            {
                return;
            }

            stateTime += Time.deltaTime;
            // Both conditions must hold, so while a dialog stays open the switch keeps waiting
            // even after 0.05 seconds have long passed.
            if (stateTime >= 0.05f && Main.I.GetDlgCount() == 0)
            {
                action(nextState);
                // Disabling after firing makes the callback run exactly once per SetState.
                enable = false;
            }
        }


    }

    public enum State
    {
        RESULT,
        LEVEL_UP,
        RANK_UP,
    }

    private GUISprite bgSprite = null;
    private State state = State.RESULT;
    private StateProcess stateProcess = new StateProcess();
    private Main.MainState nextMainState = Main.MainState.MAIN_MENU;

    /// <summary>
    /// Recomputed on every OnGUI by EnableGUI, so this only reflects the most recent frame.
    /// </summary>
    private bool enableGUI_ = true;
    public bool enableGUI
    {
        get { return enableGUI_; }
    }


    public GameResult()
    {
        stateProcess = new StateProcess();
        bgSprite = GUIResMgr.LoadSprite("img_main_02", 0.0f, 0.0f);
    }

    public void Update()
    {
        // Runs the pending transition first, so a switch applied this frame already updates the
        // new state's dialogs.
        stateProcess.Update();

        switch (state)
        {
    case GameResult.State.RESULT:
            {
                Main.I.guiResultDlg.Update();
                Main.I.guiTipDlg.Update();
                Main.I.guiTopInfoDlg.Update();
                break;
            }
    case GameResult.State.LEVEL_UP:
            {
                Main.I.guiLevelupDlg.Update();
                break;
            }
    case GameResult.State.RANK_UP:
            {
                Main.I.guiRankupDlg.Update();
                break;
            }
        }
    }

    public void OnGUI()
    {
        EnableGUI();

        // Set before any drawing so every control drawn below is inactive while a blocker is
        // shown.
        GUI.enabled = enableGUI;
        // The background is drawn first so the dialogs appear over it.
        bgSprite.OnGUI(true);
        switch (state)
        {
            case State.RESULT:
                {
                    Main.I.guiResultDlg.OnGUI();
                    Main.I.guiTopInfoDlg.OnGUI();
                    Main.I.guiTipDlg.OnGUI();
                    break;
                }
            case State.LEVEL_UP:
                {
                    Main.I.guiLevelupDlg.OnGUI();
                    Main.I.guiTopInfoDlg.OnGUI();
                    break;
                }
            case State.RANK_UP:
                {
                    Main.I.guiRankupDlg.OnGUI();
                    break;
                }
        }
    }

    public void Init()
    {
        state = State.RESULT;

        Main.I.guiAdvertising.ShowBannerAd();

        if (Main.I.guiResultDlg.enableBestScore)
        {
            AudioMgr.PlaySound("game-end-best");
        }
        else
        {
            AudioMgr.PlaySound("game-end-normal");
        }

        Main.I.guiTipDlg.enable = true;
    }

    public void SetState(GameResult.State _state)
    {
        // Only the fade-out starts now; the state change and fade-in happen later in
        // SetStateAction.
        Main.I.guiFadeOut.SetFade(GUIFadeOut.Fade.OUT);
        stateProcess.SetState(SetStateAction, _state);
    }
    private void SetStateAction(GameResult.State _state)
    {
        Main.I.guiFadeOut.SetFade(GUIFadeOut.Fade.IN);
        state = _state;

        // Stops the previous state's sounds before the level-up sound; returning to RESULT plays
        // nothing here.
        AudioMgr.StopSoundAll();

        switch (state)
        {
            case State.LEVEL_UP:
                AudioMgr.PlaySound("level-up");
                break;

            case State.RANK_UP:
                AudioMgr.PlaySound("level-up");
                break;
        }
    }

    public void SetNextMainState(Main.MainState mainState)
    {
        nextMainState = mainState;
    }

    public void GoNextMainState()
    {
        Main.I.SetMainState(nextMainState);
    }

    private void EnableGUI()
    {
        bool enable = true;

        // Any single blocker (wait, exit, fade or another dialog open) disables input; the checks
        // only differ in order.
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
        else if (Main.I.GetDlgCount() > 0)
        {
            enable = false;
        }
        enableGUI_ = enable;
        Main.I.guiResultDlg.enableGUI = enable;
        Main.I.guiLevelupDlg.enableGUI = enable;
        Main.I.guiRankupDlg.enableGUI = enable;

        // The top info buttons stay disabled on this screen whatever the computed flag is.
        Main.I.guiTopInfoDlg.enableBtn = false;
    }
}
