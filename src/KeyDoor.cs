/*
 * Opens a door for a character holding at least keyCount keys at slot KeyIndex of its keys array,
 * optionally spending them. The opened state goes into the persistent flag so Start reopens the
 * door on later loads.
 */
using UnityEngine;

/// <summary>
/// A door that opens when the character holds enough keys of a given kind, and remembers its opened state.
/// </summary>
public class KeyDoor : InteractiveObject
{
    public int keyCount;
    public int KeyIndex;


    public bool ConsumeKeys;

    public string OpenAnimation;

    public AudioClip OpenSound;

    // Use this for initialization
    public override void Start()
    {
        base.Start();

        if (GetPersistantObject() == FLAGSTATE.ON)
        {
            GetComponent<Collider>().enabled = false;
            GetComponentInChildren<Animator>().Play(OpenAnimation);
        }
    }

    public override void OnInteract(Character character)
    {
        base.OnInteract(character);
        // KeyIndex must be a valid index into the character's keys array.
        if (character.keys[KeyIndex] >= keyCount)
        {
            GetComponent<Collider>().enabled = false;
            GetComponentInChildren<Animator>().Play(OpenAnimation);
            GetComponent<AudioSource>().PlayOneShot(OpenSound);

            if (ConsumeKeys)
            {
                // Example: with 5 keys held, keyCount 3 and ConsumeKeys on, 2 keys remain.
                character.keys[KeyIndex] -= keyCount;
            }
            SetPersistantObject(true);

            GetComponentInChildren<Animator>().Play(OpenAnimation);
        }
    }
    public override void Update()
    {
        base.Update();

        // The hover text follows the player's keys every frame, not the keys of whoever interacts.
        if (Player.instance.gameObject.GetComponent<Character>().keys[KeyIndex] >= keyCount)
        {
            hoverText = "Press E to Unlock";
        }
        else
            hoverText = "Locked";
    }
}
