/*
 * Keeps a gate shut until no object tagged Enemy remains in the scene, then opens it once and
 * records that in the object's persistent flag. On later loads a stored ON flag opens it at once,
 * without the sound.
 */
using UnityEngine;

public class EnemyGate : InteractiveObject
{
    public AIController Target;

    public AudioClip OpenSound;

    public string OpenAnimation = "Open";
    public string OpenedAnimation = "Opened";
    public string CloseAnimation = "Close";
    public string ClosedAnimation = "Closed";

    public override void Start()
    {
        base.Start();

        if (GetPersistantObject() == FLAGSTATE.ON)
        {
            GetComponent<Collider>().enabled = false;

            GetComponentInChildren<Animator>().Play(OpenedAnimation);

            // Removing only this component stops further Update calls while the opened gate stays
            // in place.
            Destroy(this);
        }
        else
        {
            GetComponent<Collider>().enabled = true;
            GetComponentInChildren<Animator>().Play(CloseAnimation);
        }
    }

    public override void Update()
    {
        base.Update();

        if (!CheckForEnemies())
        {
            GetComponent<Collider>().enabled = false;
            GetComponentInChildren<Animator>().Play(OpenAnimation);
            GetComponent<AudioSource>().PlayOneShot(OpenSound);

            SetPersistantObject(true);

            Destroy(this);
        }
    }

    public bool CheckForEnemies()
    {
        // Searches the whole scene by tag on every call, and Update makes this call each frame.
        if(GameObject.FindGameObjectsWithTag("Enemy").Length > 0)
        {
            return true;
        }

        return false;
    }
}
