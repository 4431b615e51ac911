using UnityEngine;

/// <summary>
/// Pushes the enemy at full speed forward, backward, left or right of its current facing until the
/// timer runs out.
/// </summary>
public class MoveDir : Action
{
    private Vector2 direction;

    public MoveDir (DIRECTIONS dir, float time)
    {
        this.Timer = new Meter (time);
        switch (dir) {
            case DIRECTIONS.FORWARD:
                direction = new Vector2 (0, 1);
                break;
            case DIRECTIONS.BACKWARD:
                direction = new Vector2 (0, -1);
                break;
            case DIRECTIONS.LEFT:
                direction = new Vector2 (-1, 0);
                break;
            case DIRECTIONS.RIGHT:
                direction = new Vector2 (1, 0);
                break;
        }
    }

    protected override AIResult Run()
    {
        if (base.Run () == AIResult.SUCCESS) {
            return AIResult.SUCCESS;
        }

        // Taken from the current facing on every tick.
        controller.gameObject.SendMessage ("AddForce", controller.transform.right * direction.x + controller.transform.forward * direction.y);
        return AIResult.INPROGRESS;
    }
}
