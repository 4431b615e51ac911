/*
 * Shows a whole-second timer that hides itself unless refreshed; SetTimer needs Start to have run,
 * since it uses the static instance.
 */
using UnityEngine;

public class TimerDisplay : MonoBehaviour {

	public static TimerDisplay instance = null;
	public UnityEngine.UI.Text textbox;
	public static int DisappearCountdown;

	// Use this for initialization
	void Start () {
		textbox = GetComponent<UnityEngine.UI.Text> ();
		textbox.enabled = false;
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		if (DisappearCountdown > 0) {
			DisappearCountdown--;
			if (DisappearCountdown <= 0)
				instance.textbox.enabled = false;
		}
	}
	public static void SetTimer(float t) {
		// Two frames of grace: Updates take it 2→1→0, then hide the text. SetTimer(7.9f) shows
		// "7".
		DisappearCountdown = 2;
		instance.textbox.enabled = true;
		instance.textbox.text = Mathf.FloorToInt (t).ToString();
	}
}
