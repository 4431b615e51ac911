/*
 * Trigger sensor on a child object. Each physics step it reports Interactive-tagged
 * InteractiveObjects to the parent through OnInteractCollide, and shows the hoverText of
 * HoverText-tagged ones on the UI.
 */
using UnityEngine;

public class InteractiveSensor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay(Collider other){
		if(other.tag == "Interactive"){
			InteractiveObject io = other.gameObject.GetComponent<InteractiveObject>();
			if(io != null){
				transform.parent.gameObject.SendMessage("OnInteractCollide", io);
			}
		}

		if(other.tag == "HoverText"){
			InteractiveObject io = other.gameObject.GetComponent<InteractiveObject>();
			GameUIController.instance.SetHoverText(io.hoverText);
		}
	}
}
