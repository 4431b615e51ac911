/*
 * Counts Timer down by the frame time each tick and succeeds once it is empty; a Timer whose
 * baseValue is not above zero keeps the action in progress.
 */
using UnityEngine;

public class Action : AIComponent
{
    public Meter Timer = new Meter(0.0f);
    protected override AIResult Run()
    {
        if(Timer.baseValue > 0)
        {
            Timer.decrease(Time.deltaTime);
            if(Timer.empty())
            {
                return AIResult.SUCCESS;
            }
        }
        return AIResult.INPROGRESS;
    }

    protected override AIResult End()
    {
        Timer.setToMax();
        return AIResult.SUCCESS;
    }
}
