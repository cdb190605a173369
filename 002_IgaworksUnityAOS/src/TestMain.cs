/*
 * Draws a test screen with Unity's immediate-mode GUI, scaled from a 480x720 reference layout to
 * the real screen. Awake computes the scale once, and OnGUI applies it as the GUI matrix for every
 * pass before restoring the old one. Update changes the scroll offset with the arrow keys, and
 * OnGUI passes that offset to the scroll view.
 */
using UnityEngine;

[System.Serializable]
public class AnimationData
{
	public string name;
	
	public Vector2 start;
	public Vector2 cellSize;
	public int cols, rows;
	
	public int fps;
	public int loopCycles;
	public bool loopReverse;
}

public class TestMain : MonoBehaviour
{
	public Font testFont;
	
	public AnimationSprite testSprite;
	public Texture testTexture;
	
	public Texture[] buttonTexture = new Texture[2];
	public Texture scrollListTexture;
	private Vector2 scrollPos = new Vector2();
	
	private Vector3 ratio;
	
	// Use this for initialization
	void Awake()
	{
		// For example, a 960x1440 screen gives a ratio of (2, 2, 1), so a 300-wide Rect draws 600
		// pixels wide.
		ratio.x = Screen.width / 480.0f;
		ratio.y = Screen.height / 720.0f;
		ratio.z = 1.0f;
	}
	
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if (Input.GetKey(KeyCode.UpArrow))
		{
			// Moves one unit per frame while the key is held, so the frame rate sets the scroll
			// speed.
			scrollPos.y--;
		}
		
		if (Input.GetKey(KeyCode.DownArrow))
		{
			scrollPos.y++;
		}
	}
	
	void OnGUI()
	{
		// Saved so that the scaling ends with this method; it is restored at the end.
		Matrix4x4 bakupMat = GUI.matrix;
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, ratio);
		
		GUIStyle layout = new GUIStyle();
		layout.font = testFont;
		layout.fontSize = 20;
		
		GUI.Label(new Rect(0, 0, 200, 100), "안녕하세요. 下午好。\nこんにちは。Καλημέρα.", layout);
		
		GUI.DrawTexture(new Rect(0, 100, testTexture.width, testTexture.height), testTexture);
		
		layout = new GUIStyle();
		layout.font = testFont;
		layout.fontSize = 30;
		layout.alignment = TextAnchor.MiddleCenter;
		
		layout.normal.background = (Texture2D)buttonTexture[0];
		layout.active.background = (Texture2D)buttonTexture[1];
		
		// Because of the else-if chain, a click on an earlier button skips drawing the later
		// buttons in that pass.
		if (GUI.Button(new Rect(0, 50, 80, 40), " Ani0", layout))
		{
			testSprite.PlayAnim(0);
		}
		else if (GUI.Button(new Rect(80, 50, 80, 40), " Ani1", layout))
		{
			testSprite.PlayAnim(1);
		}
		else if (GUI.Button(new Rect(160, 50, 80, 40), " Stop", layout))
		{
			testSprite.PauseAnim();
		}
		
		layout = new GUIStyle();
		layout.font = testFont;
		layout.fontSize = 30;
		layout.alignment = TextAnchor.MiddleCenter;
		
		layout.normal.background = (Texture2D)scrollListTexture;
		layout.active.background = (Texture2D)scrollListTexture;
		
		// With 350 units of content in a 200-high view, there are 150 units of scroll.
		scrollPos = GUI.BeginScrollView(new Rect(0, 500, 300, 200), scrollPos, new Rect(0, 0, 300, 350), GUIStyle.none, GUIStyle.none);
		GUI.Button(new Rect(0, 0, 300, 50) , " scrollTest0", layout);
		GUI.Button(new Rect(0, 50, 300, 50) , " scrollTest1", layout);
		GUI.Button(new Rect(0, 100, 300, 50) , " scrollTest2", layout);
		GUI.Button(new Rect(0, 150, 300, 50) , " scrollTest3", layout);
		GUI.Button(new Rect(0, 200, 300, 50) , " scrollTest4", layout);
		GUI.Button(new Rect(0, 250, 300, 50) , " scrollTest5", layout);
		GUI.Button(new Rect(0, 300, 300, 50) , " scrollTest6", layout);
		GUI.EndScrollView();
		
		GUI.matrix = bakupMat;
	}
}
