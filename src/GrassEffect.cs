/*
 * Squashes grass while something is in its trigger and lets it spring back when it leaves, shaking
 * the visual child while it moves. The collider is enabled only within 70 units of the player.
 */
using UnityEngine;

public class GrassEffect : MonoBehaviour {
	public float ShakeMag = .3f;
	public float Magnitude = .2f;
	
	float dir;
	float progress;
	Collider c;
	
	Vector3 StartScale;
	public Transform VisualObject;
	public Vector3 StartPosition;
	
	// Use this for initialization
	void Start () {
		c = gameObject.GetComponent<Collider>();
		StartScale = transform.localScale;
		StartPosition = VisualObject.localPosition;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(Player.instance == null)
		{
			return;
		}
		
		if(Vector3.Distance(transform.position, Player.instance.transform.position) < 70)
		{
			c.enabled = true;
		}
		else
		{
			c.enabled = false;
		}
		
		// dir stays 0 until the first trigger event, so untouched grass never animates. Progress
		// is clamped to the range 0 to 1 and changes at CompressSpeed per second.
		if (dir != 0)
		{
			progress = Mathf.Clamp(progress + dir * CompressSpeed * Time.deltaTime, 0, 1);
		}
		if (progress > 0)
		{
			// With Magnitude .2 at full progress, the y scale is StartScale.y minus .2.
			transform.localScale = StartScale - new Vector3(0, progress * Magnitude, 0);
			
			// The grass jitters only while between states. When fully squashed, the visual stays
			// at its last offset.
			if(progress < 1)
			{
				VisualObject.localPosition = StartPosition + new Vector3(UnityEngine.Random.Range(-ShakeMag, ShakeMag), 0, UnityEngine.Random.Range(-ShakeMag, ShakeMag));
			}
		}
		else
		{
			transform.localScale = StartScale;
			VisualObject.localPosition = StartPosition;
			
		}
	}
	
	public float CompressSpeed = 3;
	
	void OnTriggerEnter(Collider other)
	{
		dir = 1;
	}
	
	void OnTriggerExit(Collider other)
	{
		dir = -1;
	}
	
	
	
}
