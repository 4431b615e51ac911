using UnityEngine;

/// <summary>
/// Pushes the enemy in its own frame until the timer runs out: x goes along its right and y along
/// its forward, and the length of the vector scales the speed cap, so (0, 0.3) drifts forward at
/// 0.3 of full speed.
/// </summary>
public class MoveDirectionAction : Action
{
    private Vector2 direction;

    public MoveDirectionAction (Vector2 direction, float time)
    {
        this.Timer = new Meter (time);
        this.direction = direction;
    }

    protected override AIResult Run()
    {
        if (base.Run () == AIResult.SUCCESS) {
            return AIResult.SUCCESS;
        }

        // Taken from the current facing on every tick, since turning actions often run beside
        // this one.
        controller.gameObject.SendMessage ("AddForce", controller.transform.right * direction.x + controller.transform.forward * direction.y);
        return AIResult.INPROGRESS;
    }
}
