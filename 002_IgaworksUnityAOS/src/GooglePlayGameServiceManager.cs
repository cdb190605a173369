using UnityEngine;

/// <summary>
/// Same send/receive callback shapes as the Facebook bridge, here for the Play Games bridge.
/// </summary>
public delegate void eventGooglePlayGameServiceManagerSend(string e);
public delegate void eventGooglePlayGameServiceManagerReceive(string e, string r);
