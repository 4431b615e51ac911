using UnityEngine;

/// <summary>
/// Moves the rect to a random anchored position at intervals counted in frames, not time.
/// </summary>
public class UIShake : MonoBehaviour {

	RectTransform rect;

	float Timer = 4;

	public float ShakeAmt;

	public float WobbleAmt;
	public float WobbleSpeed;
	// Use this for initialization
	void Start () {
	rect = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
		// Dropping .5 per frame from 4 means a jump happens about every nine frames, whatever the
		// frame rate.
		Timer -= .5f; 

		if(Timer < 0)
		{
			// The int overload of Random.Range is used, so offsets are whole numbers from -4 to 3.
			rect.anchoredPosition = new Vector2(Random.Range(-4, 4), Random.Range(-4,4));
			Timer = 4f;
		}

	}
}
