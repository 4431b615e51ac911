// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour), written for this project: plain and in memory, driven by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		static int nextId = 1;
		readonly int id = nextId++;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }
		public override bool Equals (object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode () { return id; }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b)) return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull (o); }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t) { if (!IsNull (obj)) Engine.ScheduleDestroy (obj, t); }
		public static void DestroyImmediate (Object obj) { if (!IsNull (obj)) Engine.DestroyNow (obj); }
		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Unlike Unity, which honours DontDestroyOnLoad only for a root GameObject or a
			// component on one and otherwise warns and does nothing, this stub sets keepOnLoad on
			// the root of whatever object it is given, so a child passed here marks its whole
			// hierarchy.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T> (T original) where T : Object { return (T)Engine.Clone (original, null, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone (original, null, true, position, rotation); }

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }
		public static Object FindObjectOfType (Type type)
		{
			foreach (Object o in Engine.FindAll (type)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T> () where T : Object { return Engine.FindAll (typeof (T)).ConvertAll (o => (T)o).ToArray (); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		internal bool isPrefab;
		internal Transform transformValue;
		/// <summary>
		/// Here the tag is a plain field that accepts any string, while Unity's tag setter throws
		/// for a tag that is not defined in the project's tag settings.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			transformValue = new Transform ();
			transformValue.Attach (this);
			this.components.Add (transformValue);
			Engine.Register (this);
			foreach (Type t in components) AddComponent (t);
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isPrefab) return false;
				for (Transform t = transformValue; t != null; t = t.parentValue)
					if (!t.gameObject.activeSelfValue) return false;
				return true;
			}
		}

		public void SetActive (bool value)
		{
			if (activeSelfValue == value) return;
			bool before = activeInHierarchy;
			activeSelfValue = value;
			if (before != activeInHierarchy) Engine.ActivationChanged (this, !before);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			if (typeof (Transform).IsAssignableFrom (type))
			{
				Transform old = transformValue;
				if (type.IsInstanceOfType (old)) return old;
				Transform t = (Transform)Activator.CreateInstance (type, true);
				t.Attach (this);
				t.CopyFrom (old);
				components[components.IndexOf (old)] = t;
				transformValue = t;
				return t;
			}
			Component c = (Component)Activator.CreateInstance (type, true);
			c.Attach (this);
			components.Add (c);
			Engine.Added (c);
			return c;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponentInChildren<T> () { return GetComponentInChildren<T> (false); }
		public T GetComponentInChildren<T> (bool includeInactive)
		{
			T[] all = Collect<T> (this, true, includeInactive, false);
			return all.Length > 0 ? all[0] : default (T);
		}
		public T[] GetComponentsInChildren<T> () { return Collect<T> (this, true, false, false); }
		public T GetComponentInParent<T> ()
		{
			for (Transform t = transformValue; t != null; t = t.parentValue)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T> ();
				if (c != null && !(c is Object o && o == null)) return c;
			}
			return default (T);
		}

		static T[] Collect<T> (GameObject root, bool children, bool includeInactive, bool self)
		{
			List<T> list = new List<T> ();
			Walk (root, children, includeInactive, self, list);
			return list.ToArray ();
		}
		static void Walk<T> (GameObject go, bool children, bool includeInactive, bool self, List<T> list)
		{
			if (!self && !includeInactive && !go.activeInHierarchy && !go.isPrefab) return;
			foreach (Component c in go.components)
				if (c is T t && !c.destroyed) list.Add (t);
			if (!children) return;
			foreach (Transform child in go.transformValue.children.ToArray ())
				Walk (child.gameObject, true, includeInactive, false, list);
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { SendMessage (methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage (methodName, null, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Deliver (this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver on " + name);
		}
		public void BroadcastMessage (string methodName) { BroadcastMessage (methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage (string methodName, object value) { BroadcastMessage (methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage (string methodName, object value, SendMessageOptions options)
		{
			if (!Broadcast (this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("BroadcastMessage " + methodName + " has no receiver on " + name);
		}
		static bool Broadcast (GameObject go, string methodName, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool found = Messages.Deliver (go, methodName, value);
			foreach (Transform child in go.transformValue.children.ToArray ())
				found |= Broadcast (child.gameObject, methodName, value);
			return found;
		}

		public static GameObject Find (string name)
		{
			foreach (GameObject go in Engine.SceneObjects ())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] all = FindGameObjectsWithTag (tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// A tag that is not defined gives an empty array here, and null from
		/// FindGameObjectWithTag, unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> list = new List<GameObject> ();
			foreach (GameObject go in Engine.SceneObjects ())
				if (go.tag == tag && go.activeInHierarchy) list.Add (go);
			return list.ToArray ();
		}
	}

	public class Component : Object
	{
		GameObject owner;
		internal void Attach (GameObject go) { owner = go; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transformValue; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public bool CompareTag (string t) { return owner.tag == t; }
		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return owner.GetComponentInChildren<T> (); }
		public T GetComponentInChildren<T> (bool includeInactive) { return owner.GetComponentInChildren<T> (includeInactive); }
		public T[] GetComponentsInChildren<T> () { return owner.GetComponentsInChildren<T> (); }
		public void GetComponentsInChildren<T> (List<T> results) { results.Clear (); results.AddRange (owner.GetComponentsInChildren<T> ()); }
		public T GetComponentInParent<T> () { return owner.GetComponentInParent<T> (); }

		public void SendMessage (string methodName) { owner.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { owner.SendMessage (methodName, value); }
		public void BroadcastMessage (string methodName) { owner.BroadcastMessage (methodName); }
		public void BroadcastMessage (string methodName, object value) { owner.BroadcastMessage (methodName, value); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (awoken && gameObject.activeInHierarchy) Messages.Call (this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T> () where T : ScriptableObject
		{
			T asset = Activator.CreateInstance<T> ();
			Engine.Fill (asset, 0);
			return asset;
		}
	}

	/// <summary>Finds and calls message methods (Update, OnTriggerEnter, SendMessage targets) by reflection,
	/// private or public, on the most-derived class that declares them.</summary>
	public static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]> ();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static MethodInfo[] Find (Type type, string name)
		{
			if (cache.TryGetValue ((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo> ();
			for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (Flags))
					if (m.Name == name && m.GetParameters ().Length <= 1 && !list.Exists (o => Same (o, m)))
						list.Add (m);
			return cache[(type, name)] = list.ToArray ();
		}
		static bool Same (MethodInfo a, MethodInfo b)
		{
			ParameterInfo[] pa = a.GetParameters (), pb = b.GetParameters ();
			return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
		}
		static MethodInfo Pick (Type type, string name, object value, out bool withArg)
		{
			withArg = false;
			MethodInfo none = null;
			foreach (MethodInfo m in Find (type, name))
			{
				ParameterInfo[] ps = m.GetParameters ();
				if (ps.Length == 0) { if (none == null) none = m; continue; }
				Type p = ps[0].ParameterType;
				if (value == null ? !p.IsValueType : p.IsInstanceOfType (value)) { withArg = true; return m; }
			}
			return none;
		}

		internal static object Invoke (object target, string name, object value)
		{
			MethodInfo m = Pick (target.GetType (), name, value, out bool withArg);
			if (m == null) return null;
			try { return m.Invoke (target, withArg ? new[] { value } : null); }
			catch (TargetInvocationException e)
			{
				// As in the engine, an exception in a script is logged and the frame goes on.
				Exception inner = e.InnerException;
				while (inner is TargetInvocationException && inner.InnerException != null) inner = inner.InnerException;
				Errors.Add (inner);
				Debug.LogError (inner);
				return null;
			}
		}
		/// <summary>Every exception a script threw, oldest first, for the host to see.</summary>
		public static readonly List<Exception> Errors = new List<Exception> ();
		/// <summary>Calls a message with no argument (Awake, Update, ...), as the frame loop does.</summary>
		public static void Call (object target, string name) { Invoke (target, name, null); }

		internal static bool Deliver (GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool found = false;
			foreach (Component c in go.components.ToArray ())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				if (Pick (c.GetType (), name, value, out _) == null) continue;
				found = true;
				Invoke (c, name, value);
			}
			return found;
		}
	}
}
