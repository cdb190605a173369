// Stand-in for the Android device: the services behind the game's own bridges (Facebook, Google
// Play Games, AdMob, the Vungle bridge, DirectTap), answered by SendMessage to each bridge's object.
using System;

namespace UnityEngine
{
	public static partial class Device
	{
		/// Facebook and Google Play Games are signed out when the app starts and sign in when the
		/// player asks; an interstitial opens and closes at once; a video ad is watched to its end.
		static partial void AnswerService(string name, object[] args, ref object result, ref bool handled)
		{
			string call = name + "(" + Join(args) + ")";
			handled = true;
			switch (name)
			{
				// ---- Facebook: answers go to FacebookManager ----
				case "Facebook_Init":
					Log(call + ": not logged in");
					Send("FacebookManager", "OnLogin", "2");
					break;

				case "Facebook_Login":
					string facebookKey = "fb-" + SystemInfo.deviceUniqueIdentifier;
					Log(call + ": logged in as " + facebookKey);
					Send("FacebookManager", "OnLogin", "1!" + facebookKey);
					break;

				case "Facebook_Logout":
					Log(call + ": logged out");
					Send("FacebookManager", "OnLogout", "1");
					break;

				case "Facebook_InvitationFriend":
					Log(call + ": invitation sent");
					Send("FacebookManager", "OnInvitationFriend", "1");
					break;

				case "Facebook_Shared":
					Log(call + ": posted");
					break;

				case "Facebook_GetInstalledFriendInfo":
					// One message a friend ("key/name"), then an empty one; this phone has none.
					Log(call + ": no friends have the app");
					Send("FacebookManager", "OnGetInstalledFriendInfo", string.Empty);
					break;

				// ---- Google Play Games: answers go to GooglePlayGameServiceManager ----
				case "GooglePlayGameService_Init":
					Log(call + ": ready, not signed in");
					Send("GooglePlayGameServiceManager", "OnLogin", "0");
					result = true;
					break;

				case "GooglePlayGameService_Login":
					string playerKey = "g-" + SystemInfo.deviceUniqueIdentifier;
					Log(call + ": signed in as " + playerKey);
					Send("GooglePlayGameServiceManager", "OnLogin", playerKey);
					break;

				case "GooglePlayGameService_Logout":
					Log(call + ": signed out");
					Send("GooglePlayGameServiceManager", "OnLogout", "1");
					break;

				case "GooglePlayGameService_ShowLeaderboad":
				case "GooglePlayGameService_ShowAchievements":
					Log(call + ": shown");
					break;

				// ---- AdMob: banners are only printed; the interstitial answers GoogleAdmobManager ----
				case "Admob_CreateBanner":
				case "Admob_CreateInterstitialAd":
				case "Admob_CreateInHouseAd":
				case "Admob_ShowBanner":
				case "Admob_HideBanner":
					Log(call);
					break;

				case "Admob_ShowInterstitialAd":
					Log(call + ": opened and closed");
					Send("GoogleAdmobManager", "OnOpenedAd", "1");
					Send("GoogleAdmobManager", "OnClosedAd", "1");
					break;

				// ---- Vungle bridge: answers go to VungleManager ("x!watched!total" seconds) ----
				case "Vungle_Init":
					Log(call);
					break;

				case "Vungle_ShowAd":
					Log(call + ": video watched to its end");
					Send("VungleManager", "OnShowAd", "1");
					Send("VungleManager", "OnAdStart", string.Empty);
					Send("VungleManager", "OnVungleView", "1!30!30");
					Send("VungleManager", "OnAdEnd", string.Empty);
					break;

				// ---- DirectTap: the answer goes to DirectTapManager ----
				case "DirectTap_Connect":
					Log(call + ": connected");
					Send("DirectTapManager", "OnConnect", "1");
					break;

				default:
					handled = false;
					break;
			}
		}
	}
}
