using UnityEngine;

/// <summary>
/// Spider that wakes on line of sight, then closes in and leaps at the target.
/// </summary>
public class SpiderBehavior : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine routine = new Routine(RoutineType.SEQUENCE);
        Routine routine2 = new Routine(RoutineType.SELECTOR);
        // A selector on root: the attack runs once TRIGGERED; before that, sight of the target
        // sets TRIGGERED.
        root.Add(routine2);
        routine2.Add(routine, new ConditionTrigger(TriggerState.TRIGGERED));
        routine2.Add(new SetTriggeredState(TriggerState.TRIGGERED), new CheckLineOfSight());
        // Line of sight gates the whole attack sequence.
        routine.AddCondition(new CheckLineOfSight());
        routine.Add(new TurnTowards(this.target.transform, 0.5f, 360f));
        routine.Add(new Chase(this.target.transform, 2f, 0.3f).AddParallelAction(new TurnTowards(this.target.transform, 0.25f, 360f)));
        routine.Add(new WaitUntilStopped());
        // Re-aims after stopping so the leap starts toward the target's current position.
        routine.Add(new TurnTowards(this.target.transform, 0.25f, 360f));
        // Footsteps stay bypassed from the jump until the landing stops.
        routine.Add(new BypassFootstepAction(true));
        routine.Add(new SetAnimation(0.5f, "JumpTelegraph"));
        routine.Add(new SetAnimation(0.1f, "Jump"));
        routine.Add(new Charge(this.target.transform, 0.5f, 2f));
        routine.Add(new WaitUntilStopped());
        routine.Add(new BypassFootstepAction(false));
    }

    public int MaxDistance = 70;
}
