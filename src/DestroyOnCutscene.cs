using UnityEngine;

/// <summary>
/// Removes its GameObject on the first frame a cutscene is running.
/// </summary>
public class DestroyOnCutscene : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	    if(GameManager.InCutscene)
        {
            Destroy(gameObject);
        }
	}
}
