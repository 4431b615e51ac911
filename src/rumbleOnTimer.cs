using UnityEngine;

/// <summary>
/// After the given seconds, shakes the main camera once.
/// </summary>
public class rumbleOnTimer : MonoBehaviour {

    public float seconds = 1f;
    public float amount = 3;

	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update () {

        seconds -= Time.deltaTime;
        if (seconds <= 0f)
        {
            Camera.main.SendMessage("PositionShake", amount);
            // Removes only this component, so the object itself remains.
            Destroy(this);
        }
		
	}
}
