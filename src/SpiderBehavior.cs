/*
 * Idle until the first sight of the target sets TRIGGERED. It then runs an attack sequence that
 * still needs sight: face the target, chase with an attached turn, stop and face it again. It then
 * telegraphs and jumps, charges, and waits to land.
 */
using UnityEngine;

public class SpiderBehavior : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine attackSequence = new Routine(RoutineType.SEQUENCE);
        Routine triggerSelector = new Routine(RoutineType.SELECTOR);
        // A selector on root: the attack runs once TRIGGERED; before that, sight of the target
        // sets TRIGGERED.
        root.Add(triggerSelector);
        triggerSelector.Add(attackSequence, new ConditionTrigger(TriggerState.TRIGGERED));
        triggerSelector.Add(new SetTriggeredState(TriggerState.TRIGGERED), new CheckLineOfSight());
        // The attack sequence has its own CheckLineOfSight, so after triggering, sight is still
        // required for it. Nothing in this tree sets the state back from TRIGGERED.
        attackSequence.AddCondition(new CheckLineOfSight());
        attackSequence.Add(new TurnTowards(this.target.transform, 0.5f, 360f));
        attackSequence.Add(new Chase(this.target.transform, 2f, 0.3f).AddParallelAction(new TurnTowards(this.target.transform, 0.25f, 360f)));
        attackSequence.Add(new WaitUntilStopped());
        attackSequence.Add(new TurnTowards(this.target.transform, 0.25f, 360f));
        // The footstep bypass is on from before the telegraph until after the landing
        // WaitUntilStopped.
        attackSequence.Add(new BypassFootstepAction(true));
        attackSequence.Add(new SetAnimation(0.5f, "JumpTelegraph"));
        attackSequence.Add(new SetAnimation(0.1f, "Jump"));
        // The charge is given 0.5 and 2 after the target transform.
        attackSequence.Add(new Charge(this.target.transform, 0.5f, 2f));
        attackSequence.Add(new WaitUntilStopped());
        attackSequence.Add(new BypassFootstepAction(false));
    }

    public int MaxDistance = 70;
}
