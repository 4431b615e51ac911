using UnityEngine;

/// <summary>
/// Pushes the enemy straight up or down until its height lies between MinHeight and MaxHeight, then
/// succeeds; it succeeds at once when already inside.
/// </summary>
public class MoveToHeight : Action
{
    private float MinHeight;
    private float MaxHeight;

    public MoveToHeight (float min, float max)
    {
        this.MinHeight = min;
        this.MaxHeight = max;
    }

    protected virtual float Height()
    {
        return controller.transform.position.y;
    }

    protected override AIResult Run()
    {
        float height = Height();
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
