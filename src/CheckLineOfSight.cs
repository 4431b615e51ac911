/*
 * Defers to AIController.checkLineOfSight, so the controller's sight layers and maximum distance
 * apply.
 */
using UnityEngine;

public class CheckLineOfSight : Condition {
    public CheckLineOfSight() {

    }

    public override bool Check() {
        return controller.checkLineOfSight();
    }

    public override void Reset() {
        base.Reset();
    }
}
