/*
 * Draws a rectangular cell of a texture at a position, with scale, rotation, tint and alignment,
 * and can step that cell through frames laid out in a grid on the texture. Animations are
 * registered by name with AddAnim and started with PlayAnim. Update feeds elapsed time to Animate,
 * which calls StepNext once per frame interval, and each step writes the new cell origin into
 * texPos. A separate grid built by SetIndexSprite lets SetImgIndex pick a cell directly. OnGUI
 * recomputes the draw rectangle and texture coordinates from the current state on every draw.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISprite
{
	public enum		Alignment
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight,
	};

	/// <summary>
	/// Holds the top-left texture pixel of each frame plus playback settings. A loopCount of -1 or
	/// below makes StepNext loop without end.
	/// </summary>
	private class Anim
	{
		private Vector2[]    xyCoords;
		public float         fps;
		private int          loopCount_;
		private bool         loopReverse_;

		public Anim(float _fps, int _totalCount, int _loopCount, bool _loopReverse)
		{
			xyCoords	    = new Vector2[_totalCount];
			fps             = _fps;
			loopCount_	    = _loopCount;
			loopReverse_	= _loopReverse;
		}
		public int 		loopCount 	{ get { return loopCount_; } }
		public bool 	loopReverse 	{ get { return loopReverse_; } }

		public void SetFrame(int frameNo, Vector2 xy)
		{
			xyCoords[frameNo] = xy;
		}
		public bool GetFrame(int frameNo, ref Vector2 xy)
		{
			// Frame numbers wrap modulo the frame count, so frame 7 of a 5-frame grid reads frame
			// 2.
			frameNo %= GetFrames();

			xy = xyCoords[frameNo];
			return true;
		}
		public int GetFrames()
		{
			return xyCoords.Length;
		}
	}

	private Texture texture;

	private Vector2 texPos = Vector2.zero;
	public Vector2 pos = Vector2.zero;
	public Vector2 scale = Vector2.one;
	public float width;
	public float height;
	public float angle;
	public Color color = Color.white;
	public Alignment alignment = Alignment.UpperLeft;

	/// <summary>
	/// The sampled part of the current cell, relative to texPos.
	/// </summary>
	public Rect clipRect;
	private Rect drawRect_;
	private Rect texCoords;

	private Dictionary<string, Anim> animMgrs_		= new Dictionary<string, Anim>();
	private Anim    curAnim;
	private Anim    curIndexAnim;
	private float   timeSinceLastFrame;
	private float   timeBetweenFrames;
	private int     curFrameNo;
	private int     stepDir;
	private int     loopCount;
	private bool    complete_;

	private uint	imgIndex;

	public GUISprite(float x, float y, float _width, float _height, Texture tex, float texX = 0, float texY = 0)
	{
		texture = tex;
		texPos.x = texX;
		texPos.y = texY;

		pos.x = x;
		pos.y = y;

		width  = _width;
		height = _height;

		scale  = Vector2.one;
		angle  = 0;
		color  = Color.white;

		// The clip rectangle takes only the initial width and height; Size later changes the drawn
		// size but not the sampled area.
		clipRect = new Rect(0, 0, width ,height);
		SetDrawRect ();
		SetTexCoords();

		imgIndex = 0;
	}
	public float texWidth
	{
		get
		{
			if (texture == null)
				return 0;

			return texture.width;
		}
	}
	public float texHeight
	{
		get
		{
			if (texture == null)
				return 0;

			return texture.height;
		}
	}
	public Rect drawRect
	{
		get { return drawRect_; }
	}

	public bool complete
	{
		get
		{
			return complete_;
		}
	}

	// animation ////////////////
	public void Update()
	{
		if (curAnim != null) {
			Animate(Time.deltaTime);
		}
	}

	private void Animate(float elapseTime)
	{
		if (curAnim == null) {
			return;
		}

		if (complete_)
			return;

		timeSinceLastFrame += elapseTime;
		if (timeSinceLastFrame < timeBetweenFrames)
		{
			return;
		}

		// Several intervals can pass in one frame. At 10 fps (0.1 s) with 0.25 s accumulated, step
		// is 2 and 0.05 s carries over.
		int  step = (int)(timeSinceLastFrame / timeBetweenFrames);
		timeSinceLastFrame -= timeBetweenFrames * step;

		while (step > 0)
		{
			step--;

			StepNext();

			if (complete)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Moves curFrameNo by stepDir, which is 1 or -1. At either end the animation reverses and
	/// steps back if loopReverse is set, and otherwise wraps to the other end. With a negative
	/// loopCount this repeats without end. Otherwise each end decrements loopCount, and reaching 0
	/// marks the animation complete with the last frame left showing. Example: 3 frames, forward,
	/// loopCount 2 shows 1, 2, 0, 1, 2, then completes.
	/// </summary>
	private void StepNext()
	{
		if (stepDir >= 1) {
			if ((curFrameNo + stepDir) >= curAnim.GetFrames()) {
				if (loopCount <= -1) {
					if (curAnim.loopReverse) {
						stepDir = -stepDir;
						curFrameNo += stepDir;
					}
					else {
						curFrameNo = 0;
					}
					GetFrame();
					return;
				}

				loopCount--;
				if (loopCount <= 0) {
					complete_ = true;
					return;
				}

				if (curAnim.loopReverse) {
					stepDir = -stepDir;
					curFrameNo += stepDir;
				}
				else {
					curFrameNo = 0;
				}
				GetFrame();
				return;
			}
		}
		else {
			if ((curFrameNo + stepDir) < 0) {
				if (loopCount <= -1) {
					if (curAnim.loopReverse) {
						stepDir = -stepDir;
						curFrameNo += stepDir;
					}
					else {
						curFrameNo = (curAnim.GetFrames() - 1);
					}
					GetFrame();
					return;
				}

				loopCount--;
				if (loopCount <= 0) {
					complete_ = true;
					return;
				}

				if (curAnim.loopReverse) {
					stepDir = -stepDir;
					curFrameNo += stepDir;
				}
				else {
					curFrameNo = (curAnim.GetFrames() - 1);
				}
				GetFrame();
				return;
			}
		}

		curFrameNo += stepDir;
		GetFrame();
	}

	public void OnGUI(bool enableColor = true)
	{
		if (texture == null) {
			return;
		}
		// Matrix and color are saved and restored at the end, so rotation and tint affect only
		// this sprite.
		Matrix4x4 oldmatrix = GUI.matrix;
		Color c = GUI.color;

		if (angle != 0) {
			// Rotation pivots around pos converted by Util.XtCv and Util.YtCv, not around the
			// center of the aligned rectangle.
			Vector2 p = new Vector2(Util.XtCv(pos.x), Util.YtCv(pos.y));
	    	GUIUtility.RotateAroundPivot( angle, p );
		}

		if (enableColor) {
			GUI.color = color;
		}
		else {
			// With enableColor false, the sprite's own color is ignored and the current GUI
			// color's RGB is halved (alpha kept), which draws the sprite darkened.
			GUI.color = new Color(c.r/2, c.g/2, c.b/2, c.a);
		}

		SetDrawRect ();
		SetTexCoords();		
		GUI.DrawTextureWithTexCoords( drawRect, texture, texCoords );
		GUI.color = c;
		GUI.matrix = oldmatrix;
	}

	/// <summary>
	/// Builds frame origins row by row across a grid of cells sized to the sprite's current width
	/// and height, starting at (texX, texY) and stopping at totalCount. For example, with width 32
	/// and 3 columns, frame 4 sits at (texX+32, texY+height). Adding a name that already exists
	/// throws from Dictionary.Add.
	/// </summary>
	public void AddAnim(string name,
	float texX, float texY, int colCount, int rowCount, int totalCount,
	float fps, int _loopCount, bool loopReverse = false)
	{
		Anim anim;
		int cnt = 0;
		anim = new Anim(fps, totalCount, _loopCount, loopReverse);
		
		for(int r = 0; r < rowCount; r++)
		for(int c = 0; c < colCount; c++)
		{
			if (cnt >= totalCount) {
				break;
			}

			float x = (float)(texX + width*c);
			float y = (float)(texY + height*r);
			anim.SetFrame(cnt, new Vector2(x, y));

			cnt ++;
		}

		animMgrs_.Add (name, anim);
	}

	/// <summary>
	/// Uses the same grid layout as AddAnim but starts from the current texPos and loops without
	/// end. The result becomes the table SetImgIndex reads; the displayed cell does not change
	/// until SetImgIndex is called.
	/// </summary>
	public void SetIndexSprite(int colCount, int rowCount, int totalCount)
	{
		Anim anim;
		int cnt = 0;
		anim = new Anim(1, totalCount, -1, false);
		
		for(int r = 0; r < rowCount; r++)
		for(int c = 0; c < colCount; c++)
		{
			if (cnt >= totalCount) {
				break;
			}

			float x = texPos.x + width*c;
			float y = texPos.y + height*r;
			anim.SetFrame(cnt, new Vector2(x, y));

			cnt ++;
		}

		curIndexAnim = anim;
	}
	private void ResetAnim()
	{
		curAnim = null;
		timeSinceLastFrame = 0;
		timeBetweenFrames = 0;
		curFrameNo = 0;
		stepDir = 1;
		loopCount = 0;
		complete_ = false;
		scale = Vector2.one;
		angle = 0;
	}
	private void SetAnim(Anim anim)
	{
		curAnim = anim;
		timeSinceLastFrame = 0.0f;
		timeBetweenFrames = (1.0f / (float)anim.fps);
		// Playback starts at frame 1, and the GetFrame call below shows it immediately.
		curFrameNo = 1;
		stepDir = 1;
		loopCount = anim.loopCount;
		complete_ = false;
		scale = Vector2.one;
		angle = 0;

		GetFrame();
	}
	private void GetFrame()
	{
		Vector2 xy = new Vector2();
		curAnim.GetFrame(curFrameNo, ref xy);
		texPos.x = xy.x;
		texPos.y = xy.y;
	}

	/// <summary>
	/// An unknown name throws KeyNotFoundException; the overload taking fps catches this and logs
	/// instead.
	/// </summary>
	public void PlayAnim(string name)
	{
		ResetAnim ();
		SetAnim (animMgrs_[name]);
	}

	public void PlayAnim(string name, float fps)
	{
		try {
			// The new fps is stored on the shared Anim, so it persists for later PlayAnim(name)
			// calls.
			animMgrs_[name].fps = fps;
			PlayAnim(name);
		}
		catch (KeyNotFoundException ex)
		{
			Debug.Log("KeyNotFoundException : " + ex.Message +" - " + name);
		}
	}

	/// <summary>
	/// Shows frame 0 before clearing curAnim. ResetAnim also returns scale to one and angle to
	/// zero.
	/// </summary>
	public void StopAnim() 
	{
		if (curAnim != null) {
			curFrameNo = 0;
			GetFrame();
			ResetAnim ();
		}
	}

	public bool IsPlayAnim()
	{
		if (curAnim != null && !complete) {
			return true;
		}

		return false;
	}

	public void Move(float x, float y) {
		pos.x = x;
		pos.y = y;
	}
	public void Size(float _width, float _height) {
		width  = _width;
		height = _height;
	}

	public void SetImgIndex(uint index)
	{
		if (curIndexAnim == null) {
			return;
		}

		imgIndex = index;
		Vector2 xy = new Vector2();
		// The index wraps modulo the grid size inside Anim.GetFrame. Without an index grid, this
		// method returns without changing anything.
		curIndexAnim.GetFrame((int)imgIndex, ref xy);
		texPos.x = xy.x;
		texPos.y = xy.y;
	}

	/// <summary>
	/// pos is the anchor point named by alignment. For example, MiddleCenter with width 40 and
	/// scale 0.5 gives a 20-wide rectangle starting 10 left of pos.x.
	/// </summary>
	private void SetDrawRect()
	{
		float w = width*scale.x;
		float h = height*scale.y;
		float hw = w/2.0f;
		float hh = h/2.0f;

		switch (alignment) {
		case   Alignment.UpperLeft:
		default:
			drawRect_ = new Rect(pos.x, pos.y, w, h);
		break;
		case    Alignment.UpperCenter:
			drawRect_ = new Rect(pos.x-hw, pos.y, w, h);
		break;
		case    Alignment.UpperRight:
			drawRect_ = new Rect(pos.x-w, pos.y, w, h);
		break;
		case     Alignment.MiddleLeft:
			drawRect_ = new Rect(pos.x, pos.y-hh, w, h);
		break;
		case    Alignment.MiddleCenter:
			drawRect_ = new Rect(pos.x-hw, pos.y-hh, w, h);
		break;
		case     Alignment.MiddleRight:
			drawRect_ = new Rect(pos.x-w, pos.y-hh, w, h);
		break;
		case      Alignment.LowerLeft:
			drawRect_ = new Rect(pos.x, pos.y-h, w, h);
		break;
		case     Alignment.LowerCenter:
			drawRect_ = new Rect(pos.x-hw, pos.y-h, w, h);
		break;
		case     Alignment.LowerRight:
			drawRect_ = new Rect(pos.x-w, pos.y-h, w, h);
		break;
		}
	}
	private void SetTexCoords()
	{
		if (texture != null) {
			float x = (float)(texPos.x + clipRect.x);
			float y = (float)(texPos.y + clipRect.y);
			float w = (float)clipRect.width;
			float h = (float)clipRect.height;

			float xc = x/texture.width;
			float yc = y/texture.height;
			// Half a pixel is taken off the sampled width and height before normalizing.
			float wc = (w - 0.5f)/texture.width;
			float hc = (h - 0.5f)/texture.height;

			// GUI texture coordinates run up from the bottom while y is measured from the top, so
			// the bottom edge is 1-(yc+hc). For example, a 64-high cell at y 0 of a 256-high
			// texture starts near 0.752.
			texCoords = new Rect(xc, 1-(yc+hc), wc, hc);
		}
		else {
			// Without a texture the full 0 to 1 range is used, though OnGUI returns before drawing
			// in that case.
			texCoords = new Rect(0f, 0f, 1f, 1f);
		}
	}
}
