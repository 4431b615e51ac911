// Stand-in for the Unity engine's UI, events, event system, scene manager and navigation agent, written
// for this project: nothing is drawn; each keeps the state the game sets, and a host "clicks" a button
// by invoking its onClick.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class Canvas : Behaviour { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	/// <summary>Listeners added while a scene is built stand for the ones the inspector saves with an
	/// object: a clone keeps them, calling the clone's own components where they called the original's.</summary>
	internal interface ISavedListeners { object CloneFor (Func<object, object> map); }
	static class SavedListeners
	{
		/// <summary>
		/// Every listener added with AddListener is carried to the clone, re-made on the mapped
		/// object when the map returns a different target and kept as is otherwise; in Unity only
		/// the listeners saved in the inspector survive a clone, not ones added at run time.
		/// </summary>
		internal static void Copy<T> (List<T> from, List<T> to, Func<object, object> map) where T : Delegate
		{
			foreach (T call in from)
			{
				object target = call.Target == null ? null : map (call.Target);
				to.Add (target != null && target != call.Target ? (T)Delegate.CreateDelegate (typeof (T), target, call.Method) : call);
			}
		}
	}

	[Serializable]
	public class UnityEvent : ISavedListeners
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();
		public void AddListener (UnityAction call) { listeners.Add (call); }
		public void Invoke () { foreach (UnityAction a in listeners.ToArray ()) a (); }
		object ISavedListeners.CloneFor (Func<object, object> map)
		{
			UnityEvent copy = (UnityEvent)Activator.CreateInstance (GetType (), true);
			SavedListeners.Copy (listeners, copy.listeners, map);
			return copy;
		}
	}

	[Serializable]
	public class UnityEvent<T0> : ISavedListeners
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>> ();
		public void AddListener (UnityAction<T0> call) { listeners.Add (call); }
		public void Invoke (T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray ()) a (arg0); }
		object ISavedListeners.CloneFor (Func<object, object> map)
		{
			UnityEvent<T0> copy = (UnityEvent<T0>)Activator.CreateInstance (GetType (), true);
			SavedListeners.Copy (listeners, copy.listeners, map);
			return copy;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface ICancelHandler : IEventSystemHandler { }

	public class UIBehaviour : MonoBehaviour { }

	/// <summary>Keeps the selected UI object; the one enabled last is current.</summary>
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject firstSelectedGameObject;
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject (GameObject selected) { currentSelectedGameObject = selected; }
		void OnEnable ()
		{
			current = this;
			if (currentSelectedGameObject == null) currentSelectedGameObject = firstSelectedGameObject;
		}
		void OnDisable () { if (current == this) current = null; }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
	}
	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public virtual void Select () { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject (gameObject); }
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent ();
		[SerializeField] bool m_IsOn;
		public bool isOn
		{
			get { return m_IsOn; }
			set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke (value); }
		}
	}

	public class Dropdown : Selectable
	{
		[Serializable] public class DropdownEvent : UnityEvent<int> { }
		[Serializable]
		public class OptionData
		{
			public string text;
			public OptionData () { }
			public OptionData (string text) { this.text = text; }
		}
		public List<OptionData> options = new List<OptionData> ();
		public DropdownEvent onValueChanged = new DropdownEvent ();
		[SerializeField] int m_Value;
		public int value
		{
			get { return m_Value; }
			// The value is stored unclamped, whereas Unity's Dropdown clamps it to the range of
			// its options.
			set { if (m_Value == value) return; m_Value = value; onValueChanged.Invoke (value); }
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public float verticalNormalizedPosition = 1f;
	}

	[Serializable]
	public class RectOffset
	{
		public int left, right;
		public int horizontal { get { return left + right; } }
	}
	public class LayoutGroup : UIBehaviour { public RectOffset padding = new RectOffset (); }
	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2 (100f, 100f), spacing;
		public int constraintCount = 2;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal int index;
		public int buildIndex { get { return index; } }
		public string name { get { return Engine.SceneName (index); } }
	}

	/// <summary>Loads the host's registered scenes by name or build index at the end of the frame.</summary>
	public static class SceneManager
	{
		public static int sceneCountInBuildSettings { get { return Engine.SceneCount; } }
		public static Scene GetActiveScene () { return new Scene { index = Engine.ActiveScene }; }
		public static void LoadScene (string sceneName) { Engine.RequestScene (Engine.SceneIndex (sceneName), null); }
		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex)
		{
			AsyncOperation op = new AsyncOperation ();
			Engine.RequestScene (sceneBuildIndex, op);
			return op;
		}
		public static AsyncOperation LoadSceneAsync (string sceneName) { return LoadSceneAsync (Engine.SceneIndex (sceneName)); }
	}
}

namespace UnityEngine.AI
{
	/// <summary>Walks straight to its destination at its speed, as if the navigation mesh were open ground.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		public bool isStopped, updatePosition = true, updateRotation = true;
		/// <summary>
		/// Setting destination here only stores it and leaves hasPath false, so the agent does not
		/// move, while in Unity this setter asks for a path just as SetDestination does.
		/// </summary>
		public Vector3 destination { get; set; }
		public Vector3 velocity { get; set; }
		public bool hasPath { get; private set; }
		public float remainingDistance { get { return hasPath ? Vector3.Distance (transform.position, destination) : 0f; } }
		/// <summary>
		/// Always returns true, where Unity returns false when the path cannot be requested.
		/// </summary>
		public bool SetDestination (Vector3 target) { destination = target; hasPath = true; return true; }
		public void Warp (Vector3 position) { transform.position = position; hasPath = false; }
		void Update ()
		{
			if (!hasPath || isStopped) { velocity = Vector3.zero; return; }
			Vector3 to = destination - transform.position;
			if (to.magnitude <= Mathf.Max (stoppingDistance, 1e-3f)) { velocity = Vector3.zero; hasPath = false; return; }
			Vector3 step = Vector3.ClampMagnitude (to, speed * Time.deltaTime);
			velocity = Time.deltaTime > 0f ? step / Time.deltaTime : Vector3.zero;
			if (updatePosition) transform.position += step;
			if (updateRotation && new Vector3 (to.x, 0f, to.z).sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation (new Vector3 (to.x, 0f, to.z));
		}
	}
}
