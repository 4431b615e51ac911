using UnityEngine;

public class Billboard : MonoBehaviour {

	public bool MaintainUp;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (MaintainUp) {
			// Keeps the camera target at the sprite's own height, so the sprite only turns about
			// its vertical axis.
			transform.LookAt (new Vector3(Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));
		} else {
			transform.LookAt(Camera.main.transform.position);
		}
	}
}
