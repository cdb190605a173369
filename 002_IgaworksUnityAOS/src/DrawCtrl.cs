using UnityEngine;

/// <summary>
/// Animation callback target; AniStopped does nothing.
/// </summary>
public class DrawCtrl : MonoBehaviour {
	// Use this for initialization
	void Awake () {
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void AniStopped () {
	}
}
