/*
 * Forwards web view requests from Unity to Java methods on the current Android activity, named by
 * string. Init must run first: it stores the message callback and looks up the activity, which
 * stays null until then.
 */
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour {
    private Action<string> callback;
    AndroidJavaObject currentActivity;
     public void Init(bool animation, bool showTitle, Action<string> cb = null) {
        callback = cb;
         AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

    }

    void OnDestroy() {}


    #region Public Interface

    // Margins
    public void SetMargins(int left, int top, int right, int bottom) {}

    public void TallenixWebViewCreate(string Url, int left, int top, int right, int bottom) {
        // Settings go over before the create call, which uses the URL and bounds sent here.
        currentActivity.Call("TallenixWebViewSetting", Url,left,top,right,bottom);

        currentActivity.Call("TallenixWebViewCreate");
    }
    public void CloseWebView() {
        currentActivity.Call("TallenixWebViewClose");
    }

    public void CloseWebViewToUnity() {
        currentActivity.Call("TallenixWebViewCloseFromUnity");
    }

    public void SetVisibility(bool v) {}
    
    public void LoadURL(string url) {
    }

    public void EvaluateJS(string js) {
        // With the "javascript:" prefix, the activity's LoadURL runs the script in the page. For
        // example, "go()" is sent as "javascript:go()".
        currentActivity.Call("LoadURL", "javascript:" + js);
    }

    public void GoBack() {
        currentActivity.Call("TallenixWebViewGoBack");
        currentActivity.Call("Log", "LarvaLink","GoBack!!");
    }

    public bool IsVisibility() {
        return true;
    }
    
    public void CallFromJS(string message) {
        // Messages are dropped when Init got no callback.
        if (callback != null) callback(message);
    }
    #endregion // Public Interface
}
