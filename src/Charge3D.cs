using UnityEngine;

/// <summary>
/// Rushes along the direction to the target taken when the action starts, height included, so
/// flyers dive or climb at it; the push lasts until the timer runs out.
/// </summary>
public class Charge3D : Action
{
    private Vector3 direction;
    private Transform target;
    float SpeedModifier = 1;

    public Charge3D (Transform target, float time)
    {
        this.Timer = new Meter (time);
        this.target = target;
    }

    public Charge3D (Transform target, float time, float speed)
    {
        this.Timer = new Meter (time);
        this.target = target;
        this.SpeedModifier = speed;
    }

    protected override AIResult Initialize()
    {
        direction = (target.position - controller.transform.position).normalized;
        return base.Initialize ();
    }

    protected override AIResult Run()
    {
        if (base.Run () == AIResult.SUCCESS) {
            return AIResult.SUCCESS;
        }

        controller.gameObject.SendMessage ("AddForce", direction * SpeedModifier);
        return AIResult.INPROGRESS;
    }
}
