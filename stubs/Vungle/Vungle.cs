// Stand-in for the Vungle video-ad plugin: the calls VungleAdsHelper makes. Once initialised an ad
// is at hand; a played ad is watched to its end and reported the next frame, as the plugin's
// native side reports it by a message to its listener object.
using System;
using UnityEngine;

public static class Vungle
{
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

	private static bool initialized;

	public static void init(string androidAppId, string iosAppId, string otherAppId)
	{
		initialized = true;
		Device.Log("Vungle initialized (" + androidAppId + ")");
	}

	public static bool isAdvertAvailable()
	{
		return initialized;
	}

	public static void playAd(bool rewarded, string userTag, int options)
	{
		if (!initialized)
		{
			Device.Log("Vungle playAd: not initialized");
			return;
		}
		Device.Log("Vungle ad played to its end");
		VungleEventListener.Ensure();
		Device.Send(VungleEventListener.objectName, "OnAdFinished", "1");
	}

	internal static void RaiseAdFinished(bool completedView)
	{
		if (onAdFinishedEvent != null)
		{
			AdFinishedEventArgs args = new AdFinishedEventArgs();
			args.IsCompletedView = completedView;
			onAdFinishedEvent(args);
		}
	}
}
