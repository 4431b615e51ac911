/// <summary>
/// Adds one sequence gated only on line of sight. It plays "Jump", turns toward the target for half
/// a second and pauses 0.3 seconds. It then plays "RunTelegraph", charges at the target for
/// ChargeTime (default 3) and waits until stopped.
/// </summary>
public class ChargeBeast : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine chargeSequence = new Routine(RoutineType.SEQUENCE);
        root.Add(chargeSequence);
        chargeSequence.AddCondition(new CheckLineOfSight());
        chargeSequence.Add(new SetAnimation(0.25f, "Jump"));
        chargeSequence.Add(new TurnTowards(this.target.transform, 0.5f, 360f));
        chargeSequence.Add(new Timer(0.3f));
        chargeSequence.Add(new SetAnimation(0.5f, "RunTelegraph"));
        // Only the target and ChargeTime are passed to Charge here, with no third argument.
        chargeSequence.Add(new Charge(this.target.transform, this.ChargeTime));
        chargeSequence.Add(new WaitUntilStopped());
    }

    public float ChargeTime = 3f;
}
