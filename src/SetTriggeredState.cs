/*
 * Puts the controller into the TriggerState given at construction and succeeds in the same tick;
 * SetTriggered does the same with TRIGGERED fixed.
 */
using UnityEngine;

public class SetTriggeredState : Action
{
    private float direction;
    private Transform target;
    private TriggerState state;

    public SetTriggeredState (TriggerState state)
    {
        this.state = state;
    }   

    protected override AIResult Initialize()
    {
        return base.Initialize();
    }

    protected override AIResult Run()
    {
        controller.State = state;
        return AIResult.SUCCESS;
    }

    protected override AIResult End()
    {
        return base.End();
    }
}
