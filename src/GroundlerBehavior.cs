using System;
using UnityEngine;

/// <summary>
/// Emerges to turn and shoot at the player within Range, and hides again when the player moves
/// away.
/// </summary>
public class GroundlerBehavior : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        // Starts hidden and untriggered.
        this.State = TriggerState.UNTRIGGERED;
        Routine routine = new Routine(RoutineType.SELECTOR);
        root.Add(routine);
        // Requires being untriggered as well as in range and in sight, so it cannot wake again
        // during the other states.
        routine.Add(new SetTriggeredState(TriggerState.TRIGGERING), new Condition[]
        {
            new ConditionTrigger(TriggerState.UNTRIGGERED),
            new CheckDistance(-1f, this.Range),
            new CheckLineOfSight()
        });
        Routine routine2 = new Routine(RoutineType.ITERATOR);
        routine.Add(routine2, new ConditionTrigger(TriggerState.TRIGGERING));
        routine2.Add(new SetAnimation(0.4f, "Emerge"));
        // It is made vulnerable only after emerging, and invulnerable again after hiding.
        routine2.Add(new SetInvulnerability(false, this.DamageSource));
        routine2.Add(new SetTriggeredState(TriggerState.TRIGGERED));
        Routine routine3 = new Routine(RoutineType.PARALELL);
        routine.Add(routine3, new ConditionTrigger(TriggerState.TRIGGERED));
        routine3.Add(new TurnTowards(Player.instance, 1.5f, 180f));
        routine3.Add(new ShootAtTarget());
        // It hides beyond Range plus 20 (45 by default); the gap keeps it from flickering at the
        // edge of Range.
        routine3.Add(new SetTriggeredState(TriggerState.UNTRIGGERING), new CheckDistance(this.Range + 20f, -1f));
        Routine composite = new Routine(RoutineType.ITERATOR);
        routine.Add(composite, new ConditionTrigger(TriggerState.UNTRIGGERING));
        // It waits for any attack to finish before hiding.
        composite.Add(new WaitUntilDoneAttacking());
        composite.Add(new SetAnimation(0.4f, "Hide"));
        composite.Add(new SetInvulnerability(true, this.DamageSource));
        composite.Add(new SetTriggeredState(TriggerState.UNTRIGGERED));
    }

    public Transform DamageSource;

    public float Range = 25f;

    public float BackUpDistance = 5f;

    public float MovementTime = 0.7f;
}
