using UnityEngine;

/// <summary>
/// Pushes the enemy straight up or down until it is between MinHeight and MaxHeight above the
/// target, then succeeds; the band follows the target's height on every tick.
/// </summary>
public class MoveToRelativeHeight : MoveToHeight
{
    public MoveToRelativeHeight (float min, float max) : base (min, max)
    {
    }

    protected override float Height()
    {
        return controller.transform.position.y - controller.target.transform.position.y;
    }
}
