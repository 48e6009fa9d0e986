// Stand-in of the Unity engine's API, written for this project: the immediate-mode GUI. Each frame
// records what OnGUI drew, so the host can print the screen, and a click typed in the host makes the
// first button under it return true in the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, MiddleCenter, LowerCenter }

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		internal int fontSize = 16;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public TextAnchor alignment;
		public float lineHeight { get { return fontSize * 1.2f; } }

		public Vector2 CalcSize(GUIContent content) { return Measure(content.text, fontSize); }

		// Text is measured from the font size: each character half the size wide, tabs as four.
		internal static Vector2 Measure(string text, int fontSize)
		{
			string[] lines = (text ?? string.Empty).Replace("\t", "    ").Split('\n');
			int longest = 0;
			foreach (string line in lines) longest = Math.Max(longest, line.Length);
			return new Vector2(longest * fontSize * 0.5f, lines.Length * fontSize * 1.2f);
		}
	}

	/// <summary>A skin file holds one style a line: its name and its font size.</summary>
	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		internal static GUISkin Parse(string[] lines)
		{
			GUISkin skin = new GUISkin();
			foreach (string line in lines)
			{
				string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 2) skin.styles[parts[0]] = new GUIStyle { fontSize = int.Parse(parts[1]) };
			}
			return skin;
		}

		public GUIStyle GetStyle(string styleName) { return styles[styleName]; }
	}

	public static class GUI
	{
		public class Drawn
		{
			public string kind, text, texture;
			public Rect rect;
		}

		static List<Drawn> drawing = new List<Drawn>();
		static Vector2? pendingClick, click;

		public static Color color = Color.white;
		public static GUISkin skin;
		public static List<Drawn> LastFrame { get; private set; } = new List<Drawn>();

		/// <summary>A click at a point in GUI coordinates (origin at the top left) for the next frame.</summary>
		public static void Click(Vector2 point) { pendingClick = point; }

		internal static void BeginFrame() { drawing = new List<Drawn>(); click = pendingClick; pendingClick = null; }
		internal static void EndFrame() { LastFrame = drawing; }

		static void Record(string kind, Rect rect, string text, Texture texture)
		{
			drawing.Add(new Drawn { kind = kind, rect = rect, text = text, texture = texture == null ? null : texture.name });
		}

		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("button", position, text, style == null ? null : style.normal.background);
			if (!click.HasValue || !position.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		public static void Label(Rect position, string text) { Record("label", position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text, null); }
		public static void DrawTexture(Rect position, Texture image) { Record("image", position, null, image); }
	}
}
