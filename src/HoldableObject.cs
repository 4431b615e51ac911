using UnityEngine;

/// <summary>
/// An object a character picks up, holds at its grab point and throws
/// </summary>
public class HoldableObject : InteractiveObject
{
    /// <summary>
    /// picked up: the character holds this at its GrabPoint plus GrabOffset
    /// </summary>
    public override void OnInteract(Character character)
    {
        base.OnInteract(character);

        character.SetHolding(transform);
        GetComponent<Rigidbody>().isKinematic = true;
        transform.SetParent(character.GrabPoint);
        transform.localPosition = character.GrabOffset;
    }

    /// <summary>
    /// thrown: this leaves the hand and flies off with the given velocity
    /// </summary>
    public void MakeProjectile(Vector3 velocity)
    {
        transform.SetParent(null);
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().velocity = velocity;
    }
}
