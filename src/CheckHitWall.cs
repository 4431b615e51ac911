/*
 * Turns the character's JustHitWall counter into a boolean: any positive value returns the
 * constructor's flag, and zero or less returns its inverse.
 */
using UnityEngine;

public class CheckHitWall : Condition {

    private bool targetState;

    public CheckHitWall(bool s) {
        targetState = s;
    }

    public override bool Check() {
        if (controller.character.JustHitWall > 0) {
            return targetState;
        } else {
            return !targetState;
        }
    }

    public override void Reset() {
        base.Reset();
    }
}
