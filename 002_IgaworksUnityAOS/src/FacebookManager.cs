/*
 * Wraps Facebook actions behind one lazily created component reached through FacebookManager.I.
 * Public methods forward a command name and arguments to AndroidManager.I.Call. Login, Logout and
 * GetInstalledFriendInfo first raise SendEvent with their action name. The On* methods take the
 * answers, update the login flag, user key or friend tables, and then raise ReceiveEvent with an
 * action name and a result. Friend data arrives one message per friend, and friendKeyList is
 * filled only when the empty end message arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public delegate void eventFacebookManagerSend( string e );
public delegate void eventFacebookManagerReceive( string e, string r );

/// <summary>
/// Facebook bridge. Calls go out through AndroidManager; the service answers by SendMessage to this
/// GameObject, and each answer is raised as ReceiveEvent. Login results are "0" error, "1" ok
/// ("1!userKey"), "2" not logged in, "3" logged out after an error.
/// </summary>
public class FacebookManager : MonoBehaviour
{
  private static FacebookManager _instance = null;
  public static FacebookManager I
  {
    get { return GetInstance(); }
  }

  public class FriendInfo
  {
    public string name = string.Empty;
  }

  public event eventFacebookManagerSend SendEvent;
  public event eventFacebookManagerReceive ReceiveEvent;

  private bool isLogin_ = false;
  private string userKey_ = string.Empty;

  public ArrayList friendKeyList = new ArrayList();
  public Dictionary<string, FriendInfo> friendList = new Dictionary<string, FriendInfo>();

  public bool isLogin
  {
    get { return isLogin_; }
  }

  public string userKey
  {
    get { return userKey_; }
  }

  private static FacebookManager GetInstance()
  {
    if (_instance == null)
      _instance = (new GameObject("FacebookManager")).AddComponent<FacebookManager>();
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

  public void Init()
  {
    AndroidManager.I.Call("Facebook_Init");
  }

  public void Login()
  {
    RaiseSendEvent("Login");

    AndroidManager.I.Call("Facebook_Login");
  }

  public void Logout()
  {
    RaiseSendEvent("Logout");

    AndroidManager.I.Call("Facebook_Logout");
  }

  public void InvitationFriend(string message)
  {
    AndroidManager.I.Call("Facebook_InvitationFriend", message);
  }

  public void Shared(string name, string caption, string description, string link, string picture)
  {
    AndroidManager.I.Call("Facebook_Shared", name, caption, description, link, picture);
  }

  public void GetInstalledFriendInfo()
  {
    // Both tables start empty so that the incoming friend messages rebuild them from nothing, and
    // friendKeyList stays empty until the end message arrives.
    friendList.Clear();
    friendKeyList.Clear();

    RaiseSendEvent("GetInstalledFriendInfo");

    AndroidManager.I.Call("Facebook_GetInstalledFriendInfo");
  }

  void OnLogin(string result)
  {
    string[] token = result.Split('!');

    // Only the first field is tested. "1!abc" sets isLogin and sets userKey to "abc", while "2"
    // clears isLogin and leaves userKey as it was. ReceiveEvent gets just the code, not the key.
    isLogin_ = token[0].Equals("1");
    if (isLogin_)
      userKey_ = token[1];

    RaiseReceiveEvent("Login", token[0]);
  }

  void OnLogout(string result)
  {
    isLogin_ = false;
    userKey_ = string.Empty;

    RaiseReceiveEvent("Logout", result);
  }

  void OnInvitationFriend(string result)
  {
    RaiseReceiveEvent("InvitationFriend", result);
  }

  // One friend a message as "key/name"; an empty message ends the list.
  void OnGetInstalledFriendInfo(string friend)
  {
    if (friend.Length <= 0)
    {
      // The keys are copied only after the last friend, so the messages "k1/Ann", "k2/Bo" and ""
      // end with the result "2".
      friendKeyList = new ArrayList(friendList.Keys);

      RaiseReceiveEvent("GetInstalledFriendInfo", friendKeyList.Count.ToString());
      return;
    }

    // A split count of 2 keeps any later slashes in the name, so "k1/A/B" gives the key "k1" and
    // the name "A/B".
    string[] token = friend.Split(new char[] { '/' }, 2);
    // When a key repeats, the first name is kept.
    if (friendList.ContainsKey(token[0]))
      return;

    FriendInfo info = new FriendInfo();
    info.name = token[1];
    friendList.Add(token[0], info);
  }

  void OnError(string result)
  {
    RaiseReceiveEvent("Error", result);
  }
}
