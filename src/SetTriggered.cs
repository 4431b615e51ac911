/*
 * Puts the controller into TriggerState.TRIGGERED and succeeds in the same tick, so a surrounding
 * sequence moves straight on.
 */
using UnityEngine;

public class SetTriggered : Action
{
    private float direction;
    private Transform target;

    protected override AIResult Initialize()
    {
        return base.Initialize();
    }

    protected override AIResult Run()
    {
        controller.State = TriggerState.TRIGGERED;
        return AIResult.SUCCESS;
    }

    protected override AIResult End()
    {
        return base.End();
    }
}
