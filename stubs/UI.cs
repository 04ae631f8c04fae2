/*
 * Stand-in for Unity's UI package (UnityEngine.UI: Text, Image, Button) and its events
 * (UnityEngine.Events: UnityEvent, UnityAction). Nothing is drawn; the values are kept, and a
 * button's onClick runs its listeners when the host presses it.
 */
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public Font font;
		public FontStyle fontStyle;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();

		/// <summary>The button's own image.</summary>
		public Image image { get { return GetComponent<Image>(); } }
	}
}
