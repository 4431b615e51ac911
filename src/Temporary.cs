using UnityEngine;

/// <summary>
/// Destroys its GameObject after time seconds, optionally spawning an effect at its position.
/// </summary>
public class Temporary : MonoBehaviour {
	public float time;
	public Transform DestructionEffect;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		time-= Time.deltaTime;
		if(time <= 0)
		{
			if(DestructionEffect != null)
			{
				Instantiate(DestructionEffect, transform.position, Quaternion.identity);
			}
			Destroy(gameObject);
		}
	}
}
