using UnityEngine;

/// <summary>
/// DirectTap manager.
/// </summary>
public class DirectTapManager : MonoBehaviour
{
    /// <summary>
    /// True while DirectTap's own view is on screen, which Main.CheckExit leaves the back key to.
    /// Nothing here opens that view, so it stays false.
    /// </summary>
    public bool enable = false;

    /// <summary>
    /// The _instance.
    /// </summary>
    private static DirectTapManager _instance = null;
    /// <summary>
    /// Gets the I.
    /// </summary>
    /// <value>The I.</value>
    public static DirectTapManager I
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
    static DirectTapManager GetInstance()
    {
        if (_instance == null)
        {
            GameObject gameObject = new GameObject("DirectTapManager");
            _instance = gameObject.AddComponent<DirectTapManager>();
        }
        return _instance;
    }

    /// <summary>
    /// Connects to DirectTap; the service answers with OnConnect.
    /// </summary>
    public void Connect()
    {
        AndroidManager.I.Call("DirectTap_Connect");
    }

    /// <summary>
    /// Answer to Connect: "1" when connected.
    /// </summary>
    void OnConnect(string result)
    {
        Main.WriteLog("DirectTap_OnConnect : " + result);
    }
}
