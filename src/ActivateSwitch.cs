/*
 * Restores a one-time switch to its up or down pose from flag 0 of the linked PersistantObject.
 * Throwing it once saves that flag, plays the throw animation, forwards OnInteract to the linked
 * object, reveals ActivateObject and clears the hover prompt.
 */
using UnityEngine;

public class ActivateSwitch : InteractiveObject {

	public PersistantObject PO;

	private bool flagState;

	public GameObject ActivateObject;


	public string OpenAnimation = "SwitchChangeDown";
	public string DownAnimation = "SwitchDown";
	public string UpAnimation = "SwitchUp";
	
	// Use this for initialization
	public override void Start () {
		base.Start ();

		// Only TRUE counts as thrown. FALSE and DEFAULT (no saved record yet) both leave the
		// switch up and offer "Activate".
		flagState = PO.GetFlag (0) == FLAGSTATE.TRUE;

		if (!flagState) {
			GetComponent<Animator>().Play(UpAnimation);
			hoverText = "Activate";

		} else {
			GetComponent<Animator>().Play(DownAnimation);
			hoverText  =string.Empty;
				}


	}

	public override void OnInteract(Character character)
	{
		OnInteract ();
		}

	public override void OnInteract()
	{
		if (!flagState) {

						PO.SetFlag (0, true);
						GetComponent<Animator> ().Play (OpenAnimation);
						flagState = true;

			// flagState is already true here, so later interactions skip this whole block and the
			// message is sent only once.
			PO.gameObject.SendMessage("OnInteract");


			if(ActivateObject!=null)
			{
				ActivateObject.SetActive(true);
			}
			hoverText = string.Empty;
				}
	}


	

}
