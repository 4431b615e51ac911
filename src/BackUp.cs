using UnityEngine;

/// <summary>
/// Pushes the enemy away from the target in the ground plane until the timer runs out: a Chase
/// the other way, its direction taken again on every tick.
/// </summary>
public class BackUp : Chase
{
    public BackUp (Transform target, float time) : base (target, time)
    {
    }

    protected override Vector3 Direction()
    {
        return -base.Direction ();
    }
}
