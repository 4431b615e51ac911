/*
 * Passes when the controller's TriggerState equals the state given at construction; the trees use
 * it to choose their UNTRIGGERED, TRIGGERING and TRIGGERED branches.
 */
using UnityEngine;

public class ConditionTrigger : Condition {

    private Meter Time;
    private TriggerState state;

    public ConditionTrigger(TriggerState state) {
        this.state = state;
    }

    public override bool Check() {
        return(controller.State == state);
    }

}
