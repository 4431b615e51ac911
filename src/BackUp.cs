using UnityEngine;

/// <summary>
/// Pushes the enemy away from the target in the ground plane until the timer runs out; the
/// direction is taken again on every tick.
/// </summary>
public class BackUp : Action
{
    private Vector3 direction;
    private Transform target;

    public BackUp (Transform target, float time)
    {
        this.Timer = new Meter (time);
        this.target = target;
    }

    protected override AIResult Run()
    {
        if (base.Run () == AIResult.SUCCESS) {
            return AIResult.SUCCESS;
        }

        // Height is dropped so the push stays level.
        direction = new Vector3 (controller.transform.position.x - target.position.x, 0, controller.transform.position.z - target.position.z).normalized;
        controller.gameObject.SendMessage ("AddForce", direction);
        return AIResult.INPROGRESS;
    }
}
