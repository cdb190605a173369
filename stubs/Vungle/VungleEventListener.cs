// Stand-in for the Vungle plugin's listener object: the native side's messages arrive here and
// become the plugin's events.
using UnityEngine;

public class VungleEventListener : MonoBehaviour
{
	internal const string objectName = "VungleEventListener";

	internal static void Ensure()
	{
		if (GameObject.Find(objectName) == null)
		{
			new GameObject(objectName).AddComponent<VungleEventListener>();
		}
	}

	void OnAdFinished(string completedView)
	{
		Vungle.RaiseAdFinished(completedView == "1");
	}
}
