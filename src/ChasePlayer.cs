using UnityEngine;

/// <summary>
/// Enemy that chases the target, optionally playing a start animation once first.
/// </summary>
public class ChasePlayer : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine routine = new Routine(RoutineType.SELECTOR);
        Routine routine2 = new Routine(RoutineType.SEQUENCE);
        // TriggerBehavior is built on every call; its start-animation steps are added only when
        // HasStartAnim is set.
        this.TriggerBehavior = new Routine(RoutineType.ITERATOR);
        root.Add(routine);
        if (this.HasStartAnim)
        {
            // Runs while untriggered; setting TRIGGERED at its end lets the chase branch take
            // over.
            routine.Add(this.TriggerBehavior, new ConditionTrigger(TriggerState.UNTRIGGERED));
            this.TriggerBehavior.Add(new SetAnimation(2.5f, this.StartAnim));
            this.TriggerBehavior.Add(new SetTriggeredState(TriggerState.TRIGGERED));
        }
        routine.Add(routine2);
        // The chase only runs with sight of the target within MaxDistance.
        routine2.AddCondition(new CheckLineOfSight());
        routine2.AddCondition(new CheckDistance(-1f, (float)this.MaxDistance));
        routine2.Add(new TurnTowards(this.target.transform, 0.5f, 360f));
        routine2.Add(new Chase(this.target.transform, 2f, 1f).AddParallelAction(new TurnTowards(this.target.transform, 0.25f, 360f)));
    }

    public AudioClip ChargeSound;

    public bool HasStartAnim;

    public int MaxDistance = 70;

    public string StartAnim = "Emerge";
}
