/*
 * Enables a configured array of scripts and an optional collider in one call; nothing in this
 * class ever disables them again.
 */
using UnityEngine;

public class ComponentManager : MonoBehaviour {

    public MonoBehaviour[] ComponentsToActivate;
    public Collider colliderToActivate;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ActivateComponents()
    {
        // Array entries are not null-checked, unlike the collider, so every slot must be assigned.
        foreach (var c in ComponentsToActivate)
        {
            c.enabled = true;
        }

        if (colliderToActivate != null)
        {
            colliderToActivate.enabled = true;
        }
    }
}
