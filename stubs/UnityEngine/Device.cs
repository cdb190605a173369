// Stand-in for the Android device: the activity behind UnityPlayer.currentActivity and its answers.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	/// Answers the calls the game makes of its activity and calls back by SendMessage, delivered
	/// at the start of the next frame as the phone's UnitySendMessage is. Everything it does is
	/// printed as "[device] ...".
	public static partial class Device
	{
		private struct Message
		{
			public string objectName;
			public string method;
			public string arg;
		}

		private static readonly Queue<Message> messages = new Queue<Message>();

		internal static readonly AndroidJavaObject activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");

		/// Setting: the country the phone reports; one of Util.countyCode.
		public static string countryCode = "kr";

		/// The billing answer to a purchase. Null: unpaid ("-1!" + sku). Only a test sets another.
		public static string purchaseAnswer = null;

		/// The packages CheckInstalledPackage finds on the phone. None: only a test adds one.
		public static readonly List<string> installedPackages = new List<string>();

		/// Android 11 (API level 30).
		public static int osVersion = 30;

		public static string phoneNumber = "01012345678";
		public static string appVersion = "1.0.0";

		public static void Log(string text)
		{
			Console.Out.WriteLine("[device] " + text);
		}

		/// Queues a SendMessage to a GameObject by name for the next frame.
		public static void Send(string gameObjectName, string method, string arg)
		{
			Message m = new Message();
			m.objectName = gameObjectName;
			m.method = method;
			m.arg = arg;
			lock (messages)
			{
				messages.Enqueue(m);
			}
		}

		internal static void Deliver()
		{
			Message[] pending;
			lock (messages)
			{
				pending = messages.ToArray();
				messages.Clear();
			}
			foreach (Message m in pending)
			{
				GameObject go = GameObject.Find(m.objectName);
				if (go == null)
				{
					Log("UnitySendMessage: no object " + m.objectName + " for " + m.method);
					continue;
				}
				go.SendMessage(m.method, m.arg);
			}
		}

		internal static void Clear()
		{
			lock (messages)
			{
				messages.Clear();
			}
		}

		static partial void AnswerService(string name, object[] args, ref object result, ref bool handled);

		public static object Answer(string name, object[] args)
		{
			string call = name + "(" + Join(args) + ")";
			// WebViewObject's calls: <prefix>WebViewSetting, ...Create, ...Close, ...GoBack, and
			// ...CloseFromUnity, which the phone answers with Main's close callback, <prefix>WebViewClose.
			if (name.Contains("WebView"))
			{
				Log(call);
				if (name.EndsWith("FromUnity"))
					Send("Main", name.Substring(0, name.Length - "FromUnity".Length), string.Empty);
				return null;
			}
			switch (name)
			{
				case "GetOSVersion":
					return osVersion;

				case "InAppInit":
					Log(call + ": billing ready");
					Send("Main", "OnInAppInit", "1");
					return null;

				case "InApp_GetPrice":
					return Price(args.Length > 0 ? args[0] as string : null);

				case "purchaseCandy":
					string sku = args.Length > 0 ? Convert.ToString(args[0]) : string.Empty;
					string answer = purchaseAnswer ?? "-1!" + sku;
					Log(call + " -> " + answer);
					Send("Main", "OnPurchase", answer);
					return null;

				case "purchaseConsumeFinished":
					Log(call);
					return null;

				case "getPhoneInfo":
					Log(call + ": number " + phoneNumber + ", no contacts");
					Send("Main", "OnMyPhoneNumber", phoneNumber);
					Send("Main", "OnMyContacts", string.Empty);
					return null;

				case "GetCountryCode":
					return countryCode;

				case "GetAppBundleVersion":
					return appVersion;

				case "CheckInstalledPackage":
					bool installed = args.Length > 0 && installedPackages.Contains(Convert.ToString(args[0]));
					Log(call + (installed ? " -> installed" : " -> not installed"));
					return installed;

				case "vibrate":
				case "gotoWeb":
				case "gotoYoutube":
				case "KaKaoTalk_SendAppLink":
				case "KakaoStory_SendPostingImage":
				case "LoadURL":
				case "Log":
					Log(call);
					return null;

				case "GCM_Regist":
					string id = "push-" + SystemInfo.deviceUniqueIdentifier;
					Log(call + " -> " + id);
					Send("Main", "OnRegistPush", id);
					return null;

				case "GCM_Unregist":
					Log(call);
					Send("Main", "OnUnregistPush", string.Empty);
					return null;

			}

			object result = null;
			bool handled = false;
			AnswerService(name, args, ref result, ref handled);
			if (!handled)
			{
				Log(call + ": not handled");
			}
			return result;
		}

		/// The store's price of a product, from the amount its id ends with
		/// ("..._2200" -> "￦2,200"); "0" when it names none.
		private static string Price(string sku)
		{
			if (sku == null)
			{
				return "0";
			}
			foreach (string part in sku.Split('_'))
			{
				int won;
				if (int.TryParse(part, out won))
				{
					return "￦" + won.ToString("#,##0");
				}
			}
			return "0";
		}

		private static string Join(object[] args)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < args.Length; i++)
			{
				if (i > 0)
				{
					sb.Append(", ");
				}
				sb.Append(args[i] is string ? "\"" + args[i] + "\"" : Convert.ToString(args[i]));
			}
			return sb.ToString();
		}
	}
}
