/*
 * Shows a rewarded video ad, alternating between the Unity Ads "rewardedVideoZone" and Vungle, and
 * grants the reward chosen by the caller. ShowAd stores the reward type in a field, and the shared
 * OnAdEnd callback reads it when the ad ends. A finished view opens a message box, and its confirm
 * callback sends an earn-cash request and bumps the matching daily counter.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
/// <summary>
/// 동영상 광고 매니저.
/// </summary>
public class VideoAdsManager : MonoBehaviour
{
    /// <summary>
    /// 보상 타입.
    /// </summary>
    public enum RewardType
    {
        NONE,
        COIN,
        ROULETTE,
        CANDY,
    }
    /// <summary>
    /// The reward type.
    /// </summary>
    RewardType rewardType;
    /// <summary>
    /// Video index.
    /// </summary>
    int videoIndex;

    /// <summary>
    /// The _instance.
    /// </summary>
    private static VideoAdsManager _instance = null;
    /// <summary>
    /// Gets the I.
    /// </summary>
    /// <value>The I.</value>
    public static VideoAdsManager I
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
    static VideoAdsManager GetInstance()
    {
        if (_instance == null)
        {
            GameObject gameObject = new GameObject("VideoAdsManager");
            _instance = gameObject.AddComponent<VideoAdsManager>();
        }
        return _instance;
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
    }

    public void ShowAd(RewardType reward_type)
    {
        // If neither provider is ready, nothing plays, rewardType is left unchanged, and message
        // 155 is shown.
        if (UnityAdsHelper.isReady("rewardedVideoZone") || VungleAdsHelper.IsReady())
        {
            rewardType = reward_type;
            // videoIndex 0 prefers Unity Ads with Vungle as the fallback, and 1 prefers Vungle
            // with Unity Ads as the fallback.
            if (videoIndex == 0)
            {
                if (UnityAdsHelper.isReady("rewardedVideoZone"))
                {
                    UnityAdsHelper.ShowAd(OnAdEnd, "rewardedVideoZone", true);
                }
                else
                {
                    VungleAdsHelper.PlayAd(OnAdEnd);
                }
            }
            else
            {
                if (VungleAdsHelper.IsReady())
                {
                    VungleAdsHelper.PlayAd(OnAdEnd);
                }
                else
                {
                    UnityAdsHelper.ShowAd(OnAdEnd, "rewardedVideoZone", true);
                }
            }
            // Flips between 0 and 1 after every ad, even when the fallback provider was used: 0
            // becomes 1, and 1 becomes 0.
            videoIndex = (videoIndex + 1) % 2;
        }
        else
        {
            Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(155).description, null);
        }
    }
    /// <summary>
    /// Ons the ad end.
    /// </summary>
    /// <param name="show_result">Show result.</param>
    private void OnAdEnd(ShowResult show_result)
    {
        // Results other than Finished, and a NONE reward type, show nothing and grant nothing.
        if (show_result == ShowResult.Finished)
        {
            if (rewardType == RewardType.COIN)
            {
                Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(152).description, OnRewardCoin);
            }
            else if (rewardType == RewardType.ROULETTE)
            {
                Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(151).description, OnRewardRoulette);
            }
            else if (rewardType == RewardType.CANDY)
            {
                // The "00" placeholder in text 93 is filled with the amount 1, matching the first
                // argument that OnRewardCandy sends.
                Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(93).description.Replace("00", "1"), OnRewardCandy);
            }
        }
    }
    /// <summary>
    /// Ons the reward coin.
    /// </summary>
    private void OnRewardCoin()
    {
        // Coin, roulette and candy each send their amount in a different argument position: 100
        // coins in the second, 1 roulette in the third, 1 candy in the first.
        Main.I.SendCS_EARN_CASH_REQ(0, 100, 0, "Video Ads Free");

        // Takes the daily-count entry indexed by this reward's DailyCountType, increments it and
        // sends it to the server.
        User.DailyCountData dcd = (User.DailyCountData)Main.I.user.dailyCountDataArray[(int)User.DailyCountType.VIDEO_ADS_FREE_COIN];
        dcd.count++;
        Main.I.SendCS_UPDATE_DAILY_COUNT_REQ(dcd);
    }
    /// <summary>
    /// Ons the reward roulette.
    /// </summary>
    private void OnRewardRoulette()
    {
        Main.I.SendCS_EARN_CASH_REQ(0, 0, 1, "Video Ads Free");

        User.DailyCountData dcd = (User.DailyCountData)Main.I.user.dailyCountDataArray[(int)User.DailyCountType.VIDEO_ADS_FREE_ROULETTE];
        dcd.count++;
        Main.I.SendCS_UPDATE_DAILY_COUNT_REQ(dcd);
    }
    /// <summary>
    /// Ons the reward candy.
    /// </summary>
    private void OnRewardCandy()
    {
        Main.I.SendCS_EARN_CASH_REQ(1, 0, 0, "Video Ads Free");


        User.DailyCountData dcd = (User.DailyCountData)Main.I.user.dailyCountDataArray[(int)User.DailyCountType.VIDEO_ADS_FREE_CANDY];
        dcd.count++;
        Main.I.SendCS_UPDATE_DAILY_COUNT_REQ(dcd);
    }
}
