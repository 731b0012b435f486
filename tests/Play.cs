/*
 * Gives each test a fresh start and helpers that load scenes, feed lines to the player and read
 * objects by name. Parallel runs are off for the assembly because the engine and console state are
 * static and shared.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the scenes as the example joins them, one line of input at a time.</summary>
public abstract class Play
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every one.
	/// </summary>
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Input.deviceOrientation = DeviceOrientation.Portrait;
		Screen.width = 1024;
		Screen.height = 768;
	}

	protected static void Load(string scene) => Player.Start(scene);

	protected static void Do(params string[] lines)
	{
		foreach (var line in lines)
			Player.Do(line);
	}

	/// <summary>What the game prints while the lines are played.</summary>
	protected static string Printed(Action play)
	{
		// Output is redirected while play runs and is put back in finally, even if play throws.
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { play(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	protected static GameObject Find(string name) => Player.Find(name);
	protected static T Get<T>(string name) => Player.Find(name).GetComponent<T>();
	protected static bool Playing(string name) => Get<AudioSource>(name).isPlaying;
	protected static string Sprite(string name) => Get<UnityEngine.UI.Image>(name).sprite.name;
	protected static float Alpha(string name) => Get<UnityEngine.UI.Image>(name).color.a;
	protected static string Triggers(string name) => string.Join(",", Get<Animator>(name).triggers);
}
