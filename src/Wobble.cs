/*
 * Sends Wobble with 1 to the controller's object each time the action starts, then stays in
 * progress until the countdown set in the constructor empties.
 */
using UnityEngine;

public class Wobble : Action
{
    private float direction;

    private Transform target;

    public Wobble (float time)
    {
        this.Timer = new Meter (time);
    }

    protected override AIResult Initialize()
    {
        controller.SendMessage ("Wobble", 1f);
        return base.Initialize();
    }

    protected override AIResult Run()
    {
        if (base.Run () == AIResult.SUCCESS) {
            return AIResult.SUCCESS;
        } else {
            return AIResult.INPROGRESS;
        }
    }

    protected override AIResult End()
    {
        return base.End();
    }


}
