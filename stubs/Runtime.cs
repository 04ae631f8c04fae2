/*
 * Stand-in for the Unity engine's runtime services: Time, Input, Screen, Application, Resources,
 * Debug and Camera. The host feeds the input through Input.Feed; nothing is drawn.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public enum KeyCode { None, Escape, Menu }

	public enum TouchPhase { Began, Ended }

	public enum SystemLanguage { ChineseSimplified, English, Russian }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Time
	{
		const float frame = 1f / 60f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		internal static float unscaledTime;

		internal static void Advance()
		{
			unscaledTime += frame;
			deltaTime = frame * timeScale;
			time += deltaTime;
		}
	}

	public static class Input
	{
		static bool mouseDown, mouseUp;
		static KeyCode keyDown;

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get { return new Touch[0]; } }

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }

		/// <summary>For the host: what the player does during the next frame.</summary>
		public static void Feed(bool buttonDown, bool buttonUp, Vector3 position, KeyCode key = KeyCode.None)
		{
			mouseDown = buttonDown;
			mouseUp = buttonUp;
			mousePosition = position;
			keyDown = key;
		}

		internal static void Clear() { mouseDown = mouseUp = false; keyDown = KeyCode.None; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
		public static int sleepTimeout = -2;
	}

	public static class Application
	{
		/// <summary>Set by Quit; the host ends its run when it sees it.</summary>
		public static bool quitRequested;

		/// <summary>$XDG_CONFIG_HOME (else ~/.config)/unity3d/Game, made on first use.</summary>
		public static string persistentDataPath
		{
			get
			{
				string home = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
				if (string.IsNullOrEmpty(home))
					home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
				string path = Path.Combine(home, "unity3d", "Game");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				if (c.TwoLetterISOLanguageName == "ru") return SystemLanguage.Russian;
				if (c.Name == "zh-CN" || c.Name.StartsWith("zh-Hans", StringComparison.Ordinal)) return SystemLanguage.ChineseSimplified;
				return SystemLanguage.English;
			}
		}

		public static void Quit()
		{
			Debug.Log("[application] quit");
			quitRequested = true;
		}

		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
	}

	public static class Resources
	{
		/// <summary>No art ships, so nothing is found: null, as for a missing asset.</summary>
		public static Object Load(string path) { return null; }

		public static Object Load(string path, Type systemTypeInstance) { return null; }

		/// <summary>Every live object of the type, inactive ones too, in an array of that element type.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineLoop.objects)
			{
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(Convert.ToString(message, CultureInfo.InvariantCulture)); }

		public static void LogError(object message) { Console.WriteLine("[error] " + message); }

		public static void LogException(Exception exception) { Console.WriteLine("[exception] " + exception); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>The first active, enabled camera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineLoop.objects)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy) return c;
				}
				return null;
			}
		}

		/// <summary>Orthographic: a screen pixel to the world point it shows, at the camera's depth.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}
	}
}
