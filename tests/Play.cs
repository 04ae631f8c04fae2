/*
 * Test helpers: each test plays in a save folder of its own (XDG_CONFIG_HOME), starts a scene the
 * way the example host does and types the host's commands. The tests run one after another, since
 * the game keeps its state in statics.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected Play()
	{
		string home = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(home);
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
		System.Globalization.CultureInfo.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;
	}

	protected static PlayerData Save { get { return new ProcessDataStorage().Load(); } set { new ProcessDataStorage().Save(value); } }

	/// <summary>Starts at the scene, as `dotnet run --project example -- SCENE` does.</summary>
	protected static void Start(string scene) { Host.Start(scene); }

	/// <summary>Types the host commands and returns what they printed.</summary>
	protected static string Type(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string command in commands) Host.Execute(command);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>The gold as the game shows and spends it.</summary>
	protected static int Gold(PlayerData data) { return Mathf.RoundToInt(data.gold / data.obfGold); }

	protected static GameObject Find(string name) { return Translations.FindAll(name, typeof(GameObject)); }

	protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }

	protected static bool Interactable(string name) { return Find(name).GetComponent<Button>().interactable; }

	protected static bool Shown(string name) { return Find(name).activeInHierarchy; }

	/// <summary>The scene's component of that type.</summary>
	protected static T The<T>() where T : Component
	{
		foreach (GameObject go in EngineLoop.AllObjects()) if (go.GetComponent<T>() != null) return go.GetComponent<T>();
		return null;
	}
}
