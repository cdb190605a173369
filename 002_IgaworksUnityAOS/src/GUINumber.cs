/*
 * Draws a non-negative integer with a sprite sheet of glyphs, with an optional sign and thousands
 * commas. Setting number, signType or enableComma rebuilds the list of image indices in SetNumber;
 * the layout setters only raise the renewal flag. Update then runs Renewal, which measures the
 * total width and places the start point by alignment. OnGUI draws the glyphs from startPos, so
 * Update must run before OnGUI after any change or the old layout is drawn.
 */
using UnityEngine;
using System;
using System.Collections;

public class GUINumber
{
	public enum Alignment : int
	{
		UpperLeft = 0,
		UpperCenter,
		UpperRight,
		
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		
		LowerLeft,
		LowerCenter,
		LowerRight,
	}
	
	public enum SignType : int
	{
		NONE = 0,
		
		PLUS,
		MINUS,
		
		MULTIPLY,
		
		EQUAL,
	}
	
	public enum Type : int
	{
		TOTAL_SCORE = 0,
		COIN,
		SCORE,
		LINK,
		SECONDS,
		COMBO,
	}
	
	private GUISprite numberSprite;
	
	private Alignment alignment_ = Alignment.UpperLeft;
	/// <summary>
	/// Starts at -1 so that the constructor's number = 0 differs from it and actually runs
	/// SetNumber.
	/// </summary>
	private int number_ = -1;
	private SignType signType_ = SignType.NONE;
	
	private Rect region_;
	private float interval_;
	private float height_;
	private Vector2 scale_ = Vector2.one;
	public Color color = Color.white;
	
	public bool enableComma_;
	
	/// <summary>
	/// Image indices in reverse order: 0-9 are digits, 10 is a comma, and 11-14 are the plus,
	/// minus, multiply and equal signs. Index 0 holds the sign if there is one, followed by the
	/// least significant digit onward.
	/// </summary>
	private ArrayList digits = new ArrayList();
	private Vector2 startPos = Vector2.zero;
	private float totalWidth_;
	
	private bool renewal = true;
	
	/// <summary>
	/// Each Type picks its sprite sheet, its slot width (interval) and its glyph height; region
	/// starts as one slot at the origin.
	/// </summary>
	public GUINumber(Type type)
	{
		switch (type)
		{
			case Type.TOTAL_SCORE:
				numberSprite = GUIResMgr.LoadSprite(@"effect_score");
				
				interval_ = 30;
				height_ = 37;
				break;
			case Type.COIN:
				numberSprite = GUIResMgr.LoadSprite(@"coin-digit");
				
				interval_ = 18;
				height_ = 23;
				break;
			case Type.SCORE:
				numberSprite = GUIResMgr.LoadSprite(@"score-digit");
				
				interval_ = 30;
				height_ = 37;
				break;
			case Type.LINK:
				numberSprite = GUIResMgr.LoadSprite(@"link-count-digit");
				
				interval_ = 36;
				height_ = 57;
				break;
			case Type.SECONDS:
				numberSprite = GUIResMgr.LoadSprite(@"second-count-digit");
				
				interval_ = 33;
				height_ = 51;
				break;
			case Type.COMBO:
				numberSprite = GUIResMgr.LoadSprite(@"combo-count-digit");
				
				interval_ = 50;
				height_ = 55;
				break;
		}
		region_ = new Rect(0, 0, interval, height);
		
		number = 0;
	}
	
	public Alignment alignment
	{
		set {
			if (alignment != value)
			{
				alignment_ = value;
				
				renewal = true;
			}
		}
		get {
			return alignment_;
		}
	}
	
	public SignType signType
	{
		set {
			if (signType != value)
			{
				signType_ = value;
				
				SetNumber(number);
			}
		}
		get {
			return signType_;
		}
	}
	
	public int number
	{
		set {
			if (number != value)
			{
				SetNumber(value);
			}
		}
		get {
			return number_;
		}
	}
	
	public Rect region
	{
		set {
			if (region != value)
			{
				region_ = value;
				
				renewal = true;
			}
		}
		get {
			return region_;
		}
	}
	
	public float interval
	{
		set {
			if (interval != value)
			{
				interval_ = value;
				
				renewal = true;
			}
		}
		get {
			return interval_;
		}
	}
	
	public float height
	{
		set {
			if (height != value)
			{
				height_ = value;
				
				renewal = true;
			}
		}
		get {
			return height_;
		}
	}
	
	public Vector2 scale
	{
		set {
			if (scale != value)
			{
				scale_ = value;
				
				renewal = true;
			}
		}
		get {
			return scale_;
		}
	}
	
	public bool enableComma
	{
		set {
			if (enableComma != value)
			{
				enableComma_ = value;
				SetNumber(number);
			}
		}
		get {
			return enableComma_;
		}
	}
	
	public float totalWidth
	{
		get {
			return totalWidth_;
		}
	}
	
