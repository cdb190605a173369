// Stand-in for the old sprite library: SpriteManager, which holds the sprites drawn with one
// material and advances their animations each frame. It draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
	public Material material;
	public string resName;

	/// Back to front: the last is drawn on top.
	private readonly List<Sprite> sprites = new List<Sprite>();

	/// width and height in world units; the UVs give the texture cell shown.
	public Sprite AddSprite(GameObject client, float width, float height, Vector2 lowerLeftUV, Vector2 uvDimensions, bool billboarded)
	{
		Sprite sprite = new Sprite(this, client, width, height, lowerLeftUV, uvDimensions);
		sprites.Add(sprite);
		return sprite;
	}

	/// The cell given in texture pixels: its lower-left corner (from the texture's top-left) and
	/// its size.
	public Sprite AddSprite(GameObject client, float width, float height, int left, int bottom, int pixelWidth, int pixelHeight, bool billboarded)
	{
		return AddSprite(client, width, height,
			PixelCoordToUVCoord(new Vector2(left, bottom)),
			PixelSpaceToUVSpace(new Vector2(pixelWidth, pixelHeight)),
			billboarded);
	}

	public void RemoveSprite(Sprite sprite)
	{
		sprites.Remove(sprite);
	}

	public void MoveToFront(Sprite sprite)
	{
		if (sprites.Remove(sprite))
		{
			sprites.Add(sprite);
		}
	}

	/// A texture pixel (from the top-left) in UV space (from the bottom-left).
	public Vector2 PixelCoordToUVCoord(Vector2 pixel)
	{
		Texture tex = material.mainTexture;
		return new Vector2(pixel.x / tex.width, 1f - pixel.y / tex.height);
	}

	/// A size in texture pixels as a size in UV space.
	public Vector2 PixelSpaceToUVSpace(Vector2 size)
	{
		Texture tex = material.mainTexture;
		return new Vector2(size.x / tex.width, size.y / tex.height);
	}

	void Update()
	{
		foreach (Sprite sprite in sprites.ToArray())
		{
			sprite.StepAnim(Time.deltaTime);
		}
	}
}
