/*
 * Draws an integer as a row of digit tiles cut from one sprite sheet, with optional thousands
 * commas, a minus or plus sign, a count-up animation and a pulsing scale. SetNumber and the count
 * animation both rebuild the tile list through MakeNumber, which also totals width_. OnGUI then
 * places every tile again from x_, y_ and the alignment on each frame. Update must run every frame
 * for either animation to progress.
 */
using UnityEngine;
using System.Collections;

public class GUITexNumber
{
	private int number_ = 0;
	private int targetNumber_ = 0;
	private float updownTime_ = 0;
	private int align_ = 0;
	private float width_ = 0;
	private float height_ = 0;
	private float digitWidth_ = 0.0f;
	private float x_ = 0;
	private float y_ = 0;
	private string spriteName_ = string.Empty;
	private float scale_ = 1.0f;
	/// <summary>
	/// Makes the first SetNumber call build tiles even when the value equals the initial 0.
	/// </summary>
	private bool firstTimeFlag_ = true;
	private bool plusSignFlag_ = false;
	private bool enableComma_ = false;
	private bool updownAnim_ = false;
	private bool bubbleEffect_ = false;
	private float bubbleTime_ = 0;
	private float bubbleDuraTime_ = 0;
	private ArrayList digits_ = new ArrayList();

	public GUITexNumber(float x, float y, string spriteName, int align = TextAlign.LEFT)
	{
		x_ = x;
		y_ = y;
		spriteName_ = spriteName;
		align_ = align;
		width_ = 0.0f;
		height_ = 0.0f;

		digitWidth_ = 0.0f;
		// Only these two sheets get a glyph width and height; any other name leaves digitWidth_ at
		// 0.
		switch(spriteName) {
		case "effect_score":
			digitWidth_ = 30f;
			height_ = 37f;
			break;
		case "coin-digit":
			digitWidth_ = 18f;
			height_ = 23f;
			break;
		default:
			Debug.Log("Error: Unknown spriteName - " + spriteName);
			break;
		}
	}

	/// <summary>
	/// Also stops both animations and resets the scale, so SetNumber cancels a running count or
	/// pulse.
	/// </summary>
	public void Cleanup()
	{
		updownAnim_ = false;
		updownTime_ = 0;
		bubbleEffect_ = false;
		bubbleTime_ = 0;
		scale_ = 1.0f;
		CleanupDigit();
	}
	private void CleanupDigit()
	{
		digits_.Clear();
	}

	public void EnableComma()
	{
		enableComma_ = true;
	}

	public float GetX() { return x_; }
	public float GetY() { return y_; }
	public float GetWidth() { return width_; }

	public void Move(float x, float y)
	{
		x_ = x;
		y_ = y;
	}

	public void SetNumber(int number, bool plusSignFlag = false)
	{
		if(!firstTimeFlag_ && number_ == number) return;
		firstTimeFlag_ = false;

		Cleanup();
		number_ = number;
		plusSignFlag_ = plusSignFlag;
		MakeNumber();
	}

	public int GetNumber()
	{
		return number_;
	}

	public void SetTargetNumber(int number)
	{
		targetNumber_ = number;
		updownAnim_ = true;
		updownTime_ = 0;
	}

	public bool IsCountEffectComplete()
	{
		if(targetNumber_ == number_) return true;
		return false;
	}

	/// <summary>
	/// Bubble time runs at ten units per second and starts at -delayTime, so a delay of 5 waits
	/// half a second; the pulse then lasts 5π units, about 1.6 seconds.
	/// </summary>
	public void SetBubbleEffect(float delayTime)
	{
		bubbleEffect_ = true;
		bubbleTime_ = -delayTime;
		bubbleDuraTime_ = Mathf.PI * 5.0f;
	}

	public bool IsBubbleEffect()
	{
		return bubbleEffect_;
	}

	/// <summary>
	/// Values 0-9 map to the same frame, and -1, -2 and -3 map to comma, minus and plus; anything
	/// else falls back to frame 0.
	/// </summary>
	uint GetDigitIndex(int no)
	{
		switch(no) {
		case 0: return 0;
		case 1: return 1;
		case 2: return 2;
		case 3: return 3;
		case 4: return 4;
		case 5: return 5;
		case 6: return 6;
		case 7: return 7;
		case 8: return 8;
		case 9: return 9;
		case -1: return (uint)NUMBER_INDEX.IDX_COMMA;
		case -2: return (uint)NUMBER_INDEX.IDX_MINUS;
		case -3: return (uint)NUMBER_INDEX.IDX_PLUS;
		default:
			break;
		}
		return 0;
	}

