// The player: does the Unity player's part for the game's scripts. It starts at the boot scene, runs frames at 60 a
// second, and takes typed commands from standard input, one a line, printing what a person would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class Player
{
	/// <summary>
	/// A frame lasts a sixtieth of a second, so "wait 0.5" runs Math.Round(0.5 / FrameSeconds) = 30
	/// frames.
	/// </summary>
	const float FrameSeconds = 1f / 60f;
	readonly TextWriter m_out;

	public Player(TextWriter output, string prefsPath)
	{
		m_out = output;
		// Reset comes first because it empties Resources.s_assets, which RegisterPrefabs then
		// fills. The scene builder is set before LoadScene("Boot") so that the boot scene is built
		// and its "== scene" line is printed.
		Engine.Reset();
		Engine.log = output;
		PlayerPrefs.Use(prefsPath);
		Scenes.RegisterPrefabs();
		Engine.sceneBuilder = name => { m_out.WriteLine("== scene " + name); Scenes.Build(name); };
		Engine.LoadScene("Boot");
	}

	public bool quit { get { return Engine.quit; } }

	void Frames(int count)
	{
		// Stops early once a script has quit the game, so no frame runs after OnApplicationQuit
		// has been sent.
		for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame(FrameSeconds);
	}

	public void Quit() { if (!Engine.quit) Engine.Quit(); }

	// Runs one typed command; an unknown one, or one with a bad argument, prints an error and is skipped.
	public void Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		// Everything after the command word, joined with single spaces, so a name such as "Main
		// Camera" arrives whole. It is null when the line has only one word.
		string arg = words.Length > 1 ? string.Join(" ", words, 1, words.Length - 1) : null;
		KeyCode key;
		float x, y;
		switch (words[0])
		{
		case "wait":
			// A missing, unreadable or negative time breaks out to the bad-argument message. "wait
			// 0" rounds to zero frames and runs none.
			if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out x) || x < 0f) break;
			Frames((int)Math.Round(x / FrameSeconds));
			return;
		case "key":
			// ParseKey prints its own error, so the key commands return here instead of breaking
			// to the generic message.
			if (!ParseKey(arg, out key)) return;
			// The key is held for one frame and released in the next, so the scripts see the press
			// and the release in different frames.
			Input.Hold(key);
			Frames(1);
			Input.Release(key);
			Frames(1);
			return;
		case "hold":
			if (!ParseKey(arg, out key)) return;
			Input.Hold(key);
			Frames(1);
			return;
		case "release":
			if (!ParseKey(arg, out key)) return;
			Input.Release(key);
			Frames(1);
			return;
		case "button":
			if (arg == null) break;
			Input.PressButton(arg);
			Frames(1);
			return;
		case "click":
			// Needs exactly two numbers after "click". The mouse moves first, then its button is
			// down for one frame and up for the next.
			if (words.Length != 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				|| !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) break;
			Input.MoveMouse(x, y);
			Input.MouseButton(true);
			Frames(1);
			Input.MouseButton(false);
			Frames(1);
			return;
		case "screen":
			PrintScreen();
			return;
		case "touch":
		case "leave":
			// Contacts.Send prints why it refused a contact. After an accepted contact, one frame
			// runs so the scripts can respond to it.
			if (!Contacts.Send(words[0], arg, m_out)) return;
			Frames(1);
			return;
		default:
			m_out.WriteLine("error: unknown command '" + words[0] + "'");
			return;
		}
		m_out.WriteLine("error: bad argument in '" + line.Trim() + "'");
	}

	bool ParseKey(string name, out KeyCode key)
	{
		// Enum.TryParse would also accept a number such as "8" as that raw value, so a leading
		// digit is rejected. IsDefined then rejects any parsed value that has no KeyCode name.
		// Matching is case-sensitive.
		if (name != null && !char.IsDigit(name[0]) && Enum.TryParse(name, false, out key) && Enum.IsDefined(typeof(KeyCode), key))
			return true;
		m_out.WriteLine("error: no key named '" + name + "' in KeyCode");
		key = default(KeyCode);
		return false;
	}

	// What the last frame drew, in order, then the sounds playing.
	void PrintScreen()
	{
		foreach (Drawn d in GUI.drawn)
		{
			// Items with alpha below 0.01 and empty labels are skipped. Alpha is printed only when
			// it is below 0.99, for example " alpha 0.50".
			if (d.color.a < 0.01f || d.text == "") continue;
			// An item with null text is a texture.
			string what = d.text != null ? "label \"" + d.text.Replace("\n", "\\n") + "\"" : "texture " + d.texture;
			m_out.WriteLine(what + " " + d.rect + (d.color.a < 0.99f ? string.Format(CultureInfo.InvariantCulture, " alpha {0:0.00}", d.color.a) : ""));
		}
		List<string> playing = new List<string>();
		foreach (GameObject go in Engine.SceneObjects())
			foreach (AudioSource source in go.GetComponents<AudioSource>())
				if (source.isPlaying && source.enabled)
					playing.Add(go.name + (source.volume < 0.995f ? string.Format(CultureInfo.InvariantCulture, " (volume {0:0.00})", source.volume) : ""));
		m_out.WriteLine("playing: " + (playing.Count > 0 ? string.Join(", ", playing) : "nothing"));
		GameObject heli = HeliSpawnerScript.getHeli();
		if (heli != null) m_out.WriteLine("chopper at " + heli.transform.position);
		GameObject pad = GameObject.Find("landingpad");
		if (pad != null) m_out.WriteLine("landing pad colour " + pad.renderer.material.color);
	}

	public static int Main(string[] args)
	{
		// The invariant culture makes every number printed or parsed here use a dot for decimals.
		System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		Player player = new Player(Console.Out, "PlayerPrefs.txt");
		string line;
		// Reads until input ends or a command makes the game quit. Quit afterwards does nothing if
		// the game has already quit.
		while (!player.quit && (line = Console.ReadLine()) != null)
			player.Command(line);
		player.Quit();
		Console.Out.WriteLine("quit");
		return 0;
	}
}
