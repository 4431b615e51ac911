/// <summary>
/// Enemy that telegraphs and then charges for ChargeTime while it can see the target.
/// </summary>
public class ChargeBeast : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine routine = new Routine(RoutineType.SEQUENCE);
        root.Add(routine);
        // Only line of sight gates this tree; there is no distance limit.
        routine.AddCondition(new CheckLineOfSight());
        routine.Add(new SetAnimation(0.25f, "Jump"));
        routine.Add(new TurnTowards(this.target.transform, 0.5f, 360f));
        // Short pause after aiming before the run telegraph starts.
        routine.Add(new Timer(0.3f));
        routine.Add(new SetAnimation(0.5f, "RunTelegraph"));
        routine.Add(new Charge(this.target.transform, this.ChargeTime));
        routine.Add(new WaitUntilStopped());
    }

    public float ChargeTime = 3f;
}
