using UnityEngine;

public class Rotate : MonoBehaviour {
	public Vector3 RotationRate;

	// Update is called once per frame
	void Update () {
		// RotationRate is in degrees per second on each axis.
		transform.Rotate(RotationRate * Time.deltaTime);

	}
}
