// Stand-in for the Unity engine: the immediate-mode GUI, recording what each frame draws for the host.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize;
			normal.background = other.normal.background;
		}

		// Half the font size a character, by 1.2 font sizes high.
		public Vector2 CalcSize(GUIContent content)
		{
			int size = fontSize > 0 ? fontSize : 13;
			return new Vector2(content.text.Length * size / 2f, size * 1.2f);
		}
	}

	public class GUIContent
	{
		public string text = string.Empty;
		public Texture image;
		public string tooltip = string.Empty;

		public GUIContent(string text) : this(text, null, string.Empty) { }
		public GUIContent(Texture image) : this(string.Empty, image, string.Empty) { }
		public GUIContent(string text, Texture image) : this(text, image, string.Empty) { }
		public GUIContent(string text, string tooltip) : this(text, null, tooltip) { }

		public GUIContent(string text, Texture image, string tooltip)
		{
			this.text = text;
			this.image = image;
			this.tooltip = tooltip;
		}
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;

		// What the last frame drew: a line each, and the buttons with their screen rects.
		internal static List<string> drawn = new List<string>();
		internal static List<(Rect rect, GUIContent content)> buttons = new List<(Rect, GUIContent)>();
		// The first button under the mouse as it was pressed: only it takes the click.
		static Rect? pressedOn;

		internal static void BeginFrame()
		{
			drawn.Clear();
			buttons.Clear();
			if (Input.pressed)
			{
				pressedOn = null;
			}
		}

		// The mouse in top-left screen pixels.
		static Vector2 Mouse()
		{
			return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}

		static string Name(Texture texture)
		{
			return texture == null ? "none" : texture.name;
		}

		static string Quote(string text)
		{
			return "\"" + text.Replace("\n", "\\n") + "\"";
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add("label " + Quote(text));
		}

		public static void Label(Rect position, GUIContent content, GUIStyle style)
		{
			Label(position, content.text, style);
		}

		public static bool Button(Rect position, GUIContent content)
		{
			return Button(position, content, null);
		}

		// True in the release's frame of a click that was pressed and released inside it.
		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			Rect r = matrix.Apply(position);
			drawn.Add("button " + Quote(content.text) + " tip " + Quote(content.tooltip) + " image " + Name(content.image) + " " + r);
			buttons.Add((r, content));
			if (Input.pressed && pressedOn == null && r.Contains(Mouse()))
			{
				pressedOn = r;
			}
			if (Input.released && pressedOn.Equals(r) && r.Contains(Mouse()))
			{
				pressedOn = null;
				return true;
			}
			return false;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add("texture " + Name(image) + " " + matrix.Apply(position));
		}

		// The value under the mouse while it is pressed in the slider, else the value given.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			Rect r = matrix.Apply(position);
			Vector2 m = Mouse();
			if (Input.held && r.Contains(m))
			{
				value = leftValue + (rightValue - leftValue) * (m.x - r.x) / r.width;
			}
			drawn.Add("slider " + value.ToString("0.00", CultureInfo.InvariantCulture) + " " + r);
			return value;
		}
	}
}
