/*
 * Drives a four-state loop through one selector. UNTRIGGERED moves to TRIGGERING when within Range
 * and in sight. TRIGGERING emerges, clears invulnerability on DamageSource and sets TRIGGERED.
 * TRIGGERED turns toward and shoots at Player.instance until a farther distance check sets
 * UNTRIGGERING. UNTRIGGERING waits for the attack, hides, restores invulnerability and returns to
 * UNTRIGGERED.
 */
using System;
using UnityEngine;

public class GroundlerBehavior : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        // State starts as UNTRIGGERED whenever the tree is built, so only the first branch's
        // ConditionTrigger matches at first.
        this.State = TriggerState.UNTRIGGERED;
        Routine stateSelector = new Routine(RoutineType.SELECTOR);
        root.Add(stateSelector);
        // This branch carries three conditions at once: state UNTRIGGERED, CheckDistance with
        // Range (default 25) as the upper argument, and line of sight.
        stateSelector.Add(new SetTriggeredState(TriggerState.TRIGGERING),
            new ConditionTrigger(TriggerState.UNTRIGGERED),
            new CheckDistance(-1f, this.Range),
            new CheckLineOfSight());
        Routine triggering = new Routine(RoutineType.ITERATOR);
        stateSelector.Add(triggering, new ConditionTrigger(TriggerState.TRIGGERING));
        triggering.Add(new SetAnimation(0.4f, "Emerge"));
        triggering.Add(new SetInvulnerability(false, this.DamageSource));
        triggering.Add(new SetTriggeredState(TriggerState.TRIGGERED));
        Routine triggered = new Routine(RoutineType.PARALELL);
        stateSelector.Add(triggered, new ConditionTrigger(TriggerState.TRIGGERED));
        triggered.Add(new TurnTowards(Player.instance, 1.5f, 180f));
        triggered.Add(new ShootAtTarget());
        // The exit check's lower argument is Range + 20, i.e. 25 + 20 = 45 by default, which
        // leaves a gap between the entry bound and the exit bound.
        triggered.Add(new SetTriggeredState(TriggerState.UNTRIGGERING), new CheckDistance(this.Range + 20f, -1f));
        Routine untriggering = new Routine(RoutineType.ITERATOR);
        stateSelector.Add(untriggering, new ConditionTrigger(TriggerState.UNTRIGGERING));
        // WaitUntilDoneAttacking comes before "Hide" and before invulnerability is set again, so a
        // shot in progress ends while DamageSource is still vulnerable.
        untriggering.Add(new WaitUntilDoneAttacking());
        untriggering.Add(new SetAnimation(0.4f, "Hide"));
        untriggering.Add(new SetInvulnerability(true, this.DamageSource));
        untriggering.Add(new SetTriggeredState(TriggerState.UNTRIGGERED));
    }

    public Transform DamageSource;

    public float Range = 25f;

    public float BackUpDistance = 5f;

    public float MovementTime = 0.7f;
}
