/*
 * Copies the target's position plus its center offset into controller.TargetPoint and succeeds at
 * once; controller.target must be set.
 */
using UnityEngine;

public class SetTargetLocation : Action
{
    protected override AIResult Initialize ()
    {
        return base.Initialize ();
    }

    protected override AIResult Run ()
    {
        controller.TargetPoint = controller.target.transform.position + controller.target.GetCenterOffset ();
        return AIResult.SUCCESS;
    }

    protected override AIResult End ()
    {
        return base.End ();
    }
}
