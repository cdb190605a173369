/*
 * Wraps the Vungle SDK for static callers. Start initializes it once per process through the
 * static flag, PlayAd stores the caller's callback, and the finish event passes only completed
 * views on as ShowResult.Finished.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class VungleAdsHelper : MonoBehaviour
{
    public string androidAppId = String.Empty;
    public string iosAppId = String.Empty;
    public static bool isInitialized { get; private set; }
    /// <summary>
    /// Static and shared, so a later PlayAd call replaces the earlier caller's callback.
    /// </summary>
    private static Action<ShowResult> _adEndAction = null;
    // Use this for initialization
    void Awake()
    {
        Vungle.onAdFinishedEvent += OnAdFinishedEvent;
    }

    // Use this for initialization
    void Start()
    {
        if (isInitialized == true)
        {
            return;
        }
        Vungle.init(androidAppId, iosAppId, String.Empty);
        isInitialized = true;
    }

    void OnDestroy()
    {
        Vungle.onAdFinishedEvent -= OnAdFinishedEvent;
    }

    // Vungle Event Required
    void OnAdFinishedEvent(AdFinishedEventArgs args_)
    {
        // Skipped or partial views call nothing, so no reward follows.
        if (!args_.IsCompletedView)
            return;

        if (_adEndAction != null)
            _adEndAction.Invoke(ShowResult.Finished);
    }
    // Update is called once per frame
    void Update()
    {
    
    }

    public static void PlayAd(Action<ShowResult> ad_end_action)
    {
        // When no ad is available, it returns without calling the callback at all.
        if (IsReady() == false)
            return;
        Vungle.playAd(true, string.Empty, 6);
        _adEndAction = ad_end_action;
    }
    
    public static bool IsReady() 
    {
        return Vungle.isAdvertAvailable();
    }
}
