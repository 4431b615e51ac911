using UnityEngine;

public class InvisibleOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Hides only the renderer; the object, colliders and scripts stay active.
		GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
