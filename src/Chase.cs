using UnityEngine;

/// <summary>
/// Pushes the enemy toward the target in the ground plane until the timer runs out: a Charge whose
/// direction is taken again on every tick, so the push follows a moving target.
/// </summary>
public class Chase : Charge
{
    public Chase (Transform target, float time) : base (target, time)
    {
    }

    public Chase (Transform target, float time, float speed) : base (target, time, speed)
    {
    }

    protected override AIResult Run()
    {
        direction = Direction ();
        return base.Run ();
    }
}
