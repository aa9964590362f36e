// Stand-in for the Unity engine's objects and frame loop, not the engine itself: only what the
// game's scripts call, and the few calls that the host in example/ needs to lay out a scene and run
// frames. Messages such as Awake, Start, Update and OnTriggerEnter2D are called by name, as the
// engine calls them, private methods included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		/// <summary>
		/// Clones a GameObject with its components, or a component's GameObject, returning the
		/// clone's matching component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			clone.SetActive(source.activeSelf);
			clone.transform.position = position;
			foreach (Component c in source.components) {
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is MonoBehaviour b) {
					b.awoken = b.started = false;
				}
				clone.components.Add(copy);
			}
			return original is GameObject ? clone : clone.components[source.components.IndexOf((Component)original)];
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			all.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray()) {
				Engine.Call(c, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// Runs the routine up to its first yield now; the frame loop resumes it when its wait is over.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(routine);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(Tuple.Create(Time.time + time, this, methodName));
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// position is the parent's position plus localPosition; there is no rotation or scale.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform Find(string name)
		{
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time;
		public const float fixedDeltaTime = 0.02f;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	/// <summary>
	/// The frame loop, for the host: the engine's own loop is not public, so this one is named here.
	/// </summary>
	public static class Engine
	{
		private static readonly List<Tuple<float, IEnumerator>> routines = new List<Tuple<float, IEnumerator>>();
		internal static readonly List<Tuple<float, MonoBehaviour, string>> invokes = new List<Tuple<float, MonoBehaviour, string>>();

		/// <summary>
		/// Empties the scene and the engine's state, so that a new scene starts fresh.
		/// </summary>
		public static void Clear()
		{
			GameObject.all.Clear();
			routines.Clear();
			invokes.Clear();
			Time.time = 0;
			Input.Clear();
			EventSystems.EventSystem.current = new EventSystems.EventSystem();
			Social.Clear();
		}

		/// <summary>
		/// Awake, then Start, on the behaviours of active objects that have not had them, then
		/// FixedUpdate and Update, as the engine orders them, then the clock moves on one fixed step
		/// and what is due goes on.
		/// </summary>
		public static void Frame()
		{
			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0) {
				foreach (MonoBehaviour b in fresh.Where(b => !b.awoken)) {
					b.awoken = true;
					Call(b, "Awake");
				}
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (string message in new[] { "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour b in Behaviours().ToArray()) {
					if (b.enabled && b.started && b.gameObject.activeInHierarchy) {
						Call(b, message);
					}
				}
			}
			Time.time += Time.fixedDeltaTime;
			foreach (var r in routines.ToArray().Where(r => r.Item1 <= Time.time + 0.001f)) {
				routines.Remove(r);
				Resume(r.Item2);
			}
			foreach (var i in invokes.ToArray().Where(i => i.Item1 <= Time.time + 0.001f)) {
				invokes.Remove(i);
				Call(i.Item2, i.Item3);
			}
		}

		public static IEnumerable<MonoBehaviour> Behaviours()
		{
			return GameObject.all.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>());
		}

		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add(Tuple.Create(Time.time + (wait == null ? 0 : wait.seconds), routine));
			}
		}

		internal static void Call(object target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				try {
					m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
				} catch (TargetInvocationException e) {
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}
	}
}
