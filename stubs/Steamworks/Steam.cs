// Stand-in for the Steam client and its Steamworks wrapper, written for this project: there is no Steam
// client here; achievements that the game sets are kept in memory.
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamUserStats
	{
		static readonly HashSet<string> achieved = new HashSet<string> ();
		public static bool SetAchievement (string pchName) { achieved.Add (pchName); return true; }
		public static bool GetAchievement (string pchName, out bool pbAchieved) { pbAchieved = achieved.Contains (pchName); return true; }
		internal static void Reset () { achieved.Clear (); }
	}
}

/// <summary>The wrapper's manager object; the stand-in client is always up.</summary>
public class SteamManager : UnityEngine.MonoBehaviour
{
	public static bool Initialized { get { return true; } }
}
