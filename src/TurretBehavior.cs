/*
 * Drives a four-state cycle through TriggerState. UNTRIGGERED moves to TRIGGERING when the
 * distance and height checks pass. TRIGGERING plays Emerge, calls SetInvulnerability(false) and
 * moves to TRIGGERED. TRIGGERED aims GunObject and shoots until a distance check moves it to
 * UNTRIGGERING, which plays Hide, sets invulnerability back and returns to UNTRIGGERED. Each
 * selector branch is gated on one state through ConditionTrigger.
 */
using UnityEngine;

public class TurretBehavior : AIController
{
    public Transform DamageSource;
    public Transform GunObject;
    public float Range = 25f;
    public float HeightRange = 15f;
    public float BackUpDistance = 5.0f;
    public float MovementTime = 0.7f;

    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);

        // Starting untriggered makes the first branch the only one whose state condition can pass
        // at the start.
        State = TriggerState.UNTRIGGERED;

        Routine uberSelector = new Routine(RoutineType.SELECTOR);
        root.Add(uberSelector);
        uberSelector.Add(new SetTriggeredState(TriggerState.TRIGGERING), 
                                new ConditionTrigger(TriggerState.UNTRIGGERED), 
                                new CheckDistance(-1, Range), 
                                new CheckHeightRange(HeightRange));

        Routine triggeringIterator = new Routine(RoutineType.ITERATOR);
        uberSelector.Add(triggeringIterator, new ConditionTrigger(TriggerState.TRIGGERING));
        triggeringIterator.Add(new SetAnimation(0.4f, "Emerge"));
        triggeringIterator.Add(new SetInvulnerability(false, DamageSource));
        triggeringIterator.Add(new SetTriggeredState(TriggerState.TRIGGERED));

        Routine triggeredParalell = new Routine(RoutineType.PARALELL);
        uberSelector.Add(triggeredParalell, new ConditionTrigger(TriggerState.TRIGGERED));
        triggeredParalell.Add(new OrientGun(GunObject));
        triggeredParalell.Add(new ShootAtTarget());
        // The exit check uses Range + 20, which is 45 with the default 25, rather than the Range
        // used to enter.
        triggeredParalell.Add(new SetTriggeredState(TriggerState.UNTRIGGERING), new CheckDistance(Range + 20, -1));

        Routine untriggeringIterator = new Routine(RoutineType.ITERATOR);
        uberSelector.Add(untriggeringIterator, new ConditionTrigger(TriggerState.UNTRIGGERING));
        untriggeringIterator.Add(new SetAnimation(0.4f, "Hide"));
        untriggeringIterator.Add(new SetInvulnerability(true, DamageSource));
        untriggeringIterator.Add(new SetTriggeredState(TriggerState.UNTRIGGERED));
    }
}
