/*
 * Keeps a gate closed while its Target enemy lives and opens it once the Target is missing,
 * inactive or DEAD. A persisted ON state opens it right away at start.
 */
using UnityEngine;

public class BossGate : InteractiveObject {

	public AIController Target;

	public AudioClip OpenSound;

	public string OpenAnimation = "Open";
	public string CloseAnimation = "Close";

	bool opened;


	public override void Start()
	{
		base.Start ();

				if (GetPersistantObject () == FLAGSTATE.ON) {
						gameObject.GetComponent<Collider> ().enabled = false;
						gameObject.GetComponentInChildren<Animator> ().Play (OpenAnimation);
						opened = true;
				}
		}

	// Update is called once per frame
	public override void Update () {
		base.Update ();

				// This is checked every frame, so the gate closes again if the Target becomes
				// active and alive again. The opened field limits the sound to real transitions,
				// and OpenSound is played both when opening and when closing.
				if (Target == null || !Target.gameObject.activeInHierarchy || Target.State == TriggerState.DEAD) {
				
						gameObject.GetComponent<Collider> ().enabled = false;
						gameObject.GetComponentInChildren<Animator> ().Play (OpenAnimation);
			
			if (!opened) GetComponent<AudioSource>().PlayOneShot(OpenSound);
			opened = true;
			gameObject.GetComponentInChildren<Animator> ().Play (OpenAnimation);
				} else if(Target.State != TriggerState.DEAD) {
			
						gameObject.GetComponent<Collider> ().enabled = true;
						gameObject.GetComponentInChildren<Animator> ().Play (CloseAnimation);
			if (opened) GetComponent<AudioSource>().PlayOneShot(OpenSound);
			opened = false;
			gameObject.GetComponentInChildren<Animator> ().Play (CloseAnimation);
		}
	}

}
