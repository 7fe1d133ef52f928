// A run of the whole game through the player, as typed commands: its own prefs file, SuperCore read afresh from it.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public sealed class Game : IDisposable
{
	// SuperCore is a static singleton that reads the prefs only when first made: each run of the game drops it.
	static readonly FieldInfo s_superCore = typeof(SuperCore).GetField("m_superCore", BindingFlags.NonPublic | BindingFlags.Static);

	public readonly string prefsPath = Path.Combine(Path.GetTempPath(), "superchopper-game-" + Guid.NewGuid().ToString("N") + ".txt");
	readonly StringWriter m_output = new StringWriter();
	public Player player;

	// The prefs, if any, as lines in the stub's format: type TAB key TAB value.
	public Game(params string[] prefs)
	{
		if (prefs.Length > 0) File.WriteAllLines(prefsPath, prefs);
		Start();
	}

	void Start()
	{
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
		int start = m_output.GetStringBuilder().Length;
		foreach (string command in commands) player.Command(command);
		string printed = m_output.ToString().Substring(start);
		Assert.True(Engine.errors.Count == 0, "script exceptions:\n" + printed);
		return printed;
	}

	public string[] SavedPrefs() { return File.Exists(prefsPath) ? File.ReadAllLines(prefsPath) : new string[0]; }

	public void Dispose()
	{
		s_superCore.SetValue(null, null);
		File.Delete(prefsPath);
	}
}
