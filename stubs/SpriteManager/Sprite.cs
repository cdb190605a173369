// Stand-in for the old sprite library: Sprite, one quad of a SpriteManager placed by its client
// GameObject. It keeps its place, size, colour, UVs and animation; it draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class Sprite
{
	public GameObject client;
	public SpriteManager manager;

	/// Size in world units, before the client's scale.
	public float width;
	public float height;

	public Vector2 lowerLeftUV;
	public Vector2 uvDimensions;
	public Color color = Color.white;

	/// The place and size in layout pixels.
	public float pixelX;
	public float pixelY;
	public float pixelWidth;
	public float pixelHeight;

	/// Set when the animation playing has run all its cycles.
	public bool animComplete;

	private readonly List<UVAnimation> animations = new List<UVAnimation>();
	private UVAnimation curAnim;
	private UVAnimation imgAnim;
	private bool paused;
	private float timeSinceLastFrame;
	private int frame;
	private int stepDir = 1;
	private int cyclesDone;

	internal Sprite(SpriteManager manager, GameObject client, float width, float height, Vector2 lowerLeftUV, Vector2 uvDimensions)
	{
		this.manager = manager;
		this.client = client;
		this.width = width;
		this.height = height;
		this.lowerLeftUV = lowerLeftUV;
		this.uvDimensions = uvDimensions;
	}

	// ---- place, size, colour ----

	/// Puts the top-left of the unscaled quad at layout pixel (x, y), or its centre when centered.
	/// Layout pixels map to world units as the game's ResMgr maps them.
	public void Move(float x, float y, bool centered = false)
	{
		float drawX = ResMgr.LeftTopCoordXTo(x);
		float drawY = ResMgr.LeftTopCoordYTo(y);
		if (!centered)
		{
			drawX += width / 2f;
			drawY -= height / 2f;
		}
		client.transform.position = new Vector3(drawX, drawY, client.transform.position.z);
		pixelX = x;
		pixelY = y;
	}

	/// Scales about the centre, through the client's scale.
	public void SetScaleXY(float scaleX, float scaleY)
	{
		client.transform.localScale = new Vector3(scaleX, scaleY, 1f);
	}

	public void SetSizeXY(float width, float height)
	{
		this.width = width;
		this.height = height;
	}

	public void SetColor(Color color)
	{
		this.color = color;
	}

	// ---- cells by index ----

	public void SetImgAnim(UVAnimation anim)
	{
		imgAnim = anim;
	}

	/// Shows cell index of the SetImgAnim animation (wrapping past its last cell).
	public void SetImgIndex(uint index)
	{
		if (imgAnim == null || imgAnim.frames.Length == 0)
		{
			return;
		}
		lowerLeftUV = imgAnim.frames[index % imgAnim.frames.Length];
	}

	// ---- animation ----

	public void AddAnimation(UVAnimation anim)
	{
		animations.Add(anim);
	}

	/// Plays the animation of that name from its first frame; an unknown name is ignored.
	public void PlayAnim(string name)
	{
		UVAnimation anim = animations.Find(a => a.name == name);
		if (anim == null)
		{
			return;
		}
		curAnim = anim;
		frame = 0;
		stepDir = 1;
		cyclesDone = 0;
		timeSinceLastFrame = 0f;
		paused = false;
		animComplete = false;
		ShowFrame();
	}

	public void PauseAnim()
	{
		paused = true;
	}

	public void UnpauseAnim()
	{
		paused = false;
	}

	/// The animation played last (also once complete), or null.
	public string GetCurAnimName()
	{
		return curAnim != null ? curAnim.name : null;
	}

	public void SetRandomFrame()
	{
		if (curAnim == null || curAnim.frames.Length == 0)
		{
			return;
		}
		frame = Random.Range(0, curAnim.frames.Length);
		ShowFrame();
	}

	/// Called by the manager each frame.
	internal void StepAnim(float deltaTime)
	{
		if (curAnim == null || paused || animComplete || curAnim.framerate <= 0f)
		{
			return;
		}
		float frameTime = 1f / curAnim.framerate;
		timeSinceLastFrame += deltaTime;
		while (timeSinceLastFrame >= frameTime && !animComplete)
		{
			timeSinceLastFrame -= frameTime;
			StepNext();
		}
	}

	private void StepNext()
	{
		int count = curAnim.frames.Length;
		int next = frame + stepDir;
		if (next >= 0 && next < count)
		{
			frame = next;
			ShowFrame();
			return;
		}

		// At the last frame a reversing animation turns back within the same cycle.
		if (curAnim.loopReverse && stepDir > 0)
		{
			stepDir = -1;
			frame = Mathf.Max(frame - 1, 0);
			ShowFrame();
			return;
		}

		// A cycle is over.
		if (curAnim.loopCycles < 0 || cyclesDone < curAnim.loopCycles)
		{
			cyclesDone++;
			stepDir = 1;
			frame = (curAnim.loopReverse && count > 1) ? 1 : 0;
			ShowFrame();
			return;
		}

		animComplete = true;
	}

	private void ShowFrame()
	{
		if (frame < curAnim.frames.Length)
		{
			lowerLeftUV = curAnim.frames[frame];
		}
	}
}
