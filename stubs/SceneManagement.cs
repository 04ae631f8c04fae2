/*
 * Stand-in for Unity's scene manager (UnityEngine.SceneManagement). There are no scene files: the
 * host registers a builder for each scene name, and a load takes effect at the end of the frame.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string pending;

		/// <summary>How many scenes have been loaded so far.</summary>
		public static int loadCount { get; private set; }

		/// <summary>For the host: the builder that makes a scene's objects and sets their fields.</summary>
		public static void Register(string name, Action builder) { builders[name] = builder; }

		public static void LoadScene(string sceneName)
		{
			if (!builders.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			pending = sceneName;
		}

		internal static string TakePending()
		{
			string name = pending;
			pending = null;
			return name;
		}

		internal static void Build(string name)
		{
			loadCount++;
			Debug.Log("[scene] " + name);
			builders[name]();
		}
	}
}
