using UnityEngine;

public class MoveTest : MonoBehaviour {

	public float speed;

	Vector3 newPos = Vector3.zero;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		newPos=this.gameObject.transform.position;
		// Adds a fixed 0.5 every frame on top of the time-scaled speed.
		newPos.x+=speed*Time.deltaTime+0.5f;
		this.gameObject.transform.position=newPos;
	}

	void LateUpdate()
	{
	}

}
