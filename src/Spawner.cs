/*
 * Once activated, spawns Enemy at this position every Rate seconds until Count spawns are used up.
 * Each spawn is sent a forward movement vector scaled by SpeedPercentage and turned to face
 * forward. TriggerActivate is the message that switches it on.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {

    public Transform Enemy;

    float timer;
    public bool Activated;
    public float Rate = 1.0f;
    public int Count = 4;
    public float SpeedPercentage = 1.0f;
	// Use this for initialization
	void Start () {
        // The timer only runs while activated, so the first spawn comes Rate seconds after
        // activation.
        timer = Rate;
	}
	
	// Update is called once per frame
	void Update () {
        if (Activated && Count > 0)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                timer = Rate;
                Transform spawned = Instantiate(Enemy, transform.position, Quaternion.identity);
                spawned.SendMessage("SetMovementPercentage", transform.forward * SpeedPercentage);
                spawned.LookAt(transform.position + transform.forward);
                Count--;
            }
        }
        
	}

    void TriggerActivate()
    {
        ActivateSpawner();
    }

    void ActivateSpawner()
    {
        Activated = true;
    }
}
