/*
 * Draws an integer as a row of sprites from one digit sheet, with optional thousands commas and a
 * leading minus or plus. SetNumber rebuilds the sprite list through MakeNumber, which places
 * glyphs from x_ and adds up their advances into width_. MakeNumber then hands off to SetScale,
 * which moves every sprite to match the alignment and scale. Move and SetScaleX also go through
 * SetScale, so the digit list and width_ must be current before they are called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TexNumber
{
	static private Dictionary<String, int> ai;
	private int number_;
	private int align_;
	private float width_;
	private float digitWidth_;
	private float x_;
	private float y_;
	private float scaleX_;
	private float scaleY_;
	private string spriteName_;
	private bool plusSignFlag_;
	private bool enableComma_;
	
	private bool firstTimeFlag_ = true;
	private ArrayList digits_ = new ArrayList();
	
	public TexNumber(float x, float y, string spriteName, int align = TextAlign.LEFT)
	{
		x_ = x;
		y_ = y;

		scaleX_ = 1.0f;
		scaleY_ = 1.0f;

		spriteName_ = spriteName;
		align_ = align;
		
		// Only these sheet names set a digit width. Any other name leaves it at 0, so every glyph
		// lands on the same x.
		switch (spriteName) {
			case "link-count-digit":
				digitWidth_ = 36;
				break;
			case "ghost-count-digit":
				digitWidth_ = 28;
				break;
			case "second-count-digit":
				digitWidth_ = 33;
				break;
			case "combo-count-digit":
				digitWidth_ = 50;
				break;
			case "score-digit":
				digitWidth_ = 30;
				break;
			case "coin-digit":
				digitWidth_ = 18;
				break;
		}
	}
	
	public void Cleanup()
	{
		for (int i = 0 ; i < digits_.Count ; i++) {
			Digit digit = (Digit)digits_[i];
			ResMgr.ReleaseSprite(digit.sprite_);
		}
		digits_.Clear();	
	}
	
	public void EnableComma()
	{
		enableComma_ = true;		
	}
	
	public float GetX()
	{
		return x_;
	}
	
	public float GetY()
	{
		return y_;
	}
	
	public float GetWidth()
	{
		return width_;
	}
	
	public void Move(float x, float y)
	{
		x_ = x;
		y_ = y;
		SetScale(scaleX_, scaleY_);
	}

	public void SetNumber(int number, bool plusSignFlag = false)
	{
		// Only a change of value causes a rebuild. A new plusSignFlag, or a later EnableComma
		// call, has no effect until the number itself changes.
		if (!firstTimeFlag_ && number_ == number) {
			return;
		}
		firstTimeFlag_ = false;
		
		Cleanup();
		number_ = number;
		plusSignFlag_ = plusSignFlag;
		MakeNumber();
	}

	public void SetScale(float scaleX, float scaleY) 
	{
		if (scaleX < 0.0f) scaleX = 0.0f;
		if (scaleY < 0.0f) scaleY = 0.0f;

		scaleX_ = scaleX;
		scaleY_ = scaleY;

		Digit digit;
		float xx = x_;
		float yy = y_;
		switch (align_) {
			case TextAlign.LEFT:
				// LEFT keeps the centre of the unscaled run fixed: with width 100 at scale 2, the
				// run starts 50 units left of x_. CENTER treats x_ as the middle and RIGHT treats
				// it as the right edge.
				xx = x_ - ((width_ * scaleX) - width_) / 2;
				break;
			case TextAlign.CENTER:
				xx = x_ - (width_ * scaleX) / 2;
				break;
			case TextAlign.RIGHT:
				xx = x_ - width_ * scaleX;
				break;
			default:
				Debug.Log("Error: unknown alignment");
				break;
		}

		float dw, t, adj;
		// c adds half the growth of one full digit slot to every position, so it is zero at scale
		// 1.
		float c = (digitWidth_ * scaleX - digitWidth_) / 2;
		for (int i = 0 ; i < digits_.Count ; i++) {
			digit = (Digit)digits_[i];
			digit.sprite_.SetScaleXY(scaleX_, scaleY_);
			
			dw = digitWidth_;
			switch (digit.imgIndex_) {
				case (uint)NUMBER_INDEX.IDX_1:
					dw = digitWidth_ / 1.4f;
					break;
				case (uint)NUMBER_INDEX.IDX_COMMA:
					dw = digitWidth_ / 2.0f;
					break;
			}

			t = digitWidth_ - dw;
			adj = t / 2;
			adj *= scaleX;

			digit.sprite_.Move(xx - adj + c, yy, false);
			xx += dw * scaleX;
		}
	}
	
	public void SetScaleX(float x)
	{
		SetScale(x, scaleY_);	
	}
	
	public void SetColor(UnityEngine.Color color) 
	{
		Digit digit;
		for (int i = 0 ; i < digits_.Count ; i++) {
			digit = (Digit)digits_[i];
			digit.sprite_.SetColor(color);
		}
	}
	
	private uint GetDigitIndex(int no)
	{
		switch (no){
			case 0: return (uint)NUMBER_INDEX.IDX_0;
			case 1: return (uint)NUMBER_INDEX.IDX_1;
			case 2: return (uint)NUMBER_INDEX.IDX_2;
			case 3: return (uint)NUMBER_INDEX.IDX_3;
			case 4: return (uint)NUMBER_INDEX.IDX_4;
			case 5: return (uint)NUMBER_INDEX.IDX_5;
			case 6: return (uint)NUMBER_INDEX.IDX_6;
			case 7: return (uint)NUMBER_INDEX.IDX_7;
			case 8: return (uint)NUMBER_INDEX.IDX_8;
			case 9: return (uint)NUMBER_INDEX.IDX_9;
			case -1: return (uint)NUMBER_INDEX.IDX_COMMA;
			case -2: return (uint)NUMBER_INDEX.IDX_MINUS;
			case -3: return (uint)NUMBER_INDEX.IDX_PLUS;
			default: return (uint)NUMBER_INDEX.IDX_0;
		}
	}
	
	private void MakeNumber()
	{
		uint imgIdx;
		int commaCount = 0;
		int i, j, x = number_;
		ArrayList digitValues = new ArrayList();
		
		if (x < 0) {
			x = -x;
		}

		// Digits are taken from the absolute value, least significant first.
		while (x != 0) {
			i = x % 10;
			x = x / 10;
			digitValues.Add(i);
			commaCount++;
			// A comma goes in after every third digit, but only when more digits follow. For
			// example, 1234567 gives 7,6,5,comma,4,3,2,comma,1, which is reversed to 1,234,567.
			if (enableComma_ && x != 0 && commaCount == 3) {
				commaCount = 0;
				digitValues.Add(-1);
			}
		}
		
		// Zero adds nothing in the loop above, so it is drawn as a single 0 with no sign, even
		// when plusSignFlag is set.
		if (digitValues.Count == 0) {
			digitValues.Add(0);
		}else {
			if (number_ < 0) {
				digitValues.Add(-2);
			}else if (plusSignFlag_) {
				digitValues.Add(-3);
			}
			digitValues.Reverse();
		}
		

		float xx = x_;
		float yy = y_;

		width_ = 0;
		float dw, t, adj;
		Digit digit;
		
		for (j = 0 ; j < digitValues.Count ; j++) {
			i = (int)digitValues[j];
			imgIdx = GetDigitIndex(i) ;
			dw = digitWidth_;
			switch (imgIdx) {
				// A 1 advances by digitWidth/1.4 and a comma by half a width. With a width of 30,
				// a 1 advances about 21.4, and its sprite is shifted left by half the saved space,
				// about 4.3.
				case (uint)NUMBER_INDEX.IDX_1:
					dw = digitWidth_ / 1.4f;
					break;
				case (uint)NUMBER_INDEX.IDX_COMMA:
					dw = digitWidth_ / 2.0f;
					break;
			}

			t = digitWidth_ - dw;
			adj = t / 2;
			
			width_ += dw;
			digit = new Digit();
			digit.sprite_ = ResMgr.LoadSprite(spriteName_, xx-adj, yy, 84, false);
			digit.sprite_.SetImgIndex(imgIdx);
			digit.imgIndex_ = imgIdx;
			digits_.Add(digit);
			xx += dw;
		}

		// The positions set above ignore alignment and scale. This call moves every sprite to the
		// aligned, scaled layout.
		SetScale(scaleX_, scaleY_);
	}
	
}

public static class TextAlign
{
	public const int LEFT = 0;
	public const int CENTER = 1;
	public const int RIGHT = 2;
}

public enum NUMBER_INDEX
{
	IDX_0 = 0,
	IDX_1,
	IDX_2,
	IDX_3,
	IDX_4,
	IDX_5,
	IDX_6,
	IDX_7,
	IDX_8,
	IDX_9,
	IDX_COMMA,
	IDX_PLUS,
	IDX_MINUS,
}
