/*
 * Fits the camera viewport to a centred 2:3 (width:height) rectangle of the screen. It stores that
 * rectangle and its scale against the design size Util.WIDTH × Util.HEIGHT in Util for other code
 * to use.
 */
using UnityEngine;
public class CameraSetting : MonoBehaviour {
	void Awake () {
	}

	// Use this for initialization
	void Start () {
		float width = Screen.width;
		float height = Screen.height;
		
		float x = 0;
		float y = (height - Util.HEIGHT) / 2;
		float w_Rect = Util.WIDTH;
		float h_Rect = Util.HEIGHT; 
		
		float ratio = height / width;
		
		// Screens squatter than 2:3 get side bars: 1080×1440 gives ratio 1.33, width 960 and x =
		// 60. Taller screens get bars above and below.
		if(ratio <= 1.5f)
		{
			var changeWidth = height / 1.5f;
			x = (width - changeWidth) / 2;
			y = 0;
			w_Rect = changeWidth;
			h_Rect = height;
		}
		else
		{
			var changeHeight = width * 1.5f;
			x = 0;
			y = (height - changeHeight) / 2;
			w_Rect = width;
			h_Rect = changeHeight;
		}
		
		Util.viewRect = new Rect(x, y, w_Rect, h_Rect);
		camera.pixelRect = Util.viewRect;
		
		Util.ratio.x = Util.viewRect.width / Util.WIDTH;
		Util.ratio.y = Util.viewRect.height / Util.HEIGHT;
	}

	// Update is called once per frame
	void Update () {
	}

	void OnPreRender () {
	}
	
	void OnPostRender () {
	}

	void OnLevelWasLoaded (int level) {
	}
}
