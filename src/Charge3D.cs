using UnityEngine;

/// <summary>
/// Rushes along the direction to the target taken when the action starts, height included, so
/// flyers dive or climb at it; the push lasts until the timer runs out.
/// </summary>
public class Charge3D : Charge
{
    public Charge3D (Transform target, float time) : base (target, time)
    {
    }

    public Charge3D (Transform target, float time, float speed) : base (target, time, speed)
    {
    }

    protected override Vector3 Direction()
    {
        return (target.position - controller.transform.position).normalized;
    }
}
