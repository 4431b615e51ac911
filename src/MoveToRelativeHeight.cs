using UnityEngine;

/// <summary>
/// Pushes the enemy straight up or down until it is between MinHeight and MaxHeight above the
/// target, then succeeds; the band follows the target's height on every tick.
/// </summary>
public class MoveToRelativeHeight : Action
{
    private float MinHeight;
    private float MaxHeight;

    public MoveToRelativeHeight (float min, float max)
    {
        this.MinHeight = min;
        this.MaxHeight = max;
    }

    protected override AIResult Run()
    {
        float height = controller.transform.position.y - controller.target.transform.position.y;
        if (height < MinHeight) {
            controller.gameObject.SendMessage ("AddForce", Vector3.up);
        } else if (height > MaxHeight) {
            controller.gameObject.SendMessage ("AddForce", Vector3.down);
        } else {
            return AIResult.SUCCESS;
        }
        return AIResult.INPROGRESS;
    }
}
