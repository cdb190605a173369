using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tapjoy 매니저.
/// </summary>
public class TapjoyManager : MonoBehaviour
{
    /// <summary>
	/// 로그인 되었는지 알려준다.
    /// </summary>
    public bool login
    {
        get
        {
            return login_;
        }
    }

    /// <summary>
    /// Tapjoy 포인트.
    /// </summary>
    public int tapjoyPoint
    {
        get
        {
            return tapjoyPoint_;
        }
    }

    /// <summary>
    /// The tapjoy plugin.
    /// </summary>
    private GameObject tapjoyPlugin;
    /// <summary>
    /// The login_.
    /// </summary>
    bool login_;
    /// <summary>
    /// The tapjoy point_.
    /// </summary>
    int tapjoyPoint_;
    /// <summary>
    /// The get point error.
    /// </summary>
    bool getPointError;

    /// <summary>
    /// The _instance.
    /// </summary>
    private static TapjoyManager _instance = null;
    /// <summary>
    /// Gets the I.
    /// </summary>
    /// <value>The I.</value>
    public static TapjoyManager I
    {
        get
        {
            return GetInstance();
        }
    }
    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <returns>The instance.</returns>
    static TapjoyManager GetInstance()
    {
        // Created lazily on first access. Awake runs inside AddComponent, so handlers are attached
        // before the instance is returned.
        if (_instance == null)
        {
            GameObject gameObject = new GameObject("TapjoyManager");
            _instance = gameObject.AddComponent<TapjoyManager>();
        }
        return _instance;
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        if (Application.platform == RuntimePlatform.Android 
            || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The plugin and all handlers exist only on Android and iOS. OnDisable removes exactly
            // the same set under the same check.
            tapjoyPlugin = new GameObject("TapjoyPlugin");
            tapjoyPlugin.AddComponent<TapjoyPlugin>();
            TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
            TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;

            TapjoyPlugin.getTapPointsSucceeded += HandleGetTapPointsSucceeded;
            TapjoyPlugin.getTapPointsFailed += HandleGetTapPointsFailed;
            TapjoyPlugin.spendTapPointsSucceeded += HandleSpendTapPointsSucceeded;
            TapjoyPlugin.spendTapPointsFailed += HandleSpendTapPointsFailed;
            TapjoyPlugin.awardTapPointsSucceeded += HandleAwardTapPointsSucceeded;
            TapjoyPlugin.awardTapPointsFailed += HandleAwardTapPointsFailed;

            TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;
            TapjoyPlugin.showOffersFailed += HandleShowOffersFailed;

            TapjoyPlugin.viewOpened += HandleViewOpened;
            TapjoyPlugin.viewClosed += HandleViewClosed;
        }
    }
    /// <summary>
    /// Raises the disable event.
    /// </summary>
    void OnDisable()
    {
        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
            TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;

            TapjoyPlugin.getTapPointsSucceeded -= HandleGetTapPointsSucceeded;
            TapjoyPlugin.getTapPointsFailed -= HandleGetTapPointsFailed;
            TapjoyPlugin.spendTapPointsSucceeded -= HandleSpendTapPointsSucceeded;
            TapjoyPlugin.spendTapPointsFailed -= HandleSpendTapPointsFailed;
            TapjoyPlugin.awardTapPointsSucceeded -= HandleAwardTapPointsSucceeded;
            TapjoyPlugin.awardTapPointsFailed -= HandleAwardTapPointsFailed;

            TapjoyPlugin.tapPointsEarned -= HandleTapPointsEarned;
            TapjoyPlugin.showOffersFailed -= HandleShowOffersFailed;

            TapjoyPlugin.viewOpened -= HandleViewOpened;
            TapjoyPlugin.viewClosed -= HandleViewClosed;
        }
    }
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // Restores points that were fetched but not yet claimed.
        tapjoyPoint_ = PlayerPrefs.GetInt("tapjoy_point", 0);
    }
    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        if (Main.I.mainState == Main.MainState.MAIN_MENU)
        {
            if (!Main.I.guiWaitDlg.enable &&
                !Main.I.guiMessageBoxDlg.enable &&
                !Main.I.guiGoogleLoginDlg.enable &&
                !Main.I.guiWebViewDlg.enable &&
                !Main.I.guiExitDlg.enable)
            {
                // This runs every frame. The open message box blocks repeats, and pending points
                // take priority over the error notice.
                if (tapjoyPoint > 0)
                {
                    Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(86).description.Replace("00", "Tapjoy").Replace("01", I.tapjoyPoint.ToString("#,##0")), OnGetTapPointsSucceeded);
                }
                else if (getPointError)
                {
                    Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(87).description.Replace("00", "Tapjoy"), null);
                    getPointError = false;
                }
            }
        }
    }

    /// <summary>
    /// Ons the get tap points succeeded.
    /// </summary>
    void OnGetTapPointsSucceeded()
    {
        // Send first, then zero and save, so the same points cannot be claimed again.
        Main.I.SendCS_EARN_CASH_REQ((uint)tapjoyPoint, 0, 0, "Tapjoy Free Candy");

        tapjoyPoint_ = 0;
        PlayerPrefs.SetInt("tapjoy_point", tapjoyPoint_);
    }

    /// <summary>
    /// 탭죠이 연결. 
    /// </summary>
    public void Connect()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            TapjoyPlugin.EnableLogging(true);
            TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_ANDROID_APP_ID", "YOUR_TAPJOY_ANDROID_SECRET_KEY");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            TapjoyPlugin.EnableLogging(true);
            // Only iOS passes an option dictionary to the connect request.
            Dictionary<string, string> flags = new Dictionary<string, string>();
            flags.Add("TJC_OPTION_COLLECT_MAC_ADDRESS", "1");
            TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_IOS_APP_ID", "YOUR_TAPJOY_IOS_SECRET_KEY", flags);
        }
    }
    /// <summary>
    /// Handles the tapjoy connect success.
    /// </summary>
    void HandleTapjoyConnectSuccess()
    {
        // Nothing shown here sets this back to false. Points are fetched right after connecting.
        login_ = true;

        GetTapPoints();

        Main.WriteLog("Tapjoy_HandleTapjoyConnectSuccess");
    }
    /// <summary>
    /// Handles the tapjoy connect failed.
    /// </summary>
    void HandleTapjoyConnectFailed()
    {
        Main.WriteLog("Tapjoy_HandleTapjoyConnectFailed");
    }
    /// <summary>
    /// Handles the get tap points succeeded.
    /// </summary>
    void HandleGetTapPointsSucceeded(int points)
    {
        // Closes the wait dialog opened in HandleViewClosed.
        Main.I.guiWaitDlg.Enable(false);

        if (points > 0)
        {
            // The points are kept locally and saved before they are spent on Tapjoy, so the next
            // fetch does not return them again. If the spend fails, only a log is written and the
            // local total keeps the points.
            tapjoyPoint_ += points;
            PlayerPrefs.SetInt("tapjoy_point", tapjoyPoint_);

            // 다시 포인트를 차감한다.
            if (Application.platform == RuntimePlatform.Android
                || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                TapjoyPlugin.SpendTapPoints(points);
            }
        }

        Main.WriteLog("Tapjoy_HandleGetTapPointsSucceeded : " + points);
    }
    /// <summary>
    /// Handles the get tap points failed.
    /// </summary>
    void HandleGetTapPointsFailed()
    {
        Main.I.guiWaitDlg.Enable(false);
        // The error is shown once by Update, in the main menu, when no points are pending.
        getPointError = true;
        Main.WriteLog("Tapjoy_HandleGetTapPointsFailed");
    }
    /// <summary>
    /// Handles the spend tap points succeeded.
    /// </summary>
    void HandleSpendTapPointsSucceeded(int points)
    {
        Main.WriteLog("Tapjoy_HandleSpendTapPointsSucceeded : " + points);
    }
    /// <summary>
    /// Handles the spend tap points failed.
    /// </summary>
    void HandleSpendTapPointsFailed()
    {
        Main.WriteLog("Tapjoy_HandleSpendTapPointsFailed");
    }
    /// <summary>
    /// Handles the award tap points succeeded.
    /// </summary>
    void HandleAwardTapPointsSucceeded()
    {
        Main.WriteLog("Tapjoy_HandleAwardTapPointsSucceeded");
    }
    /// <summary>
    /// Handles the award tap points failed.
    /// </summary>
    void HandleAwardTapPointsFailed()
    {
        Main.WriteLog("Tapjoy_HandleAwardTapPointsFailed");
    }
    /// <summary>
    /// Handles the tap points earned.
    /// </summary>
    void HandleTapPointsEarned(int points)
    {
        Main.WriteLog("Tapjoy_HandleTapPointsEarned : " + points);
    }
    /// <summary>
    /// Handles the show offers failed.
    /// </summary>
    void HandleShowOffersFailed()
    {
        Main.WriteLog("Tapjoy_HandleShowOffersFailed");
    }
    /// <summary>
    /// Handles the view opened.
    /// </summary>
    void HandleViewOpened(TapjoyViewType viewType)
    {
        Main.WriteLog("Tapjoy_HandleViewOpened : " + viewType);
    }
    /// <summary>
    /// Handles the view closed.
    /// </summary>
    void HandleViewClosed(TapjoyViewType viewType)
    {
        // 약간의 지연후에 하자. 
        if (viewType == TapjoyViewType.OFFERWALL)
        {
            // Points are fetched 2 s after the offer wall closes, behind the wait dialog. Invoke
            // finds GetTapPoints by its name string, so renaming that method stops this call with
            // no compile error.
            Main.I.guiWaitDlg.Enable(true, SystemTextInfo.FindSysTextSpec(30).description, string.Empty);
            Invoke("GetTapPoints", 2f);
        }

        Main.WriteLog("Tapjoy_HandleViewClosed : " + viewType);
    }

    /// <summary>
    /// Gets the tap points.
    /// </summary>
    void GetTapPoints()
    {
        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            TapjoyPlugin.GetTapPoints();
        }
    }
}
