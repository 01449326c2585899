// Stand-in for the Unity engine's object model: objects, the hierarchy, the messages it sends to
// scripts, coroutines and the frame loop. Unity itself is not here; host/ drives this through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		/// <summary>
		/// Runs the prefab's build function again instead of copying the object, so changes made to
		/// the original at run time are not carried over, whereas Unity copies the object as it
		/// stands.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Spawn((GameObject)original); }
		public static void Destroy(Object obj) { Engine.doomed.Add(obj); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj) { ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Func<GameObject> build;
		internal bool kept;
		bool _active = true;
		public Transform transform { get; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.roots.Add(this);
		}

		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy
		{
			get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			_active = value;
			Engine.Refresh();
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour)
				Engine.behaviours.Add(behaviour);
			Engine.Refresh();
			return component;
		}

		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Call(behaviour, methodName);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, on, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { owner = this };
			r.stack.Push(routine);
			if (Engine.Step(r))
				Engine.routines.Add(r);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		/// <summary>
		/// localPosition, scale and rotation stay as they were, unlike Unity's SetParent, which by
		/// default keeps the world position and changes the local values.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			if (parent == null) Engine.roots.Remove(gameObject); else parent.children.Remove(this);
			parent = newParent;
			if (parent == null) Engine.roots.Add(gameObject); else parent.children.Add(this);
			Engine.Refresh();
		}

		public void Rotate(float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler(x, y, z);
		}
	}

	/// <summary>
	/// What the engine does between the scripts: the host builds scenes through it and runs its frames.
	/// </summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public double until;
			public int frame;
		}

		public static Action[] scenes;
		public static readonly List<GameObject> roots = new List<GameObject>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static bool quit;
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static double now;
		internal static int frameCount, sceneToLoad = -1;
		static int _loading;
		static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>A prefab: an asset outside the scene that Instantiate builds afresh each time.</summary>
		public static GameObject Prefab(string path, Func<GameObject> build)
		{
			GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { build = build };
			roots.Remove(prefab);
			assets[path] = prefab;
			return prefab;
		}

		internal static GameObject Spawn(GameObject prefab)
		{
			GameObject made = Build(prefab.build);
			made.name = prefab.name + "(Clone)";
			return made;
		}

		/// <summary>Objects made inside build wake (Awake, OnEnable) only once it has set them all up.</summary>
		static GameObject Build(Func<GameObject> build)
		{
			_loading++;
			GameObject made = build();
			_loading--;
			Refresh();
			return made;
		}

		public static void LoadScene(int index)
		{
			foreach (GameObject root in roots.Where(r => !r.kept).ToList())
				DestroyNow(root);
			Build(() => { scenes[index](); return null; });
		}

		/// <summary>Sends Awake, OnEnable and OnDisable to the behaviours whose state in the hierarchy changed.</summary>
		internal static void Refresh()
		{
			if (_loading > 0) return;
			foreach (MonoBehaviour b in behaviours.ToList())
			{
				bool active = !b.destroyed && b.gameObject.activeInHierarchy;
				if (active && !b.on)
				{
					if (!b.awoken)
					{
						b.awoken = true;
						Call(b, "Awake");
					}
					// The enabled flag is not checked, so a disabled behaviour on an active object
					// still gets OnEnable here, which Unity would not send.
					if (!b.on && !b.destroyed && b.gameObject.activeInHierarchy)
					{
						b.on = true;
						Call(b, "OnEnable");
					}
				}
				else if (!active && b.on)
				{
					b.on = false;
					routines.RemoveAll(r => r.owner == b);
					Call(b, "OnDisable");
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				Mark(go);
				if (go.transform.parent == null) roots.Remove(go); else go.transform.parent.children.Remove(go.transform);
			}
			else
			{
				obj.destroyed = true;
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			Refresh();
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void Mark(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children)
				Mark(child.gameObject);
		}

		/// <summary>Calls the named method, which takes no parameters, if the behaviour's class has one.</summary>
		internal static bool Call(MonoBehaviour b, string methodName)
		{
			MethodInfo method;
			if (!_methods.TryGetValue((b.GetType(), methodName), out method))
				_methods[(b.GetType(), methodName)] = method = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method == null) return false;
			try
			{
				method.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		/// <summary>Runs the coroutine to its next wait; false once it has ended.</summary>
		internal static bool Step(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e);
					return false;
				}
				if (!more)
				{
					r.stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator inner)
				{
					r.stack.Push(inner);
					continue;
				}
				r.wait = top.Current;
				r.frame = frameCount;
				if (r.wait is WaitForSeconds seconds)
					r.until = now + seconds.seconds;
				return true;
			}
			return false;
		}

		static bool Ready(Routine r)
		{
			if (r.wait is WaitForSeconds) return now >= r.until - 1e-6;
			if (r.wait is WWW www) return www.isDone;
			// null and WaitForEndOfFrame both resume on the next frame; Unity resumes
			// WaitForEndOfFrame later in the same frame.
			return frameCount > r.frame;
		}

		static void Each(string message, Func<MonoBehaviour, bool> when)
		{
			foreach (MonoBehaviour b in behaviours.ToList())
				if (b.on && b.enabled && !b.destroyed && when(b))
					Call(b, message);
		}

		/// <summary>One frame: Start, Update, coroutines, LateUpdate, then the destroys and scene load it asked for.</summary>
		public static void Frame()
		{
			frameCount++;
			now += Time.deltaTime;
			Each("Start", b => !b.started && (b.started = true));
			Each("Update", b => b.started);
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && r.owner.on && Ready(r) && !Step(r))
					routines.Remove(r);
			Each("LateUpdate", b => b.started);
			WWW.Finish();
			foreach (Object obj in doomed.ToList())
				DestroyNow(obj);
			doomed.Clear();
			keys.Clear();
			if (sceneToLoad >= 0)
			{
				int index = sceneToLoad;
				sceneToLoad = -1;
				LoadScene(index);
			}
		}
	}
}
