using UnityEngine;

/// <summary>
/// PowerUp acts a lot like an item, and has pickable variations that will increase stats for the player
/// </summary>
public class PowerUp : InteractiveObject
{
    public POWERUPTYPE Type;

    public AudioClip PickUpSound;
    public Transform PickUpEffect;

    public float Amount = 1;

    /// <summary>
    /// Only passes interaction to the base here.
    /// </summary>
    public override void OnInteract(Character character)
    {
        base.OnInteract(character);
    }
}
