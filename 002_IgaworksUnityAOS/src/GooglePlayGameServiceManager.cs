/*
 * Wraps Google Play Games sign-in, leaderboard and achievement screens behind one lazily created
 * component reached through GooglePlayGameServiceManager.I. Commands go to AndroidManager.I.Call,
 * and Login and Logout first raise SendEvent. OnLogin and OnLogout set the login flag and the key,
 * then raise ReceiveEvent with the raw result.
 */
using UnityEngine;

public delegate void eventGooglePlayGameServiceManagerSend(string e);
public delegate void eventGooglePlayGameServiceManagerReceive(string e, string r);

/// <summary>
/// Google Play Games bridge. Calls go out through AndroidManager; the service answers by
/// SendMessage to this GameObject. A login answer is "0" on failure, otherwise the user key.
/// </summary>
public class GooglePlayGameServiceManager : MonoBehaviour
{
  private static GooglePlayGameServiceManager _instance = null;
  public static GooglePlayGameServiceManager I
  {
    get { return GetInstance(); }
  }

  public event eventGooglePlayGameServiceManagerSend SendEvent;
  public event eventGooglePlayGameServiceManagerReceive ReceiveEvent;

  private bool isLogin_ = false;
  private string userKey_ = string.Empty;

  public bool isLogin
  {
    get { return isLogin_; }
  }

  public string userKey
  {
    get { return userKey_; }
  }

  private static GooglePlayGameServiceManager GetInstance()
  {
    if (_instance == null)
      _instance = (new GameObject("GooglePlayGameServiceManager")).AddComponent<GooglePlayGameServiceManager>();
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

  // The service answers the silent sign-in that follows with OnLogin.
  public bool Init()
  {
    // Init is the only command here that reads a value back. It takes a bool from the generic
    // Call<bool> and returns it to the caller.
    return AndroidManager.I.Call<bool>("GooglePlayGameService_Init");
  }

  public void Login()
  {
    RaiseSendEvent("Login");

    AndroidManager.I.Call("GooglePlayGameService_Login");
  }

  public void Logout()
  {
    RaiseSendEvent("Logout");

    AndroidManager.I.Call("GooglePlayGameService_Logout");
  }

  public void ShowLeaderboad()
  {
    AndroidManager.I.Call("GooglePlayGameService_ShowLeaderboad");
  }

  public void ShowAchievements()
  {
    AndroidManager.I.Call("GooglePlayGameService_ShowAchievements");
  }

  void OnLogin(string result)
  {
    // Any answer other than "0" counts as signed in and is stored whole as the key. "abc" sets
    // isLogin and sets userKey to "abc", while "0" clears isLogin and keeps the old key.
    isLogin_ = (result != "0");
    if (isLogin_)
      userKey_ = result;

    RaiseReceiveEvent("Login", result);
  }

  void OnLogout(string result)
  {
    // Only the flag is cleared and userKey keeps its last value, so read userKey only while
    // isLogin is true.
    isLogin_ = false;

    RaiseReceiveEvent("Logout", result);
  }
}
