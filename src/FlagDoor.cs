/*
 * Drives a door from global flags. GetActiveState combines ActivateFlags and DeactivateFlags.
 * Either Update follows that state every frame, or, with OpenWhenNear, the trigger callbacks open
 * and close the door as the player enters and leaves, but only while the state is active and no
 * cutscene runs. Opened records the door's current pose so sounds play only on a change.
 * ToggleCollisionObject lets a separate collider block or clear the way in step with the
 * animation.
 */
using UnityEngine;

/// <summary>
/// A door that opens and closes depending on a set of global flags, or when the player comes near.
/// </summary>
public class FlagDoor : InteractiveObject
{
    public GlobalFlag[] ActivateFlags;
    public GlobalFlag[] DeactivateFlags;

    public string OpenAnimation;
    public string OpenedAnimation = "Opened";
    public string CloseAnimation;
    public string ClosedAnimation = "Closed";

    public AudioClip OpenSound;
    public AudioClip CloseSound;

    public bool OpenWhenNear;
    public bool ToggleCollisionObject;
    public Transform CollisionObject;

    /// <summary>
    /// Compared against the active state in Update, so opening and closing run once per change
    /// instead of every frame.
    /// </summary>
    public bool Opened;

    // Use this for initialization
    public override void Start()
    {
        // Flag-driven doors jump straight to their resting pose without sound; near-opening doors
        // get no starting pose here.
        if (OpenWhenNear == false)
        {
            if (GetActiveState() == true)
            {
                if (ToggleCollisionObject)
                {
                    // CollisionObject must be assigned with a Collider whenever
                    // ToggleCollisionObject is on.
                    CollisionObject.gameObject.GetComponent<Collider>().enabled = false;
                }
                Opened = true;
                gameObject.GetComponentInChildren<Animator>().Play(OpenedAnimation);
            }
            else
            {
                gameObject.GetComponentInChildren<Animator>().Play(ClosedAnimation);
            }
        }
    }

    /// <summary>
    /// The override does nothing, so direct interaction never opens this door.
    /// </summary>
    public override void OnInteract(Character character)
    {

    }

    public override void Update()
    {
        if (OpenWhenNear == false)
        {
            if (GetActiveState() == true)
            {
                if (Opened == false)
                {
                    if (ToggleCollisionObject)
                    {
                        CollisionObject.gameObject.GetComponent<Collider>().enabled = false;
                    }
                    gameObject.GetComponentInChildren<Animator>().Play(OpenAnimation);

                    if (Opened == false)
                    {
                        if (OpenSound != null) GetComponent<AudioSource>().PlayOneShot(OpenSound);
                        Opened = true;
                    }
                }
            }
            else
            {
                if (Opened == true)
                {
                    if (ToggleCollisionObject)
                    {
                        CollisionObject.gameObject.GetComponent<Collider>().enabled = true;
                    }
                    gameObject.GetComponentInChildren<Animator>().Play(CloseAnimation);

                    if (Opened == true)
                    {
                        if (CloseSound != null) GetComponent<AudioSource>().PlayOneShot(CloseSound);
                        Opened = false;
                    }
                }
            }
        }

        // Runs in both modes, so an inactive door shows this hover text whatever its opening mode.
        if (GetActiveState() == false)
        {
            hoverText = "Locked Remotely";
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // The open animation replays on each entry, but Opened limits the sound to the first entry
        // after a close.
        if (OpenWhenNear == true && other.tag == "Player" && GameManager.InCutscene == false && GetActiveState() == true)
        {
            if (ToggleCollisionObject)
            {
                CollisionObject.gameObject.GetComponent<Collider>().enabled = false;
            }
            gameObject.GetComponentInChildren<Animator>().Play(OpenAnimation);

            if (Opened == false)
            {
                if (OpenSound != null) GetComponent<AudioSource>().PlayOneShot(OpenSound);
                Opened = true;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (OpenWhenNear == true && other.tag == "Player" && GameManager.InCutscene == false && GetActiveState() == true)
        {
            if (ToggleCollisionObject)
            {
                CollisionObject.gameObject.GetComponent<Collider>().enabled = true;
            }
            gameObject.GetComponentInChildren<Animator>().Play(CloseAnimation);

            if (Opened == true)
            {
                if (CloseSound != null) GetComponent<AudioSource>().PlayOneShot(CloseSound);
                Opened = false;
            }
        }
    }

    /// <summary>
    /// Returns true only when every activate flag is set and no deactivate flag is, and empty
    /// arrays leave it true. Example: activate {A, B} with A set and B clear gives false, and the
    /// deactivate check is skipped.
    /// </summary>
    public bool GetActiveState()
    {
        bool ActiveState = true;

        foreach (GlobalFlag flag in ActivateFlags)
        {
            if (GameManager.GetGlobalFlag(flag) == false)
            {
                ActiveState = false;
            }
        }

        if (ActiveState == true)
        {
            foreach (GlobalFlag flag in DeactivateFlags)
            {
                if (GameManager.GetGlobalFlag(flag) == true)
                {
                    ActiveState = false;
                }
            }
        }

        return ActiveState;
    }
}
