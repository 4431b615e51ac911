/*
 * Waits the given number of seconds through Action's countdown, then succeeds.
 */
using UnityEngine;

public class Timer : Action
{
    private Transform target;

    public Timer (float time)
    {
        this.Timer = new Meter (time);
    }
}
