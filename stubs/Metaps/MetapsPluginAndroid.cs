// Stand-in for the Metaps offer-wall plugin (Android): the calls MetapsManager makes. Initialising
// finishes at once; the offer wall holds one offer, which the user completes, and its points are
// reported the next frame by a message to the plugin's object, as the native side does.
using System;
using UnityEngine;

public class MetapsPluginAndroid : MonoBehaviour
{
	public class Offer
	{
		public string AppName;
	}

	public static event Action<int, Offer> retrievePoints;
	public static event Action<Offer> finalizeOfferOnError;

	private const int SDK_MODE_PRODUCTION = 1;

	// The offer wall's one offer.
	private const string offerAppName = "Offer App";
	private const int offerPoints = 10;

	private static MetapsPluginAndroid instance;
	private static bool initializationFinished;

	void Awake()
	{
		instance = this;
	}

	public static int SdkModeProduction()
	{
		return SDK_MODE_PRODUCTION;
	}

	public static void Initialize(string applicationId, bool logging, int sdkMode)
	{
		initializationFinished = true;
		Device.Log("Metaps initialized (" + applicationId + ")");
	}

	public static bool IsInitializationFinished()
	{
		return initializationFinished;
	}

	public static void LaunchOfferWall(string endUserId, string scenario)
	{
		if (!initializationFinished || instance == null)
		{
			Device.Log("Metaps offer wall: not initialized");
			return;
		}
		Device.Log("Metaps offer wall for " + endUserId + " (" + scenario + "): " + offerAppName + " completed, " + offerPoints + " points");
		Device.Send(instance.gameObject.name, "OnRetrievePoints", offerPoints + "!" + offerAppName);
	}

	void OnRetrievePoints(string pointsAndAppName)
	{
		string[] token = pointsAndAppName.Split(new char[] { '!' }, 2);
		Offer offer = new Offer();
		offer.AppName = token[1];
		if (retrievePoints != null)
		{
			retrievePoints(int.Parse(token[0]), offer);
		}
	}
}
