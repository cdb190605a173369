/*
 * Shows the remaining seconds as a shrinking bar with the whole seconds drawn over it. LoadSprite
 * must run before Update or OnGUI, because both use the sprite; Cleanup releases it.
 */
using UnityEngine;

public class GUITimeBar
{
	Sprite sprite;
	GUIStyle timeTextStyle;
	float x;
	float y;
	float spriteWidth;
	int sec;

	public GUITimeBar(float xPos, float yPos)
	{
		x = xPos;
		y = yPos;

		timeTextStyle = new GUIStyle();
		timeTextStyle.alignment = TextAnchor.MiddleCenter;
		timeTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		timeTextStyle.fontSize = 15;
		timeTextStyle.normal.textColor = Color.white;
	}

	public void Update(float leftSecs)
	{
		// Partial seconds round up: 3.2 shows 4, while exactly 3.0 shows 3.
		sec = (int)(leftSecs + 0.99f);
		if(leftSecs <= 0) sec = 0;
		// The bar is full at 60 seconds and empty at 0; width and UV shrink together, so the
		// texture is cropped rather than squashed.
		float rate = Mathf.Max(leftSecs, 0) / 60.0f;
		sprite.SetSizeXY(spriteWidth * rate, sprite.height);
		sprite.Move(x, y);
		sprite.uvDimensions = new Vector2(rate, 1.0f);
	}

	public void OnGUI()
	{
		Util.BoldOutlineLabel(new Rect(x, y, sprite.pixelWidth, sprite.pixelHeight), sec.ToString(), Color.black, timeTextStyle, true);
	}

	public void LoadSprite()
	{
		sprite = ResMgr.LoadSprite("img_ingame_time-bar1", x, y, 99, false);
		spriteWidth = sprite.width;
	}

	public void Cleanup()
	{
		if(sprite != null) {
			ResMgr.ReleaseSprite(sprite);
			sprite = null;
		}	
	}
}