	public void Update()
	{
		if (renewal)
		{
			renewal = false;
			Renewal();
		}
	}
	
	public void OnGUI()
	{
		Vector2 pos = startPos;
		// A "1" takes 1/1.4 of the slot and a comma takes half. Each glyph is drawn shifted left by
		// half of the saved width so it stays centred on the narrower advance.
		float scaledInterval = interval * scale.x;
		float glyphInterval = 0;
		
		// Walking from the end draws the most significant digit first; a sign, stored at index 0,
		// is drawn last, to the right of the digits.
		for (int i = digits.Count - 1; i >= 0; i--)
		{
			var imgIndex = (uint)digits[i];
			
			if (imgIndex == 1)
			{
				glyphInterval = scaledInterval/1.4f;
			}
			else if (imgIndex == 10)
			{
				glyphInterval = scaledInterval/2.0f;
			}
			else
			{
				glyphInterval = scaledInterval;
			}
			
			numberSprite.SetImgIndex(imgIndex);
			numberSprite.pos = new Vector2(pos.x - (scaledInterval - glyphInterval) / 2, pos.y);
			numberSprite.scale = scale;
			numberSprite.color = color;
			numberSprite.OnGUI();
			
			pos.x += glyphInterval;
		}
	}
	
	/// <summary>
	/// With interval 30, scale 1 and "1,234", the width is 30/1.4 ≈ 21.43 for the 1, plus 15 for
	/// the comma, plus 90 for 2, 3 and 4, giving 126.43. MiddleCenter in a region at x 0 with width
	/// 200 then starts at 100 - 63.21 = 36.79.
	/// </summary>
	public void Renewal()
	{
		float scaledInterval = interval * scale.x;
		
		totalWidth_ = 0;
		
		for (int i = digits.Count - 1; i >= 0; i--)
		{
			var imgIndex = (uint)digits[i];
			
			if (imgIndex == 1)
			{
				totalWidth_ += scaledInterval/1.4f;
			}
			else if (imgIndex == 10)
			{
				totalWidth_ += scaledInterval/2.0f;
			}
			else
			{
				totalWidth_ += scaledInterval;
			}
		}
		
		float totalWidth_half = totalWidth_ / 2;
		float height_half = height * scale.y / 2;
		
		// Any unlisted value falls to the default label and acts as UpperLeft; vertical placement
		// uses the scaled glyph height.
		switch (alignment)
		{
			default:
			case Alignment.UpperLeft:
				startPos = new Vector2(region.x, region.y);
				break;
			case Alignment.UpperCenter:
				startPos = new Vector2(region.center.x-totalWidth_half, region.y);
				break;
			case Alignment.UpperRight:
				startPos = new Vector2(region.xMax-totalWidth_, region.y);
				break;
			
			case Alignment.MiddleLeft:
				startPos = new Vector2(region.x, region.center.y-height_half);
				break;
			case Alignment.MiddleCenter:
				startPos = new Vector2(region.center.x-totalWidth_half, region.center.y-height_half);
				break;
			case Alignment.MiddleRight:
				startPos = new Vector2(region.xMax-totalWidth_, region.center.y-height_half);
				break;
			
			case Alignment.LowerLeft:
				startPos = new Vector2(region.x, region.yMax-height*scale.y);
				break;
			case Alignment.LowerCenter:
				startPos = new Vector2(region.center.x-totalWidth_half, region.yMax-height*scale.y);
				break;
			case Alignment.LowerRight:
				startPos = new Vector2(region.xMax-totalWidth_, region.yMax-height*scale.y);
				break;
		}
	}
	
	private void SetNumber(int num)
	{
		number_ = num;
		
		digits.Clear();
		if (signType != SignType.NONE)
		{
			switch (signType)
			{
				case SignType.PLUS:
					digits.Add((uint)11);
					break;
				case SignType.MINUS:
					digits.Add((uint)12);
					break;
				case SignType.MULTIPLY:
					digits.Add((uint)13);
					break;
				case SignType.EQUAL:
					digits.Add((uint)14);
					break;
			}
		}
		
		// Zero and negative numbers both produce a single 0 glyph; no minus is taken from the
		// value itself.
		if (num > 0)
		{
			int count = 1;
			while (true)
			{
				// count is the position of the digit being added, starting at 1 on the right, and
				// a comma goes in before the 4th, 7th, 10th and later digits. 1234567 stores
				// 7,6,5,comma,4,3,2,comma,1, which is drawn as 1,234,567.
				if (enableComma &&
					count > 3 && count % 3 == 1)
				{
					digits.Add((uint)10);
				}
				
				uint digit = ((uint)num % 10);
				digits.Add(digit);
				
				num /= 10;
				
				if (num == 0)
					break;
				
				count++;
			}
		}
		else
		{
			digits.Add((uint)0);
		}
		
		// Marks the layout stale so that the next Update re-measures the new glyphs.
		renewal = true;
	}
}
