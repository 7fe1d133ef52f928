// Stands in for Unity's immediate-mode GUI (UnityEngine.dll, which cannot run here): nothing is rendered; each Label
// and DrawTexture of a frame is recorded so that the player can print what the screen shows.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { Repaint }

	public class Event
	{
		static readonly Event s_current = new Event();
		public EventType type = EventType.Repaint;
		public static Event current { get { return s_current; } }
	}

	public enum ScaleMode { StretchToFill, ScaleToFit }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerCenter, LowerRight }

	public class GUIContent
	{
		internal string m_text;
		public GUIContent(string text) { m_text = text; }
	}

	public class GUIStyle
	{
		public Font font;
		public TextAnchor alignment;
		public float lineHeight { get { return 20f; } }
		public Vector2 CalcSize(GUIContent content) { return new Vector2((content.m_text ?? "").Length * 10f, lineHeight); }
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> m_styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string name)
		{
			GUIStyle style;
			if (!m_styles.TryGetValue(name, out style)) m_styles[name] = style = new GUIStyle();
			return style;
		}
	}

	// One thing drawn in a frame: a label's text or a texture's name, where and in what colour.
	internal class Drawn
	{
		internal string text, texture;
		internal Rect rect;
		internal Color color;
	}

	public static class GUI
	{
		static readonly GUISkin s_defaultSkin = new GUISkin();
		internal static readonly List<Drawn> drawn = new List<Drawn>();

		public static Color color = Color.white;
		public static Color contentColor = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = s_defaultSkin;

		public static void Label(Rect position, string text)
		{
			drawn.Add(new Drawn { text = text, rect = position, color = color * contentColor });
		}
		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true, 0f); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image, scaleMode, true, 0f); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image, scaleMode, alphaBlend, 0f); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			drawn.Add(new Drawn { texture = image != null ? image.name : "(none)", rect = position, color = color });
		}

		// A new frame's GUI: nothing drawn yet, the state as Unity starts each OnGUI pass.
		internal static void Reset()
		{
			drawn.Clear();
			color = Color.white;
			contentColor = Color.white;
			matrix = Matrix4x4.identity;
			skin = s_defaultSkin;
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}
}
