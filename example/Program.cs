using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. Loads the first scene and runs frames, reading commands:
///   press ACTION | hold ACTION [VALUE] | release ACTION   set an input action (Rewired and the old input)
///   step [N]      run N frames (default 1)
///   click NAME    click the UI button of that name, unless it is not interactable
///   state         print the scene, the player and the enemies
///   quit
/// Save files go to --data DIR, or GAME_DATA, or a folder under the system temp folder.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		int data = Array.IndexOf (args, "--data");
		Application.persistentDataPath = data >= 0 && data + 1 < args.Length ? args[data + 1]
			: Environment.GetEnvironmentVariable ("GAME_DATA") ?? Path.Combine (Path.GetTempPath (), "game-data");
		Scenes.Register ();
		Engine.LoadScene (0);
		Console.WriteLine (State ());
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine ()) != null)
		{
			string[] w = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			if (w[0] == "quit") break;
			Console.WriteLine (Run (w));
		}
	}

	/// <summary>Carries out one command and says what happened. Action names may hold spaces
	/// ("hold Move Vertical -1").</summary>
	public static string Run (string[] w)
	{
		float value = 0f;
		bool valued = w.Length > 2 && float.TryParse (w[w.Length - 1], out value);
		string action = string.Join (" ", w, 1, w.Length - (valued ? 2 : 1));
		switch (w[0])
		{
			case "press":
				Set (action, 1f); Engine.Step (); Set (action, 0f); Engine.Step ();
				return State ();
			case "hold":
				Set (action, valued ? value : 1f);
				return "holding " + action;
			case "release":
				Set (action, 0f);
				return "released " + action;
			case "step":
				Engine.Step (w.Length > 1 ? int.Parse (w[1]) : 1);
				return State ();
			case "click":
				GameObject button = GameObject.Find (w[1]);
				if (button == null || button.GetComponent<Button> () == null) return "no button " + w[1];
				if (!button.GetComponent<Button> ().interactable) return "button " + w[1] + " is not interactable"; // the engine ignores the click
				button.GetComponent<Button> ().onClick.Invoke ();
				Engine.Step ();
				return State ();
			case "state":
				return State ();
			default:
				return "commands: press, hold, release, step, click, state, quit";
		}
	}

	static void Set (string action, float value)
	{
		Rewired.ReInput.players.GetPlayer (0).SetAction (action, value);
		Input.SetAxis (action, value);
		Input.SetButton (action, value != 0f);
	}

	public static string State ()
	{
		string s = "scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name;
		if (Player.instance != null)
		{
			Player p = Player.instance.GetComponent<Player> ();
			Inventory inv = p.GetComponent<Inventory> ();
			WeaponSwitcher gun = p.GetComponent<WeaponSwitcher> ();
			// The gun finds its character and weapons in Start, the frame after the level is built.
			string ammo = gun.character != null && gun.WeaponList.Count > 0 ? "" + gun.GetCurrentAmmo () : "-";
			s += "\nplayer at " + p.transform.position + " health " + p.HP.currentValue + "/" + p.HP.baseValue
				+ " energy " + Mathf.Round (p.Energy.currentValue) + " ammo " + ammo
				+ " items [" + string.Join (", ", inv.ItemList.ConvertAll (i => i.Item.Name + " x" + i.Count)) + "]";
		}
		foreach (AIController enemy in UnityEngine.Object.FindObjectsOfType<AIController> ())
		{
			Character c = enemy.GetComponent<Character> ();
			s += "\n" + enemy.name + " at " + enemy.transform.position + " " + enemy.State + " health " + c.HP.currentValue + "/" + c.HP.baseValue;
		}
		return s;
	}
}
