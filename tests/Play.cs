/*
 * Starts the game as the start does: fresh statics, a temp PlayerPrefs file, a fixed seed, and the
 * start's own scene and commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static StringWriter Output;

	static Dictionary<FieldInfo, object> declared;

	// Statics live as long as the process: each game begins with the values that the code declares.
	public static void Reset()
	{
		declared ??= typeof(GamePlay).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		foreach (var field in declared) field.Key.SetValue(null, field.Value);
		Console.SetOut(Output = new StringWriter());
	}

	public static GameStart Start(int width = 480, int height = 320)
	{
		Reset();
		Screen.width = width;
		Screen.height = height;
		return new GameStart(Path.GetTempFileName(), 1, Output);
	}

	public static GameStart Playing()
	{
		GameStart game = Start();
		game.Run("wait 5; click play; wait 250");
		return game;
	}

	public static void SaveStats(int[] scores, string[] names, int[] mazes)
	{
		PlayerPrefsX.SetIntArray("Stats List", scores);
		PlayerPrefsX.SetStringArray("Stats Name List", names);
		PlayerPrefsX.SetIntArray("Stats Maze List", mazes);
	}

	public static void Run(this GameStart game, string commands)
	{
		foreach (string command in commands.Split(';')) game.Do(command);
	}

	public static string Text(this GameStart game, string name) => game.Get(name).guiText.text;

	public static GamePlay Game(this GameStart game) => game.Get("GamePlay").GetComponent<GamePlay>();

	public static GameObject[] All(string name) => Engine.objects.Where(o => o.name == name && o.active).ToArray();
}
