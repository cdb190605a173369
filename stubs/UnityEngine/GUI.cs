// Stand-in for the Unity engine: immediate-mode GUI that draws nothing but records each draw call.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public enum TextAnchor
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
	}

	public enum TextClipping
	{
		Overflow,
		Clip,
	}

	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic,
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public TextClipping clipping;
		public bool richText;

		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	/// One recorded draw call of a frame, with its rect on the screen (top-left origin).
	public sealed class GUIDraw
	{
		public string kind;
		public Rect rect;
		public string text;
		public string texture;
		public Color color;
		public bool enabled;

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(kind).Append(' ').Append(rect.ToString());
			if (!string.IsNullOrEmpty(texture))
			{
				sb.Append(" [").Append(texture).Append(']');
			}
			if (!string.IsNullOrEmpty(text))
			{
				sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
			}
			if (color.a < 0.995f)
			{
				sb.Append(" alpha=").Append(color.a.ToString("0.00"));
			}
			if (!enabled)
			{
				sb.Append(" (disabled)");
			}
			return sb.ToString();
		}
	}

	public static class GUI
	{
		private struct Clip
		{
			public Vector2 offset;   // GUI-space offset of the group's content
			public Rect screen;      // visible area on the screen
		}

		private static readonly Stack<Clip> clips = new Stack<Clip>();
		private static List<GUIDraw> drawing = new List<GUIDraw>();
		private static bool clickUsed;
		private static string focusedField;

		/// Keyboard text not yet taken by a text field.
		internal static string typed;

		/// The draw calls of the last finished frame, in drawing order.
		public static List<GUIDraw> draws { get; private set; } = new List<GUIDraw>();

		public static bool enabled = true;
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		internal static void BeginFrame()
		{
			drawing = new List<GUIDraw>();
			clickUsed = false;
		}

		internal static void ResetState()
		{
			enabled = true;
			color = Color.white;
			matrix = Matrix4x4.identity;
			clips.Clear();
		}

		internal static void EndFrame()
		{
			draws = drawing;
			typed = null;
			ResetState();
		}

		// ---- controls ----

		public static bool Button(Rect position, string text)
		{
			return Button(position, text, GUIStyle.none);
		}

		/// True in the frame whose tap (press and release) lies inside the rect, while enabled; the
		/// first button to take a tap uses it up.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", position, text, StyleTexture(style));
			if (!Clicked(position))
			{
				return false;
			}
			clickUsed = true;
			return true;
		}

		public static void Label(Rect position, string text)
		{
			Label(position, text, GUIStyle.none);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("Label", position, text, StyleTexture(style));
		}

		/// Returns the text plus what was typed while this field had the focus; a tap on the field
		/// gives it the focus.
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			string key = ScreenRect(position).ToString();
			if (Clicked(position))
			{
				clickUsed = true;
				focusedField = key;
			}
			if (text == null)
			{
				text = string.Empty;
			}
			if (typed != null && focusedField == key && enabled)
			{
				// A backspace ('\b') takes the character before it away.
				foreach (char c in typed)
				{
					text = (c != '\b') ? text + c : text.Substring(0, System.Math.Max(0, text.Length - 1));
				}
				typed = null;
				if (maxLength > 0 && text.Length > maxLength)
				{
					text = text.Substring(0, maxLength);
				}
			}
			Record("TextField", position, text, StyleTexture(style));
			return text;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("Texture", position, null, TextureName(image) ?? "null");
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			Record("Texture", position, null, TextureName(image) ?? "null");
		}

		// ---- groups and scroll views ----

		public static void BeginGroup(Rect position)
		{
			Push(position, new Vector2(position.x, position.y));
		}

		public static void EndGroup()
		{
			if (clips.Count > 0)
			{
				clips.Pop();
			}
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return BeginScrollView(position, scrollPosition, viewRect, GUIStyle.none, GUIStyle.none);
		}

		/// The content is offset by the scroll position, kept within the content's size.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			scrollPosition.x = Math.Clamp(scrollPosition.x, 0f, Math.Max(viewRect.width - position.width, 0f));
			scrollPosition.y = Math.Clamp(scrollPosition.y, 0f, Math.Max(viewRect.height - position.height, 0f));
			Push(position, new Vector2(position.x - scrollPosition.x - viewRect.x, position.y - scrollPosition.y - viewRect.y));
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			EndGroup();
		}

		private static void Push(Rect position, Vector2 contentOffset)
		{
			Vector2 parent = Offset();
			Rect screen = ScreenRect(position);
			if (clips.Count > 0)
			{
				screen = Intersect(screen, clips.Peek().screen);
			}
			Clip c = new Clip();
			c.offset = parent + contentOffset;
			c.screen = screen;
			clips.Push(c);
		}

		// ---- mapping ----

		internal static Vector2 Offset()
		{
			return clips.Count > 0 ? clips.Peek().offset : Vector2.zero;
		}

		/// The bounding box on the screen of a rect given in the current group, through GUI.matrix.
		internal static Rect ScreenRect(Rect r)
		{
			Vector2 o = Offset();
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			for (int i = 0; i < 4; i++)
			{
				Vector3 p = new Vector3(r.x + o.x + (i % 2 == 0 ? 0f : r.width), r.y + o.y + (i < 2 ? 0f : r.height), 0f);
				Vector3 s = matrix.MultiplyPoint(p);
				minX = Math.Min(minX, s.x); maxX = Math.Max(maxX, s.x);
				minY = Math.Min(minY, s.y); maxY = Math.Max(maxY, s.y);
			}
			return new Rect(minX, minY, maxX - minX, maxY - minY);
		}

		private static Rect Intersect(Rect a, Rect b)
		{
			float x = Math.Max(a.x, b.x);
			float y = Math.Max(a.y, b.y);
			float w = Math.Min(a.xMax, b.xMax) - x;
			float h = Math.Min(a.yMax, b.yMax) - y;
			return new Rect(x, y, Math.Max(w, 0f), Math.Max(h, 0f));
		}

		/// Whether a screen point (top-left origin) lies in the rect of the current group, mapped
		/// back through GUI.matrix, and inside the visible area.
		private static bool Hits(Rect r, Vector3 unityPoint)
		{
			Vector3 screen = new Vector3(unityPoint.x, Screen.height - unityPoint.y, 0f);
			if (clips.Count > 0 && !clips.Peek().screen.Contains(screen))
			{
				return false;
			}
			Vector3 local = matrix.inverse.MultiplyPoint(screen);
			Vector2 o = Offset();
			return new Rect(r.x + o.x, r.y + o.y, r.width, r.height).Contains(local);
		}

		private static bool Clicked(Rect r)
		{
			return enabled && !clickUsed && Input.GetMouseButtonUp(0)
				&& Hits(r, Input.pressPosition) && Hits(r, Input.mousePosition);
		}

		private static void Record(string kind, Rect position, string text, string texture)
		{
			Rect screen = ScreenRect(position);
			if (clips.Count > 0)
			{
				Rect visible = Intersect(screen, clips.Peek().screen);
				if (visible.width <= 0f || visible.height <= 0f)
				{
					return;
				}
			}
			GUIDraw d = new GUIDraw();
			d.kind = kind;
			d.rect = screen;
			d.text = text;
			d.texture = texture;
			d.color = color;
			d.enabled = enabled;
			drawing.Add(d);
		}

		internal static void RecordText(GUIText t)
		{
			GUIDraw d = new GUIDraw();
			d.kind = "GUIText";
			// A GUIText's position is in viewport units, bottom-left origin.
			d.rect = new Rect(t.transform.position.x * Screen.width, (1f - t.transform.position.y) * Screen.height, 0f, 0f);
			d.text = t.text;
			d.color = t.material.color;
			d.enabled = true;
			drawing.Add(d);
		}

		private static string StyleTexture(GUIStyle style)
		{
			return style != null ? TextureName(style.normal.background) : null;
		}

		private static string TextureName(Texture t)
		{
			if (ReferenceEquals(t, null))
			{
				return null;
			}
			return t.path ?? t.name;
		}
	}

	public static class GUIUtility
	{
		/// Rotates the GUI about a point of the current group, as Unity.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector2 p = pivotPoint + GUI.Offset();
			Matrix4x4 m = Matrix4x4.TRS(new Vector3(p.x, p.y, 0f), Quaternion.AngleAxis(angle, new Vector3(0f, 0f, 1f)), Vector3.one)
				* Matrix4x4.TRS(new Vector3(-p.x, -p.y, 0f), Quaternion.identity, Vector3.one);
			GUI.matrix = m * GUI.matrix;
		}

		/// Scales the GUI about a point of the current group, as Unity.
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Vector2 p = pivotPoint + GUI.Offset();
			Matrix4x4 m = Matrix4x4.TRS(new Vector3(p.x, p.y, 0f), Quaternion.identity, new Vector3(scale.x, scale.y, 1f))
				* Matrix4x4.TRS(new Vector3(-p.x, -p.y, 0f), Quaternion.identity, Vector3.one);
			GUI.matrix = m * GUI.matrix;
		}
	}
}
