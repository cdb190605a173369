using System;
using UnityEngine;

/// <summary>
/// Metaps 매니저.
/// </summary>
public class MetapsManager : MonoBehaviour
{
    /// <summary>
	/// 로그인 되었는지 알려준다.
	/// </summary>
	public bool login
    {
        get
        {
            return MetapsPluginAndroid.IsInitializationFinished();
        }
    }

    /// <summary>
	/// Metaps 포인트.
    /// </summary>
    public int metapsPoint
    {
        get
        {
            return metapsPoint_;
        }
    }

    /// <summary>
    /// The metaps plugin.
    /// </summary>
    private GameObject metapsPlugin;
    /// <summary>
    /// The metaps point_.
    /// </summary>
    int metapsPoint_;
    /// <summary>
    /// The get point error.
    /// </summary>
    bool getPointError;

    /// <summary>
    /// The _instance.
    /// </summary>
    private static MetapsManager _instance = null;
    /// <summary>
    /// Gets the I.
    /// </summary>
    /// <value>The I.</value>
    public static MetapsManager I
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
    static MetapsManager GetInstance()
    {
        // Created lazily on first access. Unity runs Awake inside AddComponent, so the plugin
        // object and its handlers exist before the instance is returned.
        if (_instance == null)
        {
            GameObject gameObject = new GameObject("MetapsManager");
            _instance = gameObject.AddComponent<MetapsManager>();
        }
        return _instance;
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The plugin object and both handlers exist only on Android. OnDisable removes the
            // handlers under the same platform check, so each add is matched by a remove.
            metapsPlugin = new GameObject("MetapsPlugin");
            metapsPlugin.AddComponent<MetapsPluginAndroid>();
            MetapsPluginAndroid.retrievePoints += HandleRetrivePoints;
            MetapsPluginAndroid.finalizeOfferOnError += HandleFinalizeOfferOnError;
        }
    }
    /// <summary>
    /// Raises the disable event.
    /// </summary>
    void OnDisable()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            MetapsPluginAndroid.retrievePoints -= HandleRetrivePoints;
            MetapsPluginAndroid.finalizeOfferOnError -= HandleFinalizeOfferOnError;
        }
    }
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // Reloads points that were earned but not yet claimed, so they are still offered after a
        // restart.
        metapsPoint_ = PlayerPrefs.GetInt("metaps_point", 0);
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
                // This check runs every frame. An open message box fails the check above, so the
                // prompt is not stacked. Pending points win over the error notice. For example,
                // 1234 points are shown as "1,234".
                if (metapsPoint > 0)
                {
                    Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(86).description.Replace("00", "Metaps").Replace("01", metapsPoint.ToString("#,##0")), OnGetMetapsPointsSucceeded);
                }
                else if (getPointError)
                {
                    Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(87).description.Replace("00", "Metaps"), null);
                    // The error is shown once, then cleared. It stays pending while points are
                    // waiting.
                    getPointError = false;
                }
            }
        }
    }

    /// <summary>
    /// Ons the get metaps points succeeded.
    /// </summary>
    void OnGetMetapsPointsSucceeded()
    {
        // The full pending total is sent first. Then it is set to zero and saved, so the same
        // points cannot be claimed twice, even after a restart.
        Main.I.SendCS_EARN_CASH_REQ((uint)metapsPoint, 0, 0, "Metaps Free Candy");

        metapsPoint_ = 0;
        PlayerPrefs.SetInt("metaps_point", metapsPoint_);
    }

    /// <summary>
    /// 메타프스 연결. 
    /// </summary>
    public void Connect()
    {
        MetapsPluginAndroid.Initialize("YOUR_METAPS_APP_ID", true, MetapsPluginAndroid.SdkModeProduction());
    }

    /// <summary>
    /// Launchs the Offer wall.
    /// </summary>
    /// <param name="endUserId">End user identifier.</param>
    /// <param name="senario">Senario.</param>
    public void LaunchOfferWall(string endUserId, string senario)
    {
        MetapsPluginAndroid.LaunchOfferWall(endUserId, senario);
    }

    // 포인트 조회 요청의 결과로 호출(포인트가 변하지 않은 경우에 호출되지 않습니다).
    void HandleRetrivePoints(int points, MetapsPluginAndroid.Offer offer)
    {
        // Only positive amounts are added. For example, 30 pending plus 20 retrieved gives 50,
        // saved at once.
        if (points > 0)
        {
            metapsPoint_ += points;
            PlayerPrefs.SetInt("metaps_point", metapsPoint_);
        }

        Main.WriteLog("Metaps_HandleRetrivePoints : " + points + " " + offer.AppName);
    }

    /// <summary>
    /// Handles the finalize offer error.
    /// </summary>
    /// <param name="offer">Offer.</param>
    void HandleFinalizeOfferOnError(MetapsPluginAndroid.Offer offer)
    {
        getPointError = true;

        Main.WriteLog("Metaps_HandleFinalizeOfferOnError : " + offer.AppName);
    }
}
