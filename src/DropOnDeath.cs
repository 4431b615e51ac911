using UnityEngine;

/// <summary>
/// Spawns one rolled item from Table when a Destruction message reaches this object.
/// </summary>
public class DropOnDeath : MonoBehaviour {


    public SpawnTable Table;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Destruction()
    {
        Transform choice = Table.Roll();
        // A null roll means nothing drops.
        if (choice != null)
        {
            // The drop appears one unit along the object's up axis, so it does not start inside
            // the object's pivot.
            Instantiate(choice, transform.position + transform.up, Quaternion.identity);
        }
    }
}
