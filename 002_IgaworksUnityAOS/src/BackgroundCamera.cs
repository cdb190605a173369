using UnityEngine;

/// <summary>
/// Forces a solid-colour clear on this camera at startup.
/// </summary>
public class BackgroundCamera : MonoBehaviour {
	void Awake () {
		camera.clearFlags = CameraClearFlags.SolidColor;
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
