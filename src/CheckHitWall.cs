using UnityEngine;

public class CheckHitWall : Condition {

    private bool targetState;

    public CheckHitWall(bool s) {
        targetState = s;
    }

    /// <summary>
    /// JustHitWall above 0 counts as a hit; the condition passes when that matches targetState.
    /// </summary>
    public override bool Check() {
        bool hit = true;

        if (controller.character.JustHitWall > 0) {
            return hit == targetState;
        } else {
            return !targetState;
        }
    }

    public override void Reset() {
        base.Reset();
    }
}
