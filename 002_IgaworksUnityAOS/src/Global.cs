using UnityEngine;

/// <summary>
/// The dialogs' offset on the screen. The layout is drawn at Util.WIDTH x Util.HEIGHT from the
/// top-left, so the offset is 0.
/// </summary>
public static class Global
{
	public static float posX = 0;
	public static float posY = 0;
}
