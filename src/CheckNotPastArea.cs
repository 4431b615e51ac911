/*
 * Checks only the back bound of the area: passes while the target's z is below AOIBack, even when
 * it is also below AOIForward.
 */
using UnityEngine;

public class CheckNotPastArea : Condition {

    public CheckNotPastArea() {

    }

    public override bool Check() {
        if(controller.target.transform.position.z < controller.AOIBack) {
            return true;
        }
        return false;
    }

    public override void Reset() {
        base.Reset();
    }
}
