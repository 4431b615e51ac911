// Stand-in for the Unity engine's player loop and scene loader, written for this project: the host
// (the example program or a test) registers scenes, builds objects and calls Engine.Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour Owner;
		internal IEnumerator Routine;
		internal object Waiting;
		internal bool Done;
	}

	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Behaviour> behaviours = new List<Behaviour> ();
		static readonly List<(Object obj, float time)> doomed = new List<(Object, float)> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		static readonly List<Component> pendingAwake = new List<Component> ();
		static int building;
		static int pendingScene = -1;
		static AsyncOperation pendingOperation;
		static float fixedAccumulator;

		/// <summary>Seconds of one frame; Time.deltaTime is this times Time.timeScale.</summary>
		public static float FrameTime = 0.02f;
		internal static int ActiveScene = -1;
		internal static bool InFixedUpdate;

		/// <summary>Forgets every object, scene and timer: a fresh engine, as at program start.</summary>
		public static void Reset ()
		{
			objects.Clear (); behaviours.Clear (); doomed.Clear (); coroutines.Clear ();
			scenes.Clear (); pendingAwake.Clear (); building = 0; pendingScene = -1; pendingOperation = null;
			fixedAccumulator = 0f; ActiveScene = -1; FrameTime = 0.02f;
			Time.Reset (); Input.Reset (); Physics.Reset (); Messages.Errors.Clear ();
			Rewired.ReInput.Reset ();
			Steamworks.SteamUserStats.Reset ();
			Application.isQuitting = false; AudioListener.volume = 1f; Screen.SetResolution (1280, 720, false);
		}

		// ---- scenes -------------------------------------------------------------------------------------

		/// <summary>Adds a scene to the build list; its build index is its place in the list.</summary>
		public static void AddScene (string name, Action build) { scenes.Add ((name, build)); }
		internal static int SceneCount { get { return scenes.Count; } }
		internal static string SceneName (int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : ""; }
		internal static int SceneIndex (string name) { return scenes.FindIndex (s => s.name == name); }

		/// <summary>Loads a scene at once, as the engine does for the first scene.</summary>
		public static void LoadScene (string name) { LoadScene (SceneIndex (name)); }
		public static void LoadScene (int index)
		{
			if (index < 0 || index >= scenes.Count) throw new ArgumentException ("Scene " + index + " is not in the build list");
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parentValue == null && !go.keepOnLoad) DestroyNow (go);
			ActiveScene = index;
			Build (scenes[index].build);
		}
		internal static void RequestScene (int index, AsyncOperation op)
		{
			if (index < 0 || index >= scenes.Count) { Debug.LogError ("Scene " + index + " couldn't be loaded: it is not in the build list"); return; }
			pendingScene = index;
			pendingOperation = op;
		}

		/// <summary>Runs scene-building code: the components it adds wake (Awake, OnEnable) together when it ends,
		/// after their fields are filled, as when a saved scene loads.</summary>
		public static void Build (Action build)
		{
			building++;
			try { build (); }
			finally { building--; }
			if (building == 0) WakePending ();
		}

		/// <summary>Makes an object a prefab: kept out of the running scene, never woken, cloned by Instantiate.</summary>
		public static GameObject Prefab (GameObject go)
		{
			MarkPrefab (go);
			return go;
		}
		static void MarkPrefab (GameObject go)
		{
			go.isPrefab = true;
			objects.Remove (go);
			foreach (Component c in go.components) if (c is Behaviour b) behaviours.Remove (b);
			foreach (Transform child in go.transform.children) MarkPrefab (child.gameObject);
		}

		// ---- registration and waking --------------------------------------------------------------------

		internal static void Register (GameObject go) { objects.Add (go); }
		internal static void Added (Component c)
		{
			Fill (c, 0);
			if (c.gameObject.isPrefab) return;
			if (c is Behaviour b) behaviours.Add (b);
			if (building > 0) pendingAwake.Add (c);
			else Wake (c);
		}
		static void WakePending ()
		{
			Component[] list = pendingAwake.ToArray ();
			pendingAwake.Clear ();
			foreach (Component c in list) Wake (c);
		}
		static void Wake (Component c)
		{
			if (c.destroyed || c.gameObject.isPrefab || !c.gameObject.activeInHierarchy) return;
			if (c is Behaviour b)
			{
				if (!b.awoken)
				{
					b.awoken = true;
					Messages.Call (b, "Awake");
				}
				if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Messages.Call (b, "OnEnable");
			}
		}
		internal static void ActivationChanged (GameObject go, bool active)
		{
			foreach (Component c in Descendants (go))
			{
				if (!(c is Behaviour b)) continue;
				if (active) { if (building > 0) pendingAwake.Add (b); else Wake (b); }
				else if (b.awoken && b.enabled)
				{
					Messages.Call (b, "OnDisable");
					if (b is MonoBehaviour m) StopCoroutines (m, r => true);
				}
			}
		}
		internal static void ParentChanged (GameObject go, bool wasActive)
		{
			Transform p = go.transform.parentValue;
			if (p != null && p.gameObject.isPrefab && !go.isPrefab) { MarkPrefab (go); return; }
			if (wasActive != go.activeInHierarchy) ActivationChanged (go, !wasActive);
		}
		static List<Component> Descendants (GameObject go)
		{
			List<Component> list = new List<Component> (go.components);
			foreach (Transform child in go.transform.children)
				if (child.gameObject.activeSelf) list.AddRange (Descendants (child.gameObject));
			return list;
		}

		internal static IEnumerable<GameObject> SceneObjects () { return objects.ToArray (); }
		internal static List<Object> FindAll (Type type)
		{
			List<Object> list = new List<Object> ();
			foreach (GameObject go in objects.ToArray ())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType (go)) list.Add (go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType (c) && !c.destroyed) list.Add (c);
			}
			return list;
		}

		// ---- the frame ----------------------------------------------------------------------------------

		/// <summary>Runs one frame: Start, FixedUpdate and physics, Update, coroutines,
		/// LateUpdate, then end-of-frame destruction and scene loading.</summary>
		public static void Step ()
		{
			DestroyDoomed (); // what the host destroyed between frames (a click) is gone before the next one
			Time.BeginFrame (FrameTime);
			RunStarts ();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				InFixedUpdate = true;
				try { Each ("FixedUpdate"); Physics.Step (Time.fixedDeltaTime); RunCoroutines (y => y is WaitForFixedUpdate); }
				finally { InFixedUpdate = false; }
			}
			Each ("Update");
			// Only null, an expired WaitForSeconds, a finished AsyncOperation or a finished
			// Coroutine resume here. Any other yielded value, such as 0 or a custom yield
			// instruction, never resumes in this stub, while Unity resumes 0 after one frame and
			// polls custom instructions.
			RunCoroutines (y => y == null || (y is WaitForSeconds w && Time.time >= w.Until)
				|| (y is AsyncOperation a && a.isDone) || (y is Coroutine c && c.Done));
			Each ("LateUpdate");
			RunCoroutines (y => y is WaitForEndOfFrame);
			EndOfFrame ();
			Input.EndFrame ();
			Rewired.ReInput.EndFrame ();
		}
		/// <summary>Runs n frames.</summary>
		public static void Step (int frames) { for (int i = 0; i < frames; i++) Step (); }

		static void RunStarts ()
		{
			foreach (Behaviour b in behaviours.ToArray ())
			{
				if (b.started || !b.awoken || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Messages.Call (b, "Start");
			}
		}
		static void Each (string message)
		{
			foreach (Behaviour b in behaviours.ToArray ())
				if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
					Messages.Call (b, message);
		}

		static void DestroyDoomed ()
		{
			foreach (var d in doomed.ToArray ())
			{
				if (d.time > Time.time) continue;
				doomed.Remove (d);
				if (d.obj) DestroyNow (d.obj);
			}
		}
		static void EndOfFrame ()
		{
			DestroyDoomed ();
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				AsyncOperation op = pendingOperation;
				if (op != null && !op.allowSceneActivation) { op.progress = 0.9f; return; }
				pendingScene = -1; pendingOperation = null;
				LoadScene (index);
				if (op != null) { op.progress = 1f; op.isDone = true; }
			}
		}

		// ---- destruction --------------------------------------------------------------------------------

		internal static void ScheduleDestroy (Object obj, float delay)
		{
			if (obj is GameObject || obj is Component) doomed.Add ((obj, Time.time + delay));
			else obj.destroyed = true;
		}
		internal static void DestroyNow (Object obj)
		{
			if (obj is GameObject go) DestroyTree (go, true);
			else if (obj is Component c)
			{
				// In this stub, destroying a Transform destroys its whole GameObject, while Unity
				// refuses and logs an error that a Transform can't be destroyed.
				if (c is Transform) { DestroyTree (c.gameObject, true); return; }
				DestroyComponent (c);
				c.gameObject.components.Remove (c);
			}
			else obj.destroyed = true;
		}
		static void DestroyTree (GameObject go, bool detach)
		{
			if (go.destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (Transform child in go.transform.children.ToArray ()) DestroyTree (child.gameObject, false);
			foreach (Component c in go.components.ToArray ())
				if (c is Behaviour b && active && b.enabled && b.awoken) Messages.Call (b, "OnDisable");
			foreach (Component c in go.components.ToArray ()) DestroyComponent (c);
			go.destroyed = true;
			objects.Remove (go);
			if (detach && go.transform.parentValue != null) go.transform.parentValue.children.Remove (go.transform);
		}
		static void DestroyComponent (Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b)
			{
				if (!c.gameObject.destroyed && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Messages.Call (b, "OnDisable");
				if (b.awoken) Messages.Call (b, "OnDestroy");
				behaviours.Remove (b);
				if (b is MonoBehaviour m) StopCoroutines (m, r => true);
			}
			c.destroyed = true;
		}

		// ---- coroutines ---------------------------------------------------------------------------------

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { Owner = owner, Routine = routine };
			// A routine whose owner is inactive is only marked done here, with no message, while
			// Unity logs an error that the coroutine couldn't be started because the object is
			// inactive.
			Advance (co);
			if (!co.Done) coroutines.Add (co);
			return co;
		}
		static void Advance (Coroutine co)
		{
			if (co.Owner.destroyed || !co.Owner.gameObject.activeInHierarchy || !co.Routine.MoveNext ()) { co.Done = true; return; }
			object y = co.Routine.Current;
			if (y is WaitForSeconds w) w.Until = Time.time + w.Seconds;
			co.Waiting = y;
		}
		static void RunCoroutines (Predicate<object> ready)
		{
			foreach (Coroutine co in coroutines.ToArray ())
			{
				if (co.Done || !ready (co.Waiting)) continue;
				Advance (co);
			}
			coroutines.RemoveAll (c => c.Done);
		}
		internal static void StopCoroutines (MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines)
				if (co.Owner == owner && which (co)) co.Done = true;
		}

		// ---- Instantiate --------------------------------------------------------------------------------

		internal static Object Clone (Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return CloneAsset (original);
			Dictionary<object, object> map = new Dictionary<object, object> ();
			GameObject copy = CloneTree (source, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields (c, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			Transform t = copy.transform;
			if (parent != null) t.SetParent (parent, placed);
			if (placed) { t.position = position; t.rotation = rotation; }
			else if (parent == null) { t.position = source.transform.position; t.rotation = source.transform.rotation; }
			else
			{
				t.localPosition = source.transform.localPosition;
				t.localRotation = source.transform.localRotation;
				t.localScale = source.transform.localScale;
			}
			building++;
			try { foreach (var pair in map) if (pair.Value is Component c && !(c is Transform)) Added (c); }
			finally { building--; }
			if (building == 0) WakePending ();
			return (Object)map[original];
		}
		static Object CloneAsset (Object original)
		{
			// This is a shallow copy: lists and serializable class fields stay shared with the
			// original, so changing a cloned ScriptableObject's list also changes the original's.
			// Unity's Instantiate copies them instead.
			Object copy = (Object)typeof (object).GetMethod ("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (original, null);
			copy.name = original.name + "(Clone)";
			return copy;
		}
		static GameObject CloneTree (GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject (source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			foreach (Component c in source.components)
			{
				if (c.destroyed) continue;
				if (c is Transform st)
				{
					Transform ct = c is RectTransform ? copy.AddComponent<RectTransform> () : copy.transform;
					if (c is RectTransform sr) CopyFields (sr, ct, map);
					ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
					map[c] = ct;
					continue;
				}
				Component cc = (Component)Activator.CreateInstance (c.GetType (), true);
				cc.Attach (copy);
				copy.components.Add (cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cg = CloneTree (child.gameObject, map);
				cg.transform.parentValue = copy.transform;
				copy.transform.children.Add (cg.transform);
			}
			return copy;
		}

		/// <summary>Copies the serialized fields (public or [SerializeField], not [NonSerialized]) as Unity does:
		/// references into the cloned tree point at the clones, serializable classes, arrays and lists are copied.</summary>
		static void CopyFields (object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType (); t != null && t != typeof (Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField> () == null) continue;
					if (!Serializable (f.FieldType)) continue;
					f.SetValue (to, CopyValue (f.GetValue (from), map));
				}
		}
		/// <summary>Gives every serialized field the value Unity's serializer would: no serializable class,
		/// array, list or string is left null.</summary>
		internal static void Fill (object target, int depth)
		{
			if (depth > 7) return;
			for (Type t = target.GetType (); t != null && t != typeof (Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField> () == null)) continue;
					Type ft = f.FieldType;
					if (!Serializable (ft) || ft.IsValueType || typeof (Object).IsAssignableFrom (ft)) continue;
					object value = f.GetValue (target);
					if (value == null)
					{
						if (ft == typeof (string)) value = "";
						else if (ft.IsArray) value = Array.CreateInstance (ft.GetElementType (), 0);
						else value = New (ft);
						f.SetValue (target, value);
					}
					if (value is Array a)
					{
						Type et = ft.GetElementType ();
						if (et.IsValueType || et == typeof (string) || typeof (Object).IsAssignableFrom (et)) continue;
						for (int i = 0; i < a.Length; i++)
						{
							if (a.GetValue (i) == null) a.SetValue (New (et), i);
							Fill (a.GetValue (i), depth + 1);
						}
					}
					else if (!(value is string) && !(value is IList)) Fill (value, depth + 1);
				}
		}
		static object New (Type t)
		{
			return t.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance (t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject (t);
		}

		static bool Serializable (Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof (string) || typeof (Object).IsAssignableFrom (t)) return true;
			// Element types are checked recursively, so a jagged array or a list of arrays counts
			// as serializable in this stub, while Unity serializes neither nested containers nor
			// fields of those types.
			if (t.IsArray) return Serializable (t.GetElementType ());
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) return Serializable (t.GetGenericArguments ()[0]);
			if (typeof (Delegate).IsAssignableFrom (t) || (t.Namespace ?? "").StartsWith ("System")) return false;
			return t.IsSerializable || (t.IsValueType && t.Namespace == "UnityEngine");
		}
		static object CopyValue (object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue (o, out object mapped) ? mapped : o;
			Type t = value.GetType ();
			if (t.IsPrimitive || t.IsEnum || value is string) return value;
			if (value is Array a)
			{
				Array copy = Array.CreateInstance (t.GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue (CopyValue (a.GetValue (i), map), i);
				return copy;
			}
			if (value is IList list && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance (t);
				foreach (object item in list) copy.Add (CopyValue (item, map));
				return copy;
			}
			if (t.IsValueType && t.Namespace == "UnityEngine") return value;
			if (value is Events.ISavedListeners saved) return saved.CloneFor (x => x is Object u && map.TryGetValue (u, out object m) ? m : x);
			object clone = New (t);
			CopyFields (value, clone, map);
			return clone;
		}
	}
}
