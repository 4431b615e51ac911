/*
 * Attaching this component has no effect; Start and Update are empty.
 */
using UnityEngine;

public class ToggleNavigation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
