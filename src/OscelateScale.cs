/*
 * While on is set, pulses local scale around the starting scale along a sine wave, and snaps back
 * to the start scale when off.
 */
using UnityEngine;

public class OscelateScale : MonoBehaviour {
	float counter;
	public float Rate = .5f;
	public Vector3 Magnitude = new Vector3(.3f, .3f, .3f);
	public Vector3 StartScale;
	public bool on;
	// Use this for initialization
	void Start () {
		StartScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if(on)
		{
		// counter advances only while on, so the pulse resumes at the same phase. Rate .5 gives a
		// period of about 12.6 seconds.
		counter += Time.deltaTime * Rate;
		transform.localScale = StartScale + Magnitude * Mathf.Sin(counter);
		}
		else
		{
			transform.localScale = StartScale;
		}
	}

	public void SetOn(bool on)
	{
		this.on = on;
	}
}
