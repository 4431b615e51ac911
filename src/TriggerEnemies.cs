/*
 * On the player's first entry, sends TriggerActivate to every non-null object in Enemies, then
 * sets activated so later entries do nothing.
 */
using UnityEngine;

public class TriggerEnemies : MonoBehaviour {

    public bool activated = false;
    public Transform[] Enemies;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && !activated)
        {
            foreach(Transform t in Enemies)
            {
                // The null check skips entries already destroyed or left empty.
                if(t != null)
                {
                    t.gameObject.SendMessage("TriggerActivate");
                }
            }
            activated = true;
        }
    }
}