	void MakeNumber()
	{
		uint imgIndex = 0;

		int comma_count = 0;
		int remain_number = number_;

		if(remain_number < 0) remain_number = -remain_number;
		int digit;
		ArrayList digits = new ArrayList();
		while(remain_number != 0) {
			digit = remain_number % 10;
			remain_number /= 10;
			digits.Add(digit);
			comma_count++;
			// A comma follows every third digit only while more digits remain, so 12345 collects
			// 5,4,3,comma,2,1 and, reversed, reads 12,345.
			if(enableComma_ && remain_number != 0 && comma_count == 3) {
				comma_count = 0;
				digits.Add(-1);
			}
		}
		// Zero yields no digits in the loop and is drawn as a single 0 with no sign, even with
		// plusSignFlag_ set.
		if(digits.Count == 0) {
			digits.Add(0);
		} else {
			if(number_ < 0) {
				digits.Add(-2);
			} else if(plusSignFlag_) {
				digits.Add(-3);
			}
			digits.Reverse();
		}

		float next_x = x_;
		float next_y = y_;
		width_ = 0.0f;
		for(int i = 0; i < digits.Count; i++) {
			digit = (int)digits[i];
			imgIndex = GetDigitIndex(digit);
			// Digit 1 and the comma get narrower slots: with coin-digit's 18, a 1 takes about 12.9
			// and a comma 9.
			float digit_width = digitWidth_;
			switch(imgIndex) {
			case (uint)NUMBER_INDEX.IDX_1:
				digit_width = digitWidth_ / 1.4f;
				break;
			case (uint)NUMBER_INDEX.IDX_COMMA:
				digit_width = digitWidth_ / 2.0f;
				break;
			default:
				break;
			}
			// The tile is shifted left by half the trimmed width, 4.5 for an 18-wide comma, so
			// that a tile digitWidth_ wide is centered over its narrower slot.
			float tile_width = digitWidth_ - digit_width;
			float correct_x = tile_width / 2.0f;
			width_ += digit_width;

			GUIDigit gui_digit = new GUIDigit();
			gui_digit.sprite_ = GUIResMgr.LoadSprite(spriteName_, next_x - correct_x, next_y);
			gui_digit.sprite_.SetImgIndex(imgIndex);
			gui_digit.imgIndex_ = imgIndex;
			digits_.Add(gui_digit);

			next_x += digit_width;

			height_ = gui_digit.sprite_.height;
		}
	}

	void OnAnim()
	{
		if(!updownAnim_) {
			if(!bubbleEffect_) {
				return;
			}
			bubbleTime_ += Time.deltaTime * 10.0f;
			if(bubbleTime_ < 0) {
				return;
			}
			if(bubbleDuraTime_ > 0 && bubbleTime_ > bubbleDuraTime_) {
				bubbleTime_ = bubbleDuraTime_;
			}
			// This equals 1.1 - cos(t)/10, so the scale swings between 1.0 and 1.2; once clamped
			// at 5π it holds at 1.2 with bubbleEffect_ still set.
			scale_ = Mathf.Sin(bubbleTime_ - Mathf.PI / 2.0f) / 10.0f + 1.1f;
		} else {
			updownTime_ += Time.deltaTime;
			// Mathf.Lerp clamps its factor, so the count runs from 0 to the target over one second
			// whatever number came before; a target of 500 reads 150 at 0.3 s.
			number_ = (int)Mathf.Lerp(0, targetNumber_, updownTime_);
			if(number_ >= targetNumber_) {
				number_ = targetNumber_;
				updownAnim_ = false;
			}
			CleanupDigit();
			MakeNumber();
		}
	}

	public void Update()
	{
		OnAnim();
	}

	public void OnGUI()
	{
		Util.PushGUIMatrix();

		GUIDigit gui_digit;
		float x = x_;
		float y = y_;
		switch(align_) {
		case TextAlign.LEFT:
			x = x_;
			break;
		case TextAlign.CENTER:
			x = x_ - width_ / 2.0f;
			break;
		case TextAlign.RIGHT:
			x = x_ - width_;
			break;
		default:
			Debug.Log("Error: unknown alignment");
			break;
		}

		// The pivot is x_, y_ rather than the aligned start, so the digits grow away from the
		// anchor point.
		GUIUtility.ScaleAroundPivot(new Vector2(scale_, scale_), new Vector2(x_, y_));
		for(int i = 0; i < digits_.Count; i++) {
			gui_digit = (GUIDigit)digits_[i];
			float digit_width = digitWidth_;
			switch(gui_digit.imgIndex_) {
			case (uint)NUMBER_INDEX.IDX_1:
				digit_width = digitWidth_ / 1.4f;
				break;
			case (uint)NUMBER_INDEX.IDX_COMMA:
				digit_width = digitWidth_ / 2.0f;
				break;
			default:
				break;
			}
			float tile_width = digitWidth_ - digit_width;
			float correct_x = tile_width / 2.0f;
	
			// This overrides the positions set in MakeNumber, so a Move takes effect without
			// rebuilding the tiles.
			gui_digit.sprite_.Move(x - correct_x, y);
			gui_digit.sprite_.OnGUI(true);

			x += digit_width;
		}

		Util.PopGUIMatrix();
	}
}
