/*
 * Waits StartDelay seconds, marks itself TRIGGERED, then repeatedly charges the target for
 * ChargeTime and pauses for PauseTime.
 */
using UnityEngine;

public class BossHand : AIController {

    public float ChargeTime = 1.0f;
    public float PauseTime = 3.0f;
    /// <summary>
    /// Hides AIController.StartDelay: this value sets the Timer below, while the inherited field
    /// still drives the countdown in Update.
    /// </summary>
    public float StartDelay = 1.0f;

    public BossHand() {

    }

    public override void BuildBehaviorTree(Routine root) {
        base.BuildBehaviorTree(root);


        Routine Selector = new Routine(RoutineType.SELECTOR);
        Routine WaitForStart = new Routine(RoutineType.ITERATOR);
        Routine Attack = new Routine(RoutineType.ITERATOR);

        root.Add(Selector);

        Selector.Add(Attack, new ConditionTrigger(TriggerState.TRIGGERED));
        Selector.Add(WaitForStart);

        WaitForStart.Add(new Timer(StartDelay));
        WaitForStart.Add(new SetTriggeredState(TriggerState.TRIGGERED));

        Attack.Add(new Charge(target.transform, ChargeTime));
        Attack.Add(new Timer(PauseTime));
    }
}
