/*
 * Holds the game's fixed numbers: the screen layout, the 6x6 board, timings, gem, skin, digit and
 * item codes, and log keys. It also has helpers that map screen, mouse and touch positions into a
 * 480x720 design space. Screen y counts from the bottom, so it is flipped to count down from the
 * top, then shifted and scaled through viewRect. viewRect starts as the full design size, so the
 * conversions change nothing until it is reassigned. The label helpers swap the style's text
 * color, draw the text several times and then restore the color. The Push and Pop pairs keep
 * GUI.enabled and GUI.matrix on stacks, so every push needs a matching pop in reverse order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;





// ====================================================================================================
/// <summary>
/// 앱 공통으로 쓰이는 유틸리티
/// </summary>
// ----------------------------------------------------------------------------------------------------
public static class Util {
	// 해상도
	public const int WIDTH = 480;
	public const int HEIGHT = 720;
	/// <summary>
	/// Integer halves of the design size: 240 and 360.
	/// </summary>
	public const int HALF_WIDTH = WIDTH / 2;
	public const int HALF_HEIGHT = HEIGHT / 2;
	/// <summary>
	/// Casting HEIGHT to float first avoids integer division, so the ratio is 1.5 instead of 1.
	/// </summary>
	public const float viewRatio = (float)HEIGHT / WIDTH;

	// 플레이하는 동안 쓰이는 상수들
	public const float COMBO_LIMIT_TIME = 1.8f;
	public const float COMBO_BONUS_TIME_PER_LINK = 0.01f;
	public const int COMBO_BONUS_TIME_SEL_COUNT = 4;
	public const int COMBO_BONUS_START_COUNT = 6;

	// 기타 상수들
	public const int MAX_NAME = 12;
	public const float GRAVITY = 70.0f;
	public const float PLAY_SEC = 60.0f;
	public const int SEL_COUNT_BONUS_TIME = 10;
	public const int MAX_LEVEL = 150;
	public const int MAX_COIN = 999999;
	public const float LAST_FEVER_TIME = 10.0f;
	public const int GEM_SCORE = 100;
	public const int GEM_BONUS_SCORE = 50;
	public const int LINK_MULT = 3;
	public const int COMBO_MULT = 250;
	public const int ENDING_FLAG_NORMAL = 0;
	public const int ENDING_FLAG_FROG = 1;


	public const float SCORE_EFFECT_LIFE_TIME = 0.8f;

	public const int MAX_RANK_IMG = 5;


	public const int CELL_X_COUNT = 6;
	public const int CELL_Y_COUNT = 6;
	public const int CELL_WIDTH = 78;
	public const int CELL_HEIGHT = 78;
	/// <summary>
	/// 78 is even, so the integer halves are exactly 39.
	/// </summary>
	public const int CELL_HALF_WIDTH = CELL_WIDTH / 2;
	public const int CELL_HALF_HEIGHT = CELL_HEIGHT / 2;
	public const int CELL_OFFSET_X = 6;
	public const int CELL_OFFSET_Y = 149;


	/// <summary>
	/// The selection frame is 22 pixels larger than a cell on each axis, 100 by 100.
	/// </summary>
	public const int CELL_SEL_WIDTH = CELL_WIDTH + 22;
	public const int CELL_SEL_HEIGHT = CELL_HEIGHT + 22;


	// 보석의 종류
	public const int GEM_TYPE_EMPTY = 255;
	/// <summary>
	/// 254 and the 255 above lie outside the 0..10 range of real gem types, so neither can collide
	/// with a real type.
	/// </summary>
	public const int GEM_TYPE_RANDOM = 254;

	public const int GEM_TYPE_1 = 0;
	public const int GEM_TYPE_2 = 1;
	public const int GEM_TYPE_3 = 2;
	public const int GEM_TYPE_4 = 3;
	public const int GEM_TYPE_5 = 4;
	public const int GEM_TYPE_6 = 5;
	public const int GEM_TYPE_7 = 6;

	public const int GEM_TYPE_SPECIAL_LINK = 7;
	public const int GEM_TYPE_SPECIAL_LINE = 8;
	public const int GEM_TYPE_SPECIAL_RAND = 9;
	public const int GEM_TYPE_SPECIAL_CHAM = 10;


	// 보석 종류의 개수
	public const int GEM_TYPE_MAX = 11;

	/// <summary>
	/// Basic types run from 0 to 6 inclusive (seven values, GEM_TYPE_1..7), specials take 7..10,
	/// and together they make the eleven counted by GEM_TYPE_MAX.
	/// </summary>
	public const int GEM_TYPE_BASIC_START = 0;
	public const int GEM_TYPE_BASIC_END = 6;

	public const string GEM_TYPE_SOUND_1 = "pang1-red";
	public const string GEM_TYPE_SOUND_2 = "pang1-yellow";
	public const string GEM_TYPE_SOUND_3 = "pang1-pink";
	public const string GEM_TYPE_SOUND_4 = "pang1-black";
	public const string GEM_TYPE_SOUND_5 = "pang1-brown";
	public const string GEM_TYPE_SOUND_6 = "pang1-blue";
	public const string GEM_TYPE_SOUND_7 = "pang1-violet";

	// 보석의 모습 종류
	public const int GEM_SKIN_TYPE_EMPTY = 255;
	public const int GEM_SKIN_TYPE_COIN = 0;
	public const int GEM_SKIN_TYPE_MULT2 = 1;
	public const int GEM_SKIN_TYPE_MULT3 = 2;
	public const int GEM_SKIN_TYPE_MULT4 = 3;
	public const int GEM_SKIN_TYPE_MULT5 = 4;
	public const int GEM_SKIN_TYPE_MULT6 = 5;
	public const int GEM_SKIN_TYPE_MULT7 = 6;
	public const int GEM_SKIN_TYPE_MULT8 = 7;
	public const int GEM_SKIN_TYPE_MULT9 = 8;
	public const int GEM_SKIN_TYPE_SAUSAGE = 9;

	// 보석 정렬에 사용하는 Z층 레이어
	public const float Z_LAYER_BKGND = 100.0f;
	public const float Z_LAYER_BKGND_DISPLAY = 99.0f;
	/// <summary>
	/// The values fall from 100 down to 10 through this list, and some pairs share a value (88, 87
	/// and 10).
	/// </summary>
	public const float Z_LAYER_GEM = 90.0f;
	public const float Z_LAYER_GEM_DESTROY = 89.0f;
	public const float Z_LAYER_GEM_COIN = 88.0f;
	public const float Z_LAYER_GEM_MULT = 88.0f;
	public const float Z_LAYER_HINT = 87.0f;
	public const float Z_LAYER_ARROW = 87.0f;
	public const float Z_LAYER_GEM_SEL = 86.0f;
	public const float Z_LAYER_SEL_COUNT_EFFECT = 84.0f;
	public const float Z_LAYER_FROG_EFFECT = 83.0f;
	public const float Z_LAYER_FIRE = 80.0f;
	public const float Z_LAYER_COIN_MOVE = 20.0f;
	public const float Z_LAYER_NOMOVE = 10.0f;
	public const float Z_LAYER_READYGO = 10.0f;

	public const int LINK_COUNT_DIGIT_WIDTH = 36;
	public const int LINK_COUNT_DIGIT_HEIGHT = 57;

	public const int GHOST_COUNT_DIGIT_WIDTH = 28;
	public const int GHOST_COUNT_DIGIT_HEIGHT = 46;

	public const int SECOND_COUNT_DIGIT_WIDTH = 33;
	public const int SECOND_COUNT_DIGIT_HEIGHT = 51;


	// 숫자 인덱스
	public const int DIGIT_INDEX_0 = 0;
	public const int DIGIT_INDEX_1 = 1;
	public const int DIGIT_INDEX_2 = 2;
	public const int DIGIT_INDEX_3 = 3;
	public const int DIGIT_INDEX_4 = 4;
	public const int DIGIT_INDEX_5 = 5;
	public const int DIGIT_INDEX_6 = 6;
	public const int DIGIT_INDEX_7 = 7;
	public const int DIGIT_INDEX_8 = 8;
	public const int DIGIT_INDEX_9 = 9;
	public const int DIGIT_INDEX_COMMA = 10;
	public const int DIGIT_INDEX_PLUS = 11;
	public const int DIGIT_INDEX_MINUS = 12;
	public const int DIGIT_INDEX_MULT = 13;
	public const int DIGIT_INDEX_EQUAL = 14;


	// 정렬 방식
	public const int ALIGN_LEFT = 0;
	public const int ALIGN_CENTER = 1;
	public const int ALIGN_RIGHT = 2;


	public const float LINK_COUNT_EFFECT_LIFE_TIME = 0.1f;


	public const float TIMEUP_LIFE_TIME = 2.0f;
	public const float TIMEUP_APPEAR_LIFE_TIME = 0.25f;


	public const float LASTFEVER_APPEAR_LIFE_TIME = 0.25f;


	public const float COMBO_COUNT_DIGIT_WIDTH = 50.0f;
	public const float COMBO_COUNT_DIGIT_HEIGHT = 55.0f;


	public const float COMBO_LIFE_TIME = 1.5f;
	public const float COMBO_APPEAR_LIFE_TIME = 0.25f;


	public const int COMBO_TEXT_INDEX_GOOD = 0;
	public const int COMBO_TEXT_INDEX_GREAT = 1;
	public const int COMBO_TEXT_INDEX_AMAZING = 2;
	public const int COMBO_TEXT_INDEX_FANTASTIC = 3;
	public const int COMBO_TEXT_INDEX_GODLIKE = 4;
	public const int COMBO_TEXT_INDEX_NONE = 255;

	public const float COMBO_TEXT_LIFE_TIME = 1.5f;

	public const float HINT_LIMIT_TIME = 3.0f;


	// GUI 숫자 크기
	public const float SCORE_DIGIT_WIDTH = 30.0f;
	public const float SCORE_DIGIT_HEIGHT = 37.0f;
	public const float COIN_DIGIT_WIDTH = 18.0f;
	public const float COIN_DIGIT_HEIGHT = 23.0f;
	public const float GUI_MAX_SCORE_DIGIT_WIDTH = 20.0f;
	public const float GUI_MAX_SCORE_DIGIT_HEIGHT = 21.0f;
	public const float GUI_LEVEL_BONUS_DIGIT_WIDTH = 9.0f;
	public const float GUI_LEVEL_BONUS_DIGIT_HEIGHT = 15.0f;
	public const float GUI_EXP_DIGIT_WIDTH = 18.0f;
	public const float GUI_EXP_DIGIT_HEIGHT = 19.0f;


	// READYGO
	public const float READYGO_READY_LIFE_TIME = 0.3f;
	public const float READYGO_GO_LIFE_TIME = 0.3f;


	public const bool DISABLE_COMBO_TEXT_EFFECT = true;


	// 아이템 아이디
	public const int ITEM_ID_WATCH = 1;
	public const int ITEM_ID_MULT_X2 = 2;
	public const int ITEM_ID_MULT_X3 = 3;
	public const int ITEM_ID_MULT_X4 = 4;
	public const int ITEM_ID_MULT_X5 = 5;
	public const int ITEM_ID_MULT_X6 = 6;
	public const int ITEM_ID_MULT_X7 = 7;
	public const int ITEM_ID_MULT_X8 = 8;
	public const int ITEM_ID_MULT_X9 = 9;
	public const int ITEM_ID_BOOSTER = 10;
	public const int ITEM_ID_BOMB_POWER_UP_2 = 11;
	public const int ITEM_ID_BOMB_POWER_UP_3 = 12;
	public const int ITEM_ID_BOMB_POWER_UP_4 = 13;
	public const int ITEM_ID_BOMB_POWER_UP_5 = 14;
	public const int ITEM_ID_CHAMELEON = 15;
	public const int ITEM_ID_EXP_X2 = 16;

	public const int ITEM_ID_MULT_RATE_1 = 17;
	public const int ITEM_ID_MULT_RATE_2 = 18;
	public const int ITEM_ID_MULT_RATE_3 = 19;
	public const int ITEM_ID_MULT_RATE_4 = 20;
	public const int ITEM_ID_MULT_RATE_5 = 21;

	public const int ITEM_ID_HYPER_FROG = 22;

	public const int ITEM_ID_EASY_START = 23;
	public const int ITEM_ID_6GEM_ONLY = 24;

	public const int ITEM_ID_LAST_FEVER = 25;

	public const int ITEM_ID_LINK_POINT_UP_10 = 26;
	public const int ITEM_ID_LINK_POINT_UP_20 = 27;
	public const int ITEM_ID_LINK_POINT_UP_30 = 28;
	public const int ITEM_ID_LINK_POINT_UP_40 = 29;
	public const int ITEM_ID_LINK_POINT_UP_50 = 30;
	public const int ITEM_ID_LINK_POINT_UP_60 = 31;
	public const int ITEM_ID_LINK_POINT_UP_70 = 32;
	public const int ITEM_ID_LINK_POINT_UP_80 = 33;
	public const int ITEM_ID_LINK_POINT_UP_90 = 34;
	public const int ITEM_ID_LINK_POINT_UP_100 = 35;

	public const int ITEM_ID_SECOND_AVATAR = 36;

	public const int ITEM_ID_FREE_AVATAR = 37;

	public const int ITEM_ID_TIME_BONUS_1 = 38;
	public const int ITEM_ID_TIME_BONUS_2 = 39;
	public const int ITEM_ID_TIME_BONUS_3 = 40;
	public const int ITEM_ID_TIME_BONUS_4 = 41;
	public const int ITEM_ID_TIME_BONUS_5 = 42;
	public const int ITEM_ID_TIME_BONUS_6 = 43;
	public const int ITEM_ID_TIME_BONUS_7 = 44;
	public const int ITEM_ID_TIME_BONUS_8 = 45;
	public const int ITEM_ID_TIME_BONUS_9 = 46;
	public const int ITEM_ID_TIME_BONUS_10 = 47;


	// 아이템 초기 보유 수량
	public const int ITEM_DEFAULT_COUNT = 5;


	public const float ITEM_BOOSTER_SEC = 0.2f;

// 로그 메시지 종류2
	public const int LOGKEY_NONE = 0;
	public const int LOGKEY_PURCHASE_START = 1;
	public const int LOGKEY_PURCHASE_END = 2;
	public const int LOGKEY_PURCHASE_SUSPENDED = 3;



	/// <summary>
	/// The default is the whole 480x720 design rectangle, which leaves CvtX and CvtY as identity
	/// maps; ratio defaults to one, which does the same for XtCv and YtCv.
	/// </summary>
	public static Rect viewRect = new Rect(0, 0, WIDTH, HEIGHT);
	public static Vector2 ratio = Vector2.one;
	public static string dbgString = string.Empty;

    public const string tmp = "test";


	//simulate
	public static string ip = "203.0.113.10";
	public static ushort port = 2240;
	public static string ver = "1.0.0";

	public static int VAL_OFFSET = 3;

	/// <summary>
	/// Logs one line per element with its index; a null array throws when Length is read.
	/// </summary>
	public static void PrintVector2(string title, Vector2[] vec) {
		for (int i = 0; i < vec.Length; i++) {
			Debug.Log(title + "vec2[" + i + "] ("+vec[i].x+", "+vec[i].y+")");
		}
	}

	public static void PrintVector2(string title, Vector2 vec) {
		Debug.Log(title + "vec2 ("+vec.x+", "+vec.y+")");
	}

	public static void PrintVector3(string title, Vector3 vec) {
		Debug.Log(title + "vec3 ("+vec.x+", "+vec.y+", "+vec.z+")");
	}

	/// <summary>
	/// Returns the left edge of a column, for example column 2 gives 6 + 2*78 = 162; the index is
	/// not range-checked, so values outside 0..5 extrapolate past the board.
	/// </summary>
	public static float GetXOfCell(int cellX) {
		return CELL_OFFSET_X + cellX * Util.CELL_WIDTH;
	}

	/// <summary>
	/// Returns the top edge of a row: row 0 is 149 and row 5 is 539, and the board's bottom edge is
	/// at 149 + 468 = 617.
	/// </summary>
	public static float GetYOfCell(int cellY) {
		return Util.CELL_OFFSET_Y + cellY * Util.CELL_HEIGHT;
	}

	public static Rect GetGameBoardRect() {
		// Six by six cells of 78 gives 468 by 468 starting at (6, 149), filling the 480 width with
		// 6-pixel margins.
		return new Rect(Util.CELL_OFFSET_X, Util.CELL_OFFSET_Y, Util.CELL_WIDTH * Util.CELL_X_COUNT, Util.CELL_HEIGHT * Util.CELL_Y_COUNT);
	}

	/// <summary>
	/// Converts a screen x to design x by removing the left margin and then scaling by 480 over the
	/// view width. For example, with viewRect.x 60 and width 960, screen x 540 gives (540-60)*0.5 =
	/// 240, the design centre.
	/// </summary>
	public static float CvtX(float x) {
		x -= viewRect.x;
		x *= Util.WIDTH / viewRect.width;
		return x;
	}
	/// <summary>
	/// Same mapping vertically; the input must already count down from the top, as the mouse and
	/// touch helpers arrange.
	/// </summary>
	public static float CvtY(float y) {
		y -= viewRect.y;
		y *= Util.HEIGHT / viewRect.height;
		return y;
	}

	/// <summary>
	/// Goes the other way, from design to screen, but scales by ratio rather than by viewRect's
	/// size. It undoes CvtX only while ratio.x equals viewRect.width / WIDTH.
	/// </summary>
	public static float XtCv(float x) {
		return x * ratio.x + viewRect.x;
	}
	public static float YtCv(float y) {
		return y * ratio.y + viewRect.y;
	}



	public static float GetMouseX() {
		float x = Input.mousePosition.x;

		x = Util.CvtX(x);
		return x;
	}
    /// <summary>
    /// Input.mousePosition counts y upward from the bottom of the screen, so it is flipped before
    /// the conversion.
    /// </summary>
    public static float GetMouseY() {
        float y = Input.mousePosition.y;

		y = Screen.height - y;
		y = Util.CvtY(y);
		return y;
	}

	public static Vector2 GetMousePos() {
		float x = GetMouseX();
		float y = GetMouseY();
		return new Vector2(x, y);
	}

	/// <summary>
	/// Touch positions count y from the bottom too, so the same flip is applied before both axes
	/// are converted.
	/// </summary>
	public static Vector2 GetMousePos(Touch touch) {
		float x = touch.position.x;
		float y = (Screen.height - touch.position.y);

		x = Util.CvtX(x);
		y = Util.CvtY(y);

		return new Vector2(x, y);
	}

	/// <summary>
	/// Produces a damped wobble around 1. Progress p = curVal/maxVal is eased to adder = 1 -
	/// cos(p*90°), swept over 540° (one and a half turns), and damped by 1 - adder. For example, p
	/// = 0.5 gives adder 0.293, an angle of 158°, sin 0.372 and damp 0.707, so the result is 1 +
	/// 0.263*shakeFactor. Both p = 0 and p = 1 return exactly 1.
	/// </summary>
	public static float ShakeScale(float curVal, float maxVal, float shakeFactor) {
		float angle = 360f * 1.5f;
		float adder = 0;
		float scale = 0;

		adder = curVal / maxVal;
		// Scales the progress 0..1 onto a 0..90 degree cosine, so adder runs from 0 to 1 and grows
		// slowly at first.
		adder = 1f - Mathf.Cos(adder * 90f * Mathf.Deg2Rad);
		scale = angle * adder;

		// Capping at 540° lands on a zero of the sine, so progress slightly past 1 settles at a
		// scale of 1 instead of overshooting.
		if (scale > angle) {
			scale = angle;
		}

		float damp = 1f - adder;
		scale = Mathf.Sin(scale * Mathf.Deg2Rad) * damp;
		scale = scale * shakeFactor + 1;

		return scale;
	}

	/// <summary>
	/// Draws four copies one pixel left, right, up and down in outlineColor, then the real text
	/// last so it sits on top. The caller's style is changed during the call and its original color
	/// restored before the final draw.
	/// </summary>
	public static void OutlineLabel(Rect rect, string txt, Color outlineColor, GUIStyle txtStyle, bool enabledColor = true) {
		Color color = txtStyle.normal.textColor;

		txtStyle.normal.textColor = outlineColor;

		Util.Label(new Rect(rect.x-1, rect.y, rect.width, rect.height), txt, txtStyle, enabledColor);
		Util.Label(new Rect(rect.x+1, rect.y, rect.width, rect.height), txt, txtStyle, enabledColor);
		Util.Label(new Rect(rect.x, rect.y-1, rect.width, rect.height), txt, txtStyle, enabledColor);
		Util.Label(new Rect(rect.x, rect.y+1, rect.width, rect.height), txt, txtStyle, enabledColor);

		txtStyle.normal.textColor = color;
		Util.Label(rect, txt, txtStyle, enabledColor);
	}


	/// <summary>
	/// Heavier outline with eight copies: the four diagonals at one pixel and the four axis
	/// directions at two pixels, then the text on top.
	/// </summary>
	public static void BoldOutlineLabel(Rect rect, string txt, Color outlineColor, GUIStyle txtStyle, bool enabledColor = true) {
		Color color = txtStyle.normal.textColor;

		txtStyle.normal.textColor = outlineColor;

		Util.Label(new Rect(rect.x-1, rect.y-1, rect.width, rect.height), txt, txtStyle, enabledColor);
		Util.Label(new Rect(rect.x-1, rect.y+1, rect.width, rect.height), txt, txtStyle, enabledColor);
		Util.Label(new Rect(rect.x+1, rect.y+1, rect.width, rect.height), txt, txtStyle, enabledColor);
		Util.Label(new Rect(rect.x+1, rect.y-1, rect.width, rect.height), txt, txtStyle, enabledColor);

		Util.Label(new Rect(rect.x-2, rect.y, rect.width, rect.height), txt, txtStyle, enabledColor);
		Util.Label(new Rect(rect.x+2, rect.y, rect.width, rect.height), txt, txtStyle, enabledColor);
		Util.Label(new Rect(rect.x, rect.y-2, rect.width, rect.height), txt, txtStyle, enabledColor);
		Util.Label(new Rect(rect.x, rect.y+2, rect.width, rect.height), txt, txtStyle, enabledColor);

		txtStyle.normal.textColor = color;
		Util.Label(rect, txt, txtStyle, enabledColor);
	}


	/// <summary>
	/// Adds only offsets where both i and j are non-zero, giving (2*weight)^2 copies: weight 1
	/// draws the four diagonals, weight 2 draws 16. Pure left, right, up and down offsets are never
	/// drawn. A weight of 0 or less draws just the text.
	/// </summary>
	public static void BoldOutlineLabel(Rect rect, string txt, int weight, Color outlineColor, GUIStyle txtStyle, bool enabledColor = true) {
		Color color = txtStyle.normal.textColor;

		txtStyle.normal.textColor = outlineColor;

		for (int j = -weight; j <= weight; j++) {
			for (int i = -weight; i <= weight; i++) {
				if (i == 0 || j == 0) {
					continue;
				}

				Util.Label(new Rect(rect.x+i, rect.y+j, rect.width, rect.height), txt, txtStyle, enabledColor);
			}
		}

		txtStyle.normal.textColor = color;
		Util.Label(rect, txt, txtStyle, enabledColor);
	}


	/// <summary>
	/// GUI y grows downward, so +1,+1 puts the shadow below and to the right; bold adds a second
	/// copy at +2,+2.
	/// </summary>
	public static void ShadowLabel(Rect rect, string txt, Color outlineColor, bool bold, GUIStyle txtStyle, bool enabledColor = true) {
		Color color = txtStyle.normal.textColor;

		txtStyle.normal.textColor = outlineColor;

		Util.Label(new Rect(rect.x+1, rect.y+1, rect.width, rect.height), txt, txtStyle, enabledColor);
		if (bold) Util.Label(new Rect(rect.x+2, rect.y+2, rect.width, rect.height), txt, txtStyle, enabledColor);

		txtStyle.normal.textColor = color;
		Util.Label(rect, txt, txtStyle, enabledColor);
	}


	/// <summary>
	/// When enabledColor is false, the RGB channels are halved and alpha is kept, for example (1,
	/// 0.8, 0.4) becomes (0.5, 0.4, 0.2). The outline helpers pass their flag through, so their
	/// outline copies are dimmed the same way.
	/// </summary>
	public static void Label(Rect rect, string txt, GUIStyle txtStyle, bool enabledColor = true) {
		if (enabledColor) {
			GUI.Label(new Rect(rect.x, rect.y, rect.width, rect.height), txt, txtStyle);
		}
		else {
			Color color = txtStyle.normal.textColor;
			txtStyle.normal.textColor = new Color(color.r/2, color.g/2, color.b/2, color.a);
			GUI.Label(new Rect(rect.x, rect.y, rect.width, rect.height), txt, txtStyle);
			txtStyle.normal.textColor = color;
		}
	}


	/// <summary>
	/// Dims through GUI.color rather than the style, so the whole button is tinted. It still
	/// returns the click result from GUI.Button and restores GUI.color afterwards.
	/// </summary>
	public static bool Button(Rect rect, string txt, GUIStyle btnStyle, bool enabledColor = true) {
		if (enabledColor) {
			return GUI.Button(new Rect(rect.x, rect.y, rect.width, rect.height), txt, btnStyle);
		}
		else {
			bool ret;
			Color color = GUI.color;
			GUI.color = new Color(color.r/2, color.g/2, color.b/2, color.a);
			ret = GUI.Button(new Rect(rect.x, rect.y, rect.width, rect.height), txt, btnStyle);
			GUI.color = color;
			return ret;
		}
	}




	/// <summary>
	/// Positions are the indexes returned by GetFlagIndex, so entries must not be reordered.
	/// "unknown" sits at index 14, the fallback value. "sg" appears at both 26 and 72, and only 26
	/// can be returned because the first match wins.
	/// </summary>
	public static string[] countyCode = new string[] { "kr", "us", "fr", "jp", "lu", "qa", "om", "de", "ma", "sd", "au",
													  "sa", "gb", "at", "unknown", "iq", "ch", "bg", "dk", "dz", "kw",
													  "es", "bh", "lb", "gt", "sy", "sg", "cz", "za", "ph", "nz",
													  "mt", "fi", "pa", "ee", "be", "hn", "bo", "cr", "in", "ni",
													  "hr", "ie", "mx", "co", "pe", "cl", "sv", "tn", "gr", "il",
													  "pl", "no", "it", "id", "br", "sk", "lv", "se", "me", "nl",
													  "rs", "cn", "lt", "my", "ua", "tr", "mk", "al", "vn", "ro",
													  "th", "sg", "ye", "ve", "ar", "do", "jo", "is", "ec", "uy",
													  "py", "pt", "ca", "ae", "eg", "si", "tw", "ba", "hu", "ru",
													  "hk" };

	/// <summary>
	/// Scans in order with a case-sensitive Equals, returning the first matching index out of 92
	/// entries. Any code not listed, a different letter case such as "KR", or null all fall through
	/// to 14.
	/// </summary>
	public static byte GetFlagIndex(string countryCode) {

		for (byte i = 0; i < countyCode.Length; i++) {
			if (countyCode[i].Equals(countryCode)) {
				return i;
			}
		}
		return 14;
	}

	/// <summary>
	/// Unlike CvtX, the scale divides by the screen size minus two margins instead of by viewRect's
	/// size. For example, with a 1080-pixel-wide screen and viewRect.x 60, x is scaled by 480/960 =
	/// 0.5 after the 60 is removed.
	/// </summary>
	public static Vector2 TouchPosToWorld(Vector2 touchPos) {
		float x;
		float y;
		x = touchPos.x;
		y = Screen.height - touchPos.y;
		// Maps the touch point into the 480x720 design space assuming the view is centred with
		// equal margins on both sides: the margin is subtracted before scaling, as in GetMousePos.
		x = WIDTH / (Screen.width - viewRect.x * 2) * (x - viewRect.x);
		y = HEIGHT / (Screen.height - viewRect.y * 2) * (y - viewRect.y);

		return new Vector2(x, y);
	}

	/// <summary>
	/// Non-generic stacks store the values boxed and need casts when popped; popping an empty stack
	/// throws InvalidOperationException, so pops must never outnumber pushes.
	/// </summary>
	private static Stack guiMatStack_ = new Stack();
	private static Stack guiEnabledFlagStack_ = new Stack();



	public static void PushEnabledFlag() {
		guiEnabledFlagStack_.Push( GUI.enabled );
	}
	public static void PopEnabledFlag() {
		GUI.enabled = (bool)guiEnabledFlagStack_.Pop();
	}

	/// <summary>
	/// Saves the current GUI.matrix so that a later ScaleGUI can be undone with PopGUIMatrix.
	/// </summary>
	public static void PushGUIMatrix() {
		guiMatStack_.Push( GUI.matrix );
	}
	public static void PopGUIMatrix() {
		GUI.matrix = (Matrix4x4)guiMatStack_.Pop();
	}

	/// <summary>
	/// Scales GUI drawing about the centre of the rect (x, y, w, h). Scaling moves x to x*scale, so
	/// dx cancels that shift and newW/newH subtract half the growth. For example, x=100, w=200 and
	/// scale 1.5 give a translation of -(50+50) = -100. The edges move from 100 and 300 to 50 and
	/// 350, and the centre stays at 200.
	/// </summary>
	public static void ScaleGUI(float x, float y, float w, float h, float scale) {
		Matrix4x4 matrix;
		float dx;
		float dy;

		float newW = w * scale;
		float newH = h * scale;

		newW = (newW - w) / 2;
		newH = (newH - h) / 2;

		dx = x * scale - x;
		dy = y * scale - y;

		matrix = Matrix4x4.TRS(new Vector3(0-(dx + newW), 0-(dy + newH), 0),
								Quaternion.identity,
								new Vector3(scale, scale, 1f));
		// Multiplying keeps any transform already in GUI.matrix, so repeated calls stack up; wrap
		// a call in PushGUIMatrix and PopGUIMatrix to restore the matrix.
		GUI.matrix *= matrix;
	}

}
