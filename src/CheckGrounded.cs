/*
 * Passes when the Character's isGrounded flag equals the value given at construction, so
 * CheckGrounded(false) passes while airborne.
 */
using UnityEngine;

public class CheckGrounded : Condition {

    private bool val;

    public CheckGrounded(bool val) {
        this.val = val;
    }

    public override bool Check() {
        return controller.gameObject.GetComponent<Character>().isGrounded == val;
    }

    public override void Reset() {
        base.Reset();
    }
}
