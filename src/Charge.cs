using UnityEngine;

/// <summary>
/// Rushes along the level direction to the target taken when the action starts, so a target that
/// sidesteps is missed; the push lasts until the timer runs out and friction then stops the enemy.
/// </summary>
public class Charge : Action
{
    protected Vector3 direction;
    protected Transform target;
    float SpeedModifier = 1;

    public Charge (Transform target, float time)
    {
        this.Timer = new Meter (time);
        this.target = target;
    }

    public Charge (Transform target, float time, float speed)
    {
        this.Timer = new Meter (time);
        this.target = target;
        this.SpeedModifier = speed;
    }

    protected virtual Vector3 Direction()
    {
        return new Vector3 (target.position.x - controller.transform.position.x, 0, target.position.z - controller.transform.position.z).normalized;
    }

    protected override AIResult Initialize()
    {
        direction = Direction ();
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
