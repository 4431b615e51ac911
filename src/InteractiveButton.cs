using UnityEngine;

/// <summary>
/// An interactive object that passes its interactions on to a target object.
/// </summary>
public class InteractiveButton : InteractiveObject
{
    public InteractiveObject target;

    public override void OnInteract(Character character)
    {
        target.OnInteract(character);
    }

    public override void OnInteract()
    {
        target.OnInteract();
    }
}
