using UnityEngine;

/// <summary>
/// Scrolls the main texture offset by Speed units per second.
/// </summary>
public class Marquee : MonoBehaviour {

	public Vector2 Speed = new Vector2(10, 0);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(GetComponent<Renderer>().material.mainTextureOffset.x + Speed.x * Time.deltaTime, GetComponent<Renderer>().material.mainTextureOffset.y + Speed.y * Time.deltaTime);
	}
}
