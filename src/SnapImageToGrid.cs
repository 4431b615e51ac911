using UnityEngine;

/// <summary>
/// Places image at this object's position, rounded to the nearest multiple of gridSize on every
/// axis.
/// </summary>
public class SnapImageToGrid : MonoBehaviour {

	public Transform image;
	public float gridSize;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// A zero or negative gridSize skips snapping and avoids dividing by zero.
		if(gridSize > 0)
		{
			 // With grid 0.5, an x of 1.3 snaps to 1.5.
			 image.position = new Vector3(Mathf.Round(transform.position.x / gridSize) * gridSize,
				Mathf.Round(transform.position.y / gridSize) * gridSize,
				Mathf.Round(transform.position.z / gridSize) * gridSize);
		}
	}
}
