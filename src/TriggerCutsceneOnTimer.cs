/*
 * While the game is unpaused, counts down and shows the time left. At zero it activates
 * CutsceneObject and destroys itself.
 */
using UnityEngine;

public class TriggerCutsceneOnTimer : MonoBehaviour {

	public float TimeToCutscene;
	public Transform CutsceneObject;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!GameManager.Paused())
		{
		TimeToCutscene -= Time.deltaTime;

		if(TimeToCutscene <= 0)
		{
			CutsceneObject.gameObject.SetActive(true);
			Destroy(gameObject);
		}

		// Still runs on the final frame, because Destroy takes effect later, so the display may
		// get zero or less.
		TimerDisplay.SetTimer(TimeToCutscene);

		}
	}
}
