/*
 * Stand-in for the Unity engine's object model and player loop: Object, GameObject, Component,
 * Transform, Behaviour, MonoBehaviour, coroutines and the frame. It draws nothing; it keeps the
 * objects, calls the scripts' messages by name and runs one frame per EngineLoop.Frame call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		public static void Destroy(Object obj, float t = 0f) { EngineLoop.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.kept = true;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject;
			EngineLoop.suspendWake++;
			// Only GameObject originals are handled: a Component original gives a null source here
			// and throws, whereas Unity clones the component's object and returns the copied
			// component.
			GameObject clone = source.Clone(null);
			EngineLoop.suspendWake--;
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			EngineLoop.Wake(clone);
			return clone as T;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept;

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			EngineLoop.objects.Add(this);
		}

		Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			if (c is MonoBehaviour b && EngineLoop.suspendWake == 0 && activeInHierarchy) EngineLoop.WakeBehaviour(b);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Hierarchy())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is T t && !c.destroyed) found.Add(t);
			}
			return found.ToArray();
		}

		/// <summary>This object, then its children depth first.</summary>
		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject go in child.gameObject.Hierarchy()) yield return go;
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) EngineLoop.ActiveChanged(this, !was);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineLoop.objects.ToArray())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component cc = c.CloneComponent();
				cc.gameObject = copy;
				copy.components.Add(cc);
			}
			foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		internal virtual Component CloneComponent()
		{
			Component c = (Component)MemberwiseClone();
			c.destroyed = false;
			return c;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			// Positions ignore scale, as this Transform has none; Unity's world position also
			// applies the parents' scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		internal override Component CloneComponent() { throw new InvalidOperationException(); }
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy) b.Send(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			EngineLoop.coroutines.Add(c);
			c.Step();
			return c;
		}

		internal override Component CloneComponent()
		{
			MonoBehaviour b = (MonoBehaviour)base.CloneComponent();
			b.awoken = b.started = false;
			return b;
		}

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls the script's message of that name, if it has one; an exception is printed, as Unity logs it, and the frame goes on.</summary>
		internal void Send(string message)
		{
			MethodInfo m;
			if (!messages.TryGetValue((GetType(), message), out m))
			{
				for (Type t = GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(GetType(), message)] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal bool done;

		internal void Step()
		{
			try
			{
				done = !routine.MoveNext();
			}
			catch (Exception e)
			{
				done = true;
				Debug.LogException(e);
			}
			// Every yield other than WaitForSeconds resumes next frame, so a yielded Coroutine is
			// not waited for, unlike Unity, which resumes only after that coroutine finishes.
			if (!done) resumeAt = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}
	}

	/// <summary>
	/// The player loop. The host calls Frame once a frame; everything the scripts schedule (Start,
	/// the messages, coroutines, delayed Destroy, scene loads) happens in it.
	/// </summary>
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object target, float at)> destroyQueue = new List<(Object, float)>();
		internal static int suspendWake;

		/// <summary>The live GameObjects in the order they were made, inactive ones too.</summary>
		public static GameObject[] AllObjects() { return objects.ToArray(); }

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			destroyQueue.Add((obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) ActiveChanged(go, false);
				foreach (GameObject g in new List<GameObject>(go.Hierarchy()))
				{
					g.destroyed = true;
					// No OnDestroy is sent to the destroyed scripts, unlike Unity.
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b && b.awoken && b.enabled && b.gameObject.activeInHierarchy) b.Send("OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		internal static void WakeBehaviour(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				b.Send("Awake");
				if (b.enabled && !b.destroyed) b.Send("OnEnable");
			}
			else if (b.enabled)
			{
				b.Send("OnEnable");
			}
		}

		/// <summary>Awake (and OnEnable) for the behaviours of a new object and its active children.</summary>
		internal static void Wake(GameObject root)
		{
			if (root.activeInHierarchy) ActiveChanged(root, true);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive, bool isRoot = true)
		{
			if (!isRoot && !go.active) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				if (nowActive && suspendWake == 0) WakeBehaviour(b);
				else if (!nowActive && b.awoken && b.enabled) b.Send("OnDisable");
			}
			foreach (Transform child in go.transform.children.ToArray()) ActiveChanged(child.gameObject, nowActive, false);
		}

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is MonoBehaviour b && b.awoken && b.enabled) list.Add(b);
			}
			return list;
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>Runs one frame of 1/60 s: Start where due, FixedUpdate, Update, the coroutines, then the end of the frame.</summary>
		public static void Frame()
		{
			Time.Advance();
			List<MonoBehaviour> running = Running();
			foreach (MonoBehaviour b in running)
			{
				if (b.started || !Runs(b)) continue;
				b.started = true;
				b.Send("Start");
			}
			// FixedUpdate runs exactly once per frame here, while Unity runs it as many times as
			// its fixed timestep fits into the elapsed time; LateUpdate is never sent, though
			// Unity calls it after Update.
			foreach (MonoBehaviour b in running) if (b.started && Runs(b)) b.Send("FixedUpdate");
			foreach (MonoBehaviour b in running) if (b.started && Runs(b)) b.Send("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (Time.time >= c.resumeAt) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
			EndOfFrame();
			Input.Clear();
		}

		static void EndOfFrame()
		{
			foreach (var d in destroyQueue.ToArray())
			{
				if (d.at > Time.time) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.target);
			}
			string scene = SceneManagement.SceneManager.TakePending();
			if (scene == null) return;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyNow(go);
			int first = objects.Count;
			suspendWake++;
			try
			{
				SceneManagement.SceneManager.Build(scene);
			}
			finally
			{
				suspendWake--;
			}
			List<GameObject> made = objects.GetRange(first, objects.Count - first);
			foreach (GameObject go in made) if (!go.destroyed && go.transform.parent == null) Wake(go);
		}
	}
}
