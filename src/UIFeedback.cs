/*
 * Gives a UI element timed feedback. Shake(t) jitters its position for t seconds, and Wobble(t)
 * makes its scale oscillate for t seconds, both around the pose captured in Start.
 */
using UnityEngine;

public class UIFeedback : MonoBehaviour {

	public Vector3 StartPosition;
	public Vector3 StartScale;

	float PositionCounter;
	float ScaleCounter;

	public float WobbleRate = 5f;
	public float WobbleMagnitude = .3f;

	public float ShakeMagnitude = 2;

	// Use this for initialization
	void Start () {
		StartPosition = GetComponent<RectTransform>().localPosition;
		StartScale = GetComponent<RectTransform>().localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if(PositionCounter > 0)
		{
			// Each axis is offset by up to ShakeMagnitude from the start position, chosen anew
			// each frame.
			GetComponent<RectTransform>().localPosition = StartPosition + new Vector3(Random.Range(-ShakeMagnitude, ShakeMagnitude), Random.Range(-ShakeMagnitude, ShakeMagnitude), Random.Range(-ShakeMagnitude, ShakeMagnitude));

			PositionCounter -= Time.deltaTime;
		}

		if(ScaleCounter > 0)
		{
			// With t 1, rate 5 and magnitude .3, the scale starts near StartScale minus .29 and
			// eases toward StartScale as the counter nears 0.
			GetComponent<RectTransform>().localScale = StartScale + new Vector3(Mathf.Sin(ScaleCounter * WobbleRate), Mathf.Sin(ScaleCounter * WobbleRate), Mathf.Sin(ScaleCounter * WobbleRate)) * WobbleMagnitude;

			ScaleCounter -= Time.deltaTime;
		}
		else
		{
			// Scale returns to the rest value as soon as the wobble time runs out.
			GetComponent<RectTransform>().localScale = StartScale;
		}
	}


	public void Shake(float t)
	{
		PositionCounter = t;
	}

	public void Wobble(float t)
	{
		ScaleCounter = t;
	}
}
