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
		newPos.x+=speed*Time.deltaTime;
		this.gameObject.transform.position=newPos;
	}

	void LateUpdate()
	{
	}

}
