// Stand-in for the Unity engine's Unity Ads (UnityEngine.Advertisements): a rewarded video plays and finishes.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode)
		{
			Device.Log("Unity Ads initialized (" + appId + ")");
			isInitialized = true;
		}

		/// An ad is always at hand; a null zone is the default one.
		public static bool IsReady(string zoneId)
		{
			return true;
		}

		/// The video plays at once and is watched to its end.
		public static void Show(string zoneId, ShowOptions options)
		{
			Device.Log("Unity Ads video shown (" + (zoneId ?? "default zone") + "), finished");
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(ShowResult.Finished);
			}
		}
	}
}
