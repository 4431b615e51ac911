/*
 * Tests each frame whether the player's position lies inside this object's collider bounds and
 * turns that into Enter, Stay and Leave calls for subclasses to override. The first frame inside
 * calls Enter, later frames inside call Stay, and the first frame outside calls Leave.
 */
using UnityEngine;

public class CenterPointTrigger : MonoBehaviour {

    public bool InTrigger = false;
    public Collider box;

	// Use this for initialization
	void Start () {
        box = GetComponent<Collider>();
	}
	
	// Update is called once per frame
	void Update () {
        // bounds is the collider's axis-aligned box, so a rotated collider reacts over a larger
        // area than its shape.
        if (box.bounds.Contains(Player.instance.transform.position))
        {
            if (!InTrigger)
            {
                Enter();
                InTrigger = true;
            }
            else
            {
                Stay();
            }
        }
        else
        {
            if (InTrigger)
            {
                Leave();
                InTrigger = false;
            }
        }
	}

    virtual public void Enter()
    {
    }
    virtual public void Leave()
    {
    }
    virtual public void Stay()
    {
    }
}
