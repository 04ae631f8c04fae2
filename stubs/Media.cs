/*
 * Stand-in for the Unity engine's rendering and audio: Sprite, Font, SpriteRenderer,
 * MaterialPropertyBlock, ParticleSystem, AudioClip and AudioSource. Nothing is drawn and no sound
 * device is used: the values are kept, and each clip that starts prints one line.
 */
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>A placeholder image: only its name.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Font : Object { }

	public sealed class MaterialPropertyBlock
	{
		internal readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetColor(string name, Color value) { values[name] = value; }
		public float GetFloat(string name) { return values.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public Color GetColor(string name) { return values.TryGetValue(name, out object v) && v is Color c ? c : new Color(0f, 0f, 0f, 0f); }
		public bool isEmpty { get { return values.Count == 0; } }

		public override string ToString()
		{
			List<string> parts = new List<string>();
			foreach (var kv in values) parts.Add(kv.Key + "=" + string.Format(CultureInfo.InvariantCulture, "{0}", kv.Value));
			return string.Join(" ", parts);
		}
	}

	public class Renderer : Component
	{
		private MaterialPropertyBlock block = new MaterialPropertyBlock();

		public void GetPropertyBlock(MaterialPropertyBlock dest)
		{
			dest.values.Clear();
			foreach (var kv in block.values) dest.values[kv.Key] = kv.Value;
		}

		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			block = new MaterialPropertyBlock();
			foreach (var kv in properties.values) block.values[kv.Key] = kv.Value;
		}

		internal override Component CloneComponent()
		{
			Renderer r = (Renderer)base.CloneComponent();
			r.block = new MaterialPropertyBlock();
			r.SetPropertyBlock(block);
			return r;
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public sealed class ParticleSystem : Component
	{
		/// <summary>
		/// Both do nothing here, while Unity's start and stop the particle emission.
		/// </summary>
		public void Play() { }
		public void Stop() { }
	}

	/// <summary>A silent clip: a name and a length.</summary>
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		private float endTime, remaining;
		private bool paused;

		/// <summary>True while a started clip has time left and the source is not paused.</summary>
		public bool isPlaying { get { return !paused && Time.unscaledTime < endTime; } }

		void Start(AudioClip c, float scale)
		{
			if (c == null) return;
			paused = false;
			// The end time is the clip's length in real seconds whatever the pitch, while in Unity
			// the pitch changes how long a clip plays.
			endTime = System.Math.Max(isPlaying ? endTime : 0f, Time.unscaledTime + c.length);
			Debug.Log(string.Format(CultureInfo.InvariantCulture, "[audio] {0}: {1} {2:0.##}", name, c.name, scale));
		}

		public void Play() { endTime = 0f; Start(clip, volume); }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { Start(clip, volumeScale); }
		public void Stop() { endTime = 0f; paused = false; }

		public void Pause()
		{
			if (!isPlaying) return;
			remaining = endTime - Time.unscaledTime;
			paused = true;
		}

		public void UnPause()
		{
			if (!paused) return;
			paused = false;
			endTime = Time.unscaledTime + remaining;
		}
	}
}
