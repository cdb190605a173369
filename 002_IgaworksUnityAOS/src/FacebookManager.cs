using UnityEngine;

/// <summary>
/// Callback shapes for the Facebook bridge: one takes an event string, the other an event plus a
/// result string.
/// </summary>
public delegate void eventFacebookManagerSend( string e );
public delegate void eventFacebookManagerReceive( string e, string r );
