/*
 * The start: does the host's part that the Unity player does for the game. It registers the scene
 * builders, loads the first scene, then reads the player's commands from standard input.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	/// <summary>Clears whatever was running, then loads the scene and runs two frames, so its Start has run.</summary>
	public static void Start(string scene)
	{
		Scenes.Register();
		// Destroy only queues each object, including any kept across loads, and the queue is
		// emptied at the end of the next frame before the pending scene is built, so the old
		// objects are gone when the new scene appears.
		foreach (GameObject go in EngineLoop.AllObjects()) UnityEngine.Object.Destroy(go);
		Time.timeScale = 1f;
		Application.quitRequested = false;
		SceneManager.LoadScene(scene);
		// The first frame removes the old objects and, at its end, builds and wakes the scene; the
		// second runs the new scripts' Start, FixedUpdate and Update.
		EngineLoop.Frame();
		EngineLoop.Frame();
	}

	/// <summary>Runs one command line; false once the run is over.</summary>
	public static bool Execute(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		// Snapshot of the load counter, so Frame can tell whether this command loaded a scene.
		int loads = SceneManager.loadCount;
		switch (words[0])
		{
			case "quit":
				return false;
			case "click":
				// The name is cut from the whole line after the five letters of click, so a name
				// with spaces survives the split on spaces.
				Click(line.Trim().Substring(5).Trim());
				Frame(loads);
				break;
			case "drag":
				float[] p = new float[4];
				bool numbers = words.Length == 5;
				// Parsing stops at the first word that is not a number; the invariant culture
				// makes "1.5" valid whatever the machine's locale.
				for (int k = 0; k < 4 && numbers; k++) numbers = float.TryParse(words[k + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out p[k]);
				if (!numbers)
				{
					Console.WriteLine("usage: drag X1 Y1 X2 Y2");
					break;
				}
				Input.Feed(true, false, new Vector3(p[0], p[1]));
				// Input is cleared at the end of every frame, so the two feeds land in two
				// separate frames, one for each point.
				EngineLoop.Frame();
				Input.Feed(false, true, new Vector3(p[2], p[3]));
				Frame(loads);
				break;
			case "key":
				KeyCode key;
				// Enum.TryParse is case-sensitive here and also accepts a numeric string.
				if (words.Length != 2 || !Enum.TryParse(words[1], out key))
				{
					Console.WriteLine("usage: key KEYCODE (Escape or Menu)");
					break;
				}
				Input.Feed(false, false, Input.mousePosition, key);
				Frame(loads);
				break;
			case "frames":
				int n;
				if (words.Length != 2 || !int.TryParse(words[1], out n) || n < 0)
				{
					Console.WriteLine("usage: frames N");
					break;
				}
				// Stops early once a script has asked to quit.
				for (int i = 0; i < n && !Application.quitRequested; i++) EngineLoop.Frame();
				break;
			case "load":
				// The four letters of load are cut off, so scene names with spaces, such as the GA
				// demo ones, work.
				SceneManager.LoadScene(line.Trim().Substring(4).Trim());
				Frame(loads);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("commands: click NAME, drag X1 Y1 X2 Y2, key KEYCODE, frames N, load SCENE, show, quit");
				break;
		}
		// A script may have asked to quit during the frames above, which ends the run as well.
		return !Application.quitRequested;
	}

	/// <summary>One frame, and a second when a scene was loaded, so the new scene's Start has run.</summary>
	static void Frame(int loadsBefore)
	{
		EngineLoop.Frame();
		// For a click whose handler loads a scene, the first frame builds it at its end and the
		// second runs its Start; no second frame once quit is asked for.
		if (SceneManager.loadCount != loadsBefore && !Application.quitRequested) EngineLoop.Frame();
	}

	static void Click(string name)
	{
		// Find returns only active objects, so a button under an inactive panel is reported as
		// missing, not as disabled.
		GameObject go = GameObject.Find(name);
		Button button = go != null ? go.GetComponent<Button>() : null;
		if (button == null)
			Console.WriteLine("no active button named " + name);
		else if (!button.interactable)
			Console.WriteLine(name + " is disabled");
		else
			button.onClick.Invoke();
	}

	static void Show()
	{
		foreach (GameObject go in EngineLoop.AllObjects())
		{
			if (!go.activeInHierarchy) continue;
			string line = go.name + ":";
			Text text = go.GetComponent<Text>();
			Button button = go.GetComponent<Button>();
			Image image = go.GetComponent<Image>();
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
			// Objects with none of these visible components are left out of the listing.
			if (text == null && button == null && image == null && sr == null) continue;
			if (text != null) line += " \"" + text.text + "\"" + Tint(text.color);
			if (button != null) line += button.interactable ? " button" : " button disabled";
			if (image != null) line += " image " + (image.sprite != null ? image.sprite.name : "none") + Tint(image.color);
			if (sr != null)
			{
				MaterialPropertyBlock block = new MaterialPropertyBlock();
				sr.GetPropertyBlock(block);
				line += " sprite " + (sr.sprite != null ? sr.sprite.name : "none") + " at " + go.transform.position + Tint(sr.color);
				if (!block.isEmpty) line += " block " + block;
			}
			Console.WriteLine(line);
		}
	}

	/// <summary>
	/// White is the default tint, so it is omitted to keep lines short.
	/// </summary>
	static string Tint(Color color) { return color == Color.white ? "" : " color " + color; }
}

public static class Program
{
	public static void Main(string[] args)
	{
		// Arguments are joined with spaces so a multiword scene name can be passed unquoted.
		Host.Start(args.Length > 0 ? string.Join(" ", args) : "MainMenu");
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			// With piped input each command is echoed, so the output reads as a transcript.
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			if (!Host.Execute(line)) break;
		}
	}
}
