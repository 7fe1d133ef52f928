// A run of the whole game through the player, as typed commands: its own prefs file, SuperCore read afresh from it.
using System;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public sealed class Game : IDisposable
{
	// SuperCore is a static singleton that reads the prefs only when first made: each run of the game drops it.
	static readonly FieldInfo s_superCore = typeof(SuperCore).GetField("m_superCore", BindingFlags.NonPublic | BindingFlags.Static);

	/// <summary>
	/// Each Game gets its own prefs file, so no two runs share saved state.
	/// </summary>
	public readonly string prefsPath = Path.Combine(Path.GetTempPath(), "superchopper-game-" + Guid.NewGuid().ToString("N") + ".txt");
	readonly StringWriter m_output = new StringWriter();
	public Player player;

	// The prefs, if any, as lines in the stub's format: type TAB key TAB value.
	public Game(params string[] prefs)
	{
		// With no prefs, no file is written before the player starts.
		if (prefs.Length > 0) File.WriteAllLines(prefsPath, prefs);
		Start();
	}

	void Start()
	{
		// Clearing the private static field makes the next SuperCore.instance() build a fresh
		// instance from this file. The field name must match SuperCore's.
		s_superCore.SetValue(null, null);
		player = new Player(m_output, prefsPath);
	}

	// Quits the game, saving as the player does, and starts it again from the boot scene on the same prefs file.
	public void Restart()
	{
		player.Quit();
		Start();
	}

	// Types the commands; returns what they printed. A script exception fails the test.
	public string Run(params string[] commands)
	{
		// Only the output printed by these commands is returned.
		int start = m_output.GetStringBuilder().Length;
		foreach (string command in commands) player.Command(command);
		string printed = m_output.ToString().Substring(start);
		Assert.True(Engine.errors.Count == 0, "script exceptions:\n" + printed);
		return printed;
	}

	public string[] SavedPrefs() { return File.Exists(prefsPath) ? File.ReadAllLines(prefsPath) : new string[0]; }

	// Readers of what the player printed.
	public static string[] Lines(string output) { return output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray(); }

	public static string[] ScenesLoaded(string output)
	{
		// Substring(9) drops the "== scene " prefix.
		return Lines(output).Where(l => l.StartsWith("== scene ")).Select(l => l.Substring(9)).ToArray();
	}

	// The labels that `screen` printed, in order.
	public static string[] Labels(string output)
	{
		return Lines(output).Where(l => l.StartsWith("label \"")).Select(l => l.Substring(7, l.LastIndexOf('"') - 7)).ToArray();
	}

	public static float Alpha(string output, string item)
	{
		string line = Lines(output).First(l => l.StartsWith(item + " "));
		int at = line.IndexOf(" alpha ");
		// An item without " alpha " counts as opaque. The value is parsed with the invariant
		// culture so a comma locale cannot break it.
		return at < 0 ? 1f : float.Parse(line.Substring(at + 7), CultureInfo.InvariantCulture);
	}

	public static void Shows(string output, params string[] labels)
	{
		foreach (string label in labels) Assert.Contains(label, Labels(output));
	}

	public void Dispose()
	{
		// Clearing the singleton keeps its state from leaking into the next test.
		s_superCore.SetValue(null, null);
		File.Delete(prefsPath);
	}
}
