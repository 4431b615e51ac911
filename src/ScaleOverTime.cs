using UnityEngine;

/// <summary>
/// Grows local scale linearly by ScaleRate per second; negative rates shrink it.
/// </summary>
public class ScaleOverTime : MonoBehaviour {
	public Vector3 ScaleRate;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		transform.localScale = transform.localScale + ScaleRate * Time.deltaTime;

	
	}
}
