/*
 * Static helpers: a random sign, minute-and-second formatting of a duration, and replacement of
 * bracketed tokens with the player's current Rewired input names.
 */
using UnityEngine;

static class Utilities {

	public static int startChar=0;
	
	public static int RandomSign()
	{
		float rnd = Random.value;
		// Random.value can return exactly 0.5, which yields -1.
		if (rnd > 0.5) {
			return 1;
		}
		return -1;
	}

	public static string ConvertToTimestamp(float time)
	{
		string s = string.Empty;

		// For example, 125.7 gives "2m5s" and 59.9 gives "59s".
		if (time >= 60f) {
						s += Mathf.FloorToInt (time / 60f) + "m";
				}
		s += (Mathf.FloorToInt (time) % 60) + "s";

		return s;

	}

	public static string ReplaceKeys(string text)
	{
		string s = text;
		// Player 0's maps must contain Jump, Shoot and Select actions for these lookups. [N]
		// becomes a newline.
		Rewired.Player p = Rewired.ReInput.players.GetPlayer (0);

		s = s.Replace ("[JUMP]", "(" + p.controllers.maps.GetFirstButtonMapWithAction ("Jump", true).elementIdentifierName + ")");
		s = s.Replace ("[ATTACK]", "(" + p.controllers.maps.GetFirstElementMapWithAction ("Shoot", true).elementIdentifierName + ")");
		s = s.Replace ("[N]", System.Environment.NewLine);
		s = s.Replace ("[SELECT]", "(" + p.controllers.maps.GetFirstElementMapWithAction ("Select", true).elementIdentifierName + ")");

		return s;
	}

	public static bool inMenu=false;

}
