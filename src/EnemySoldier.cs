/// <summary>
/// Soldier that positions itself by distance bands and shoots while it can see the target.
/// </summary>
public class EnemySoldier : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine routine = new Routine(RoutineType.SEQUENCE);
        // Line of sight gates every step of this sequence.
        root.Add(routine, new CheckLineOfSight());
        Routine routine2 = new Routine(RoutineType.SELECTOR);
        routine.Add(routine2);
        // Chase beyond ComeCloserDistance, back up within BackUpDistance, otherwise strafe.
        routine2.Add(new Chase(this.target.transform, 1f), new CheckDistance(this.ComeCloserDistance, -1f));
        routine2.Add(new BackUp(this.target.transform, 1f), new CheckDistance(-1f, this.BackUpDistance));
        routine2.Add(new Strafe(this.target.transform, 1f));
        // Stopping and shooting happen only inside the band between BackUpDistance and
        // ComeCloserDistance.
        routine.Add(new WaitUntilStopped(), new CheckDistance(this.BackUpDistance, this.ComeCloserDistance));
        routine.Add(new ShootAtTarget(), new CheckDistance(this.BackUpDistance, this.ComeCloserDistance));
    }

    public float ComeCloserDistance = 25f;

    public float BackUpDistance = 5f;
}
