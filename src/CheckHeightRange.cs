/*
 * Passes when the target's height lies strictly within HeightRange above or below the
 * controller's.
 */
using UnityEngine;

public class CheckHeightRange : Condition {

    private Transform target;
    private float HeightRange = -1;

    public CheckHeightRange(float HeightRange) {
        this.HeightRange = HeightRange;
    }

    public override bool Check() {
        target = controller.target.transform;

        // With a range of 2 and own y of 5, a target at y 4 passes and one at 3 or 7 fails; a
        // negative range can never pass.
        if(target.position.y < controller.transform.position.y + HeightRange) {
            if (target.position.y > controller.transform.position.y - HeightRange) {
                return true;
            }
        }

        return false;
    }

    public override void Reset() {
        base.Reset();
    }
}
