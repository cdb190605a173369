/*
 * Wraps AdMob banner, interstitial and in-house ad commands behind one lazily created component
 * reached through GoogleAdmobManager.I. Each public method passes a command name to
 * AndroidManager.I.Call. Only ShowInterstitialAd also raises SendEvent and sets the showing flag,
 * and OnClosedAd clears that flag before ReceiveEvent reports "ClosedAd".
 */
using UnityEngine;

public delegate void eventGoogleAdmobManagerSend(string e);
public delegate void eventGoogleAdmobManagerReceive(string e, string r);

/// <summary>
/// AdMob bridge. Calls go out through AndroidManager; the service answers the interstitial by
/// SendMessage to this GameObject (OnOpenedAd, then OnClosedAd).
/// </summary>
public class GoogleAdmobManager : MonoBehaviour
{
  private static GoogleAdmobManager _instance = null;
  public static GoogleAdmobManager I
  {
    get { return GetInstance(); }
  }

  public event eventGoogleAdmobManagerSend SendEvent;
  public event eventGoogleAdmobManagerReceive ReceiveEvent;

  private bool isShowInterstitialAd_ = false;

  // True from the request to show the interstitial until it is closed.
  public bool isShowInterstitialAd
  {
    get { return isShowInterstitialAd_; }
  }

  private static GoogleAdmobManager GetInstance()
  {
    if (_instance == null)
      _instance = (new GameObject("GoogleAdmobManager")).AddComponent<GoogleAdmobManager>();
    return _instance;
  }

  private void RaiseSendEvent(string e)
  {
    if (SendEvent != null)
      SendEvent(e);
  }

  private void RaiseReceiveEvent(string e, string r)
  {
    if (ReceiveEvent != null)
      ReceiveEvent(e, r);
  }

  /// <summary>
  /// The banner and create calls raise no events and change no state here.
  /// </summary>
  public void CreateBanner()
  {
    AndroidManager.I.Call("Admob_CreateBanner");
  }

  public void CreateInterstitialAd()
  {
    AndroidManager.I.Call("Admob_CreateInterstitialAd");
  }

  public void CreateInHouseAd()
  {
    AndroidManager.I.Call("Admob_CreateInHouseAd");
  }

  public void ShowBanner()
  {
    AndroidManager.I.Call("Admob_ShowBanner");
  }

  public void HideBanner()
  {
    AndroidManager.I.Call("Admob_HideBanner");
  }

  public void ShowInterstitialAd()
  {
    // The flag is set before the call, so a SendEvent listener already sees isShowInterstitialAd
    // as true. OnOpenedAd leaves it unchanged.
    isShowInterstitialAd_ = true;

    RaiseSendEvent("ShowInterstitialAd");

    AndroidManager.I.Call("Admob_ShowInterstitialAd");
  }

  void OnOpenedAd(string result)
  {
    RaiseReceiveEvent("OpenedAd", result);
  }

  void OnClosedAd(string result)
  {
    isShowInterstitialAd_ = false;

    RaiseReceiveEvent("ClosedAd", result);
  }
}
