// Stands in for Unity's runtime services (UnityEngine.dll, which cannot run here): time, input, screen, application,
// saved preferences and resources. The player sets the state the engine would set each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float s_delta, s_realtime;
		// Set while the engine sends FixedUpdate: deltaTime is then the fixed step.
		internal static bool s_inFixedStep;
		public static float timeScale = 1f;
		public static float deltaTime { get { return s_inFixedStep ? fixedDeltaTime : s_delta * timeScale; } }
		/// <summary>
		/// A fixed step that cannot be set, unlike Unity, where 0.02 is only the default and
		/// scripts may change it.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float realtimeSinceStartup { get { return s_realtime; } }

		internal static void Advance(float seconds) { s_delta = seconds; s_realtime += seconds; }
		internal static void Reset() { s_delta = 0f; s_realtime = 0f; timeScale = 1f; }
	}

	public enum KeyCode
	{
		Backspace, Return, Escape, Space, A, B, C, D, F, M, N, P, R, S, V, W, X, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, F12,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, RightApple, LeftApple
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>();
		static readonly HashSet<string> s_buttons = new HashSet<string>();
		static bool s_mouseHeld, s_mouseDown;
		static Vector3 s_mouse;

		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool anyKey { get { return s_held.Count > 0 || s_buttons.Count > 0 || s_mouseHeld; } }
		public static Vector3 mousePosition { get { return s_mouse; } }
		// The analogue axes and the joystick's digital buttons: no joystick is attached.
		public static float GetAxis(string axis) { return 0f; }
		public static bool GetButton(string button) { return s_buttons.Contains(button); }
		public static bool GetButtonDown(string button) { return s_buttons.Contains(button); }
		/// <summary>
		/// Only the left button (0) is simulated: any other button number reads as not pressed,
		/// unlike Unity, which reports buttons 1 and 2 too.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_mouseDown; }

		internal static void Hold(KeyCode key) { if (s_held.Add(key)) s_down.Add(key); }
		internal static void Release(KeyCode key) { s_held.Remove(key); }
		internal static void PressButton(string button) { s_buttons.Add(button); }
		// y counts from the top of the screen, as GUI rects do.
		internal static void MoveMouse(float x, float y) { s_mouse = new Vector3(x, Screen.height - y, 0f); }
		internal static void MouseButton(bool down)
		{
			if (down && !s_mouseHeld) s_mouseDown = true;
			s_mouseHeld = down;
		}
		internal static void EndFrame()
		{
			s_down.Clear();
			s_buttons.Clear();
			s_mouseDown = false;
		}
		internal static void Reset() { EndFrame(); s_held.Clear(); s_mouseHeld = false; s_mouse = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool showCursor = true;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;

		/// <summary>
		/// Ignores the fullscreen and refresh-rate arguments and changes the size at once, unlike
		/// Unity, which switches resolution when the current frame ends.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate) { width = w; height = h; }
	}

	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android
	}

	public static class Application
	{
		// The scenes in the order they were first loaded stand for the build's scene list.
		static readonly List<string> s_levels = new List<string>();
		static string s_request;
		internal static string loadedLevelName;

		/// <summary>
		/// A fixed value, unlike Unity, which reports the platform the game is actually running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static int targetFrameRate = -1;
		public static int loadedLevel { get { return s_levels.IndexOf(loadedLevelName); } }

		public static void LoadLevel(string name) { s_request = name; }
		public static void LoadLevel(int index) { s_request = s_levels[index]; }
		public static void Quit() { Engine.Quit(); }
		public static void OpenURL(string url) { Engine.log.WriteLine("open " + url); }

		internal static string TakeRequest()
		{
			string name = s_request;
			s_request = null;
			if (name != null && !s_levels.Contains(name)) s_levels.Add(name);
			return name;
		}
		internal static void Reset() { s_request = null; loadedLevelName = null; s_levels.Clear(); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values;
		static string s_path = "PlayerPrefs.txt";

		// Points the store at a file; its values are read on first use.
		internal static void Use(string path) { s_path = path; s_values = null; }

		static Dictionary<string, object> Values()
		{
			if (s_values != null) return s_values;
			s_values = new Dictionary<string, object>();
			if (File.Exists(s_path))
				foreach (string line in File.ReadAllLines(s_path))
				{
					string[] parts = line.Split('\t');
					if (parts.Length != 3) continue;
					if (parts[0] == "int") s_values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
					else s_values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
				}
			return s_values;
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values().TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values().TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}
		public static void SetInt(string key, int value) { Values()[key] = value; }
		public static void SetFloat(string key, float value) { Values()[key] = value; }
		public static void DeleteAll() { Values().Clear(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in Values())
				lines.Add((pair.Value is int ? "int" : "float") + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(s_path, lines);
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			return s_assets.TryGetValue(path, out asset) ? asset : null;
		}
	}
}
