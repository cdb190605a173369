using UnityEngine;

public class AndroidManager : MonoBehaviour
{
  private static AndroidManager _instance = null;
  public static AndroidManager I
  {
    get { return GetInstance(); }
  }

  private AndroidJavaObject activity = null;

  /// <summary>
  /// Made on first use. Unity's == treats a destroyed instance as null, so a new one is made again.
  /// </summary>
  private static AndroidManager GetInstance()
  {
    if (_instance == null)
      _instance = (new GameObject("AndroidManager")).AddComponent<AndroidManager>();
    return _instance;
  }

  private AndroidJavaObject GetActivity()
  {
    // Cached: later calls reuse the first activity found.
    if (activity == null)
    {
      AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
      activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }
    return activity;
  }

  public void Call(string methodName, params object[] args)
  {
    GetActivity().Call(methodName, args);
  }

  public T Call<T>(string methodName, params object[] args)
  {
    return GetActivity().Call<T>(methodName, args);
  }
}
