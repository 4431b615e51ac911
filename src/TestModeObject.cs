using UnityEngine;

/// <summary>
/// Removes its GameObject at start unless test mode is on.
/// </summary>
public class TestModeObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(!GameManager.TestMode)
		{
			Destroy(gameObject);
		}	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
