/// <summary>
/// Adds a sequence gated on line of sight. A selector picks Chase, BackUp or an unguarded Strafe,
/// each lasting one second. Its guards are built from ComeCloserDistance (default 25) and
/// BackUpDistance (default 5). The wait and the shot that follow each carry
/// CheckDistance(BackUpDistance, ComeCloserDistance), so they can only match inside that pair of
/// values.
/// </summary>
public class EnemySoldier : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine sequence = new Routine(RoutineType.SEQUENCE);
        root.Add(sequence, new CheckLineOfSight());
        Routine movementSelector = new Routine(RoutineType.SELECTOR);
        sequence.Add(movementSelector);
        movementSelector.Add(new Chase(this.target.transform, 1f), new CheckDistance(this.ComeCloserDistance, -1f));
        movementSelector.Add(new BackUp(this.target.transform, 1f), new CheckDistance(-1f, this.BackUpDistance));
        movementSelector.Add(new Strafe(this.target.transform, 1f));
        sequence.Add(new WaitUntilStopped(), new CheckDistance(this.BackUpDistance, this.ComeCloserDistance));
        sequence.Add(new ShootAtTarget(), new CheckDistance(this.BackUpDistance, this.ComeCloserDistance));
    }

    public float ComeCloserDistance = 25f;

    public float BackUpDistance = 5f;
}
