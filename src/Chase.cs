using UnityEngine;

/// <summary>
/// Pushes the enemy toward the target in the ground plane until the timer runs out; the direction
/// is taken again on every tick, so the push follows a moving target.
/// </summary>
public class Chase : Action
{
    private Vector3 direction;
    private Transform target;
    float SpeedModifier = 1;

    public Chase (Transform target, float time)
    {
        this.Timer = new Meter (time);
        this.target = target;
    }

    public Chase (Transform target, float time, float speed)
    {
        this.Timer = new Meter (time);
        this.target = target;
        this.SpeedModifier = speed;
    }

    // Height is dropped so the push stays level.
    protected virtual Vector3 Direction()
    {
        return new Vector3 (target.position.x - controller.transform.position.x, 0, target.position.z - controller.transform.position.z).normalized;
    }

    protected override AIResult Run()
    {
        if (base.Run () == AIResult.SUCCESS) {
            return AIResult.SUCCESS;
        }

        // The speed modifier scales the speed cap as in Strafe.
        direction = Direction ();
        controller.gameObject.SendMessage ("AddForce", direction * SpeedModifier);
        return AIResult.INPROGRESS;
    }
}
