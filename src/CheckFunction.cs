/*
 * Condition whose result is whatever the supplied callback returns, evaluated fresh on each check.
 */
using UnityEngine;

public class CheckFunction : Condition {


    public delegate bool CallbackFunction();
    protected CallbackFunction callback;

    public CheckFunction(CallbackFunction function) {
        callback = function;
    }

    public override bool Check() {
        return callback();
    }

    public override void Reset() {
        base.Reset();
    }
}
