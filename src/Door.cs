using UnityEngine;

/// <summary>
/// A door that opens when interacted with and remembers its opened state.
/// </summary>
public class Door : InteractiveObject
{

    // Use this for initialization
    public override void Start()
    {
        base.Start();

        // A door already opened in an earlier visit starts open, with no collider or renderer.
        if (GetPersistantObject() == FLAGSTATE.ON)
        {
            GetComponent<Collider>().enabled = false;
            GetComponent<Renderer>().enabled = false;
            GetComponentInChildren<Animator>().Play("OpenIn");
        }
    }

    public override void OnInteract()
    {
        base.OnInteract();
        GetComponent<Collider>().enabled = false;
        GetComponent<Renderer>().enabled = false;
        GetComponentInChildren<Animator>().Play("OpenIn");
        // Persisting the open state is what lets Start skip straight to the open look next time.
        SetPersistantObject(true);
    }
}

public enum DoorType {
	UNLOCKED,
	RED,
	GREEN,
	PURPLE,
	MONSTER
}
public enum DIRECTIONS {FORWARD, BACKWARD, LEFT, RIGHT }
