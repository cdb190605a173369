using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads video for VideoAdsManager: asks whether a zone has an ad and shows it, handing the
/// result to the given callback. A null zone is the default one.
/// </summary>
public static class UnityAdsHelper
{
    public static bool isReady(string zone)
    {
        return Advertisement.IsReady(zone);
    }

    public static void ShowAd(Action<ShowResult> ad_end_action, string zone, bool pauseGameDuringAd)
    {
        if (isReady(zone) == false)
            return;

        ShowOptions options = new ShowOptions();
        options.resultCallback = ad_end_action;
        Advertisement.Show(zone, options);
    }
}
