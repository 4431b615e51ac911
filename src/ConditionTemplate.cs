/*
 * Condition with no behavior of its own: Check and Reset both defer to the Condition base.
 */
using UnityEngine;

public class ConditionTemplate : Condition {

    public ConditionTemplate() {

    }

    public override bool Check() {
        return base.Check();
    }

    public override void Reset() {
        base.Reset();
    }
}
