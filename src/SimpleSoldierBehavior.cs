using UnityEngine;

/// <summary>
/// Soldier that turns, adjusts its distance for MovementTime, then aims at a chosen point and
/// shoots.
/// </summary>
public class SimpleSoldierBehavior : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine routine = new Routine(RoutineType.SEQUENCE);
        root.Add(routine);
        // Both conditions gate the whole sequence.
        routine.AddCondition(new CheckLineOfSight());
        routine.AddCondition(new CheckDistance(-1f, (float)this.MaxDistance));
        Routine routine2 = new Routine(RoutineType.SELECTOR);
        routine.Add(new TurnTowards(this.target.transform, 0.5f, 360f));
        // Movement is limited to MovementTime per cycle so the shot always follows.
        routine.Add(routine2, new TimerCondition(this.MovementTime));
        // Chases beyond MoveFurtherDistance and backs up within MoveCloserDistance; with the
        // defaults (3 and 10) both ranges overlap between 3 and 10.
        routine2.Add(new Chase(this.target.transform, 0.5f), new CheckDistance((float)this.MoveFurtherDistance, -1f));
        routine2.Add(new BackUp(this.target.transform, 0.5f), new CheckDistance(-1f, (float)this.MoveCloserDistance));
        // Picks the target point before the aim ratio and the shot that use it.
        routine.Add(new SetTargetLocation());
        routine.Add(new SetAimRatio());
        routine.Add(new ShootAtTargetPoint());
        routine.Add(new WaitUntilDoneAttacking());
    }

    public AudioClip ChargeSound;

    public int MaxDistance = 70;

    public int MoveFurtherDistance = 3;

    public int MoveCloserDistance = 10;

    public float MovementTime = 0.5f;
}
