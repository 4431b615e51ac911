/// <summary>
/// Flyer that rises when it spots the target, then chases at height and makes charges.
/// </summary>
public class FlyAndCharge : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine routine = new Routine(RoutineType.SELECTOR);
        Routine routine2 = new Routine(RoutineType.SELECTOR);
        root.Add(routine2);
        Routine routine3 = new Routine(RoutineType.PARALELL);
        // Untriggered state: becomes TRIGGERING only when within ActiveDistance and in sight.
        routine2.Add(routine3, new ConditionTrigger(TriggerState.UNTRIGGERED));
        routine3.Add(new SetTriggeredState(TriggerState.TRIGGERING), new Condition[]
        {
            new CheckDistance(-1f, this.ActiveDistance),
            new CheckLineOfSight()
        });
        Routine routine4 = new Routine(RoutineType.ITERATOR);
        // Rise to a height between RelHeightMin and RelHeightMax, then mark as TRIGGERED.
        routine2.Add(routine4, new ConditionTrigger(TriggerState.TRIGGERING));
        routine4.Add(new SetAnimation(0.1f, "Fly"));
        routine4.Add(new MoveToRelativeHeight(this.RelHeightMin, this.RelHeightMax));
        routine4.Add(new SetTriggeredState(TriggerState.TRIGGERED));
        routine2.Add(routine);
        Routine routine5 = new Routine(RoutineType.ITERATOR);
        Routine routine6 = new Routine(RoutineType.PARALELL);
        // The upper bound is ActiveDistance plus 20 (220 by default), so a chase that drifts a bit
        // beyond the wake-up range continues.
        routine.Add(routine6, new Condition[]
        {
            new CheckDistance(this.ComeCloserDistance, this.ActiveDistance + 20f),
            new CheckLineOfSight()
        });
        routine6.Add(new Chase(this.target.transform, 1f));
        routine6.Add(new TurnTowards(this.target.transform, 0.5f, 200f));
        routine6.Add(new MoveToRelativeHeight(this.RelHeightMin, this.RelHeightMax));
        // Within ComeCloserDistance it hovers, aims for 1.5 seconds, then telegraphs and charges.
        routine.Add(routine5, new CheckDistance(-1f, this.ComeCloserDistance));
        Routine routine7 = new Routine(RoutineType.PARALELL);
        Routine routine8 = new Routine(RoutineType.SEQUENCE);
        routine5.Add(routine7, new TimerCondition(1.5f));
        routine7.Add(new TurnTowards(this.target.transform, 0.5f, 200f));
        routine7.Add(new MoveToRelativeHeight(this.RelHeightMin, this.RelHeightMax));
        routine5.Add(routine8);
        routine8.Add(new SetAnimation(0.2f, "ChargeTelegraph"));
        routine8.Add(new SetAnimation(0.1f, "Charge"));
        routine8.Add(new TurnTowards(this.target.transform, 0.2f, 400f));
        routine8.Add(new Charge3D(this.target.transform, 1f, 2f));
        routine8.Add(new WaitUntilStopped());
    }

    public float StrafeTime;

    public float ComeCloserDistance = 50f;

    public float GetFurtherDistance = 10f;

    public float ActiveDistance = 200f;

    public float RelHeightMin = 15f;

    public float RelHeightMax = 30f;
}
