// Stand-in for the Rewired input plug-in, written for this project: players whose actions the host sets
// by name; a button's down and up are seen only in the frame after it changed.
using System.Collections.Generic;

namespace Rewired
{
	public static class ReInput
	{
		public static bool isReady = true;
		public static readonly PlayerHelper players = new PlayerHelper ();
		internal static void EndFrame () { foreach (Player p in players.All.Values) p.EndFrame (); }
		/// <summary>Forgets every player's actions and maps.</summary>
		public static void Reset () { players.All.Clear (); isReady = true; }

		public sealed class PlayerHelper
		{
			internal readonly Dictionary<int, Player> All = new Dictionary<int, Player> ();
			public Player GetPlayer (int playerId)
			{
				if (!All.TryGetValue (playerId, out Player p)) All[playerId] = p = new Player (playerId);
				return p;
			}
		}
	}

	public class Player
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float> ();
		readonly Dictionary<string, float> last = new Dictionary<string, float> ();
		public readonly int id;
		public readonly ControllerHelper controllers = new ControllerHelper ();
		internal Player (int id) { this.id = id; }

		/// <summary>Sets an action's value, as a held button (1), a released one (0) or a stick's axis.</summary>
		public void SetAction (string actionName, float value) { values[actionName] = value; }
		public void SetButton (string actionName, bool down) { SetAction (actionName, down ? 1f : 0f); }
		internal void EndFrame () { last.Clear (); foreach (var v in values) last[v.Key] = v.Value; }

		// An action that is not set, or has no name, reads 0.
		float Now (string a) { return a != null && values.TryGetValue (a, out float v) ? v : 0f; }
		float Before (string a) { return a != null && last.TryGetValue (a, out float v) ? v : 0f; }

		public float GetAxis (string actionName) { return Now (actionName); }
		public float GetAxisRaw (string actionName) { return Now (actionName); }
		public bool GetButton (string actionName) { return Now (actionName) > 0f; }
		public bool GetButtonDown (string actionName) { return Now (actionName) > 0f && Before (actionName) <= 0f; }
		public bool GetButtonUp (string actionName) { return Now (actionName) <= 0f && Before (actionName) > 0f; }
		public bool GetNegativeButtonDown (string actionName) { return Now (actionName) < 0f && Before (actionName) >= 0f; }

		public sealed class ControllerHelper
		{
			public readonly MapHelper maps = new MapHelper ();
		}

		/// <summary>Which controller element each action is bound to, as the host's input settings say.</summary>
		public sealed class MapHelper
		{
			readonly Dictionary<string, ActionElementMap> bound = new Dictionary<string, ActionElementMap> ();
			public ActionElementMap GetFirstElementMapWithAction (string actionName, bool skipDisabledMaps)
			{
				return bound.TryGetValue (actionName, out ActionElementMap m) ? m : null;
			}
			public ActionElementMap GetFirstButtonMapWithAction (string actionName, bool skipDisabledMaps)
			{
				ActionElementMap m = GetFirstElementMapWithAction (actionName, skipDisabledMaps);
				return m != null && m.isButton ? m : null;
			}
		}
	}

	public class ActionElementMap
	{
		public string elementIdentifierName;
		internal bool isButton;
	}
}
