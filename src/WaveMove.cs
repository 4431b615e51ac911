/*
 * Bobs the object's local position along Magnitude as a sine wave; Rate 0.5 gives one cycle per
 * two seconds.
 */
using UnityEngine;

public class WaveMove : MonoBehaviour {

	public float Rate;
	public Vector3 Magnitude;
	float counter;
	// Update is called once per frame
	void Update () {
		transform.localPosition = Magnitude * Mathf.Sin ( counter * Mathf.PI * 2.0f);
		counter += Rate * Time.deltaTime;
		if (counter > 1)
			counter --;
	}
}
