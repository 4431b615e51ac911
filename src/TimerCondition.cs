/*
 * Passes until a Meter, filled to Time at construction, has been drained by deltaTime on each
 * check. It drains only in frames where it is checked, and Reset refills it.
 */
using UnityEngine;

public class TimerCondition : Condition {

    private Meter Timer;

    public TimerCondition(float Time) {
        Timer = new Meter(Time);
        Timer.setToMax();
    }

    public override bool Check() {
        // A 1-second timer at 60 frames per second passes for about 60 consecutive checks.
        Timer.decrease(UnityEngine.Time.deltaTime);
        return !Timer.empty();
    }

    public override void Reset() {
        base.Reset();
        Timer.setToMax();
    }
}
