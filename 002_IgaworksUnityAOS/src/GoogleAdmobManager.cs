using UnityEngine;

/// <summary>
/// Same send/receive callback shapes as the Facebook bridge, here for the AdMob bridge.
/// </summary>
public delegate void eventGoogleAdmobManagerSend(string e);
public delegate void eventGoogleAdmobManagerReceive(string e, string r);
