using UnityEngine;

/// <summary>
/// Swings the local X rotation around 45 degrees, plus or minus Magnitude.
/// </summary>
public class OscelateRotation : MonoBehaviour {
	float counter;
	public float Rate = .5f;
	public float Magnitude = 40;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		counter += Time.deltaTime * Rate;
		// With Magnitude 40 the angle ranges from 5 to 85 degrees.
		transform.localEulerAngles = new Vector3(45 + Mathf.Sin(counter) * Magnitude, 0, 0);
	}
}
