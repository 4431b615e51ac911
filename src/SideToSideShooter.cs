using UnityEngine;

/// <summary>
/// Flyer that keeps a middle distance from the target and shoots between sideways moves.
/// </summary>
public class SideToSideShooter : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine routine = new Routine(RoutineType.SELECTOR);
        // Line of sight gates the whole selector.
        root.Add(routine, new CheckLineOfSight());
        Routine routine2 = new Routine(RoutineType.PARALELL);
        // Chase from ComeCloserDistance out to ActiveDistance, back up inside GetFurtherDistance,
        // and strafe in between.
        routine.Add(new Chase(this.target.transform, 0.5f), new Condition[]
        {
            new CheckDistance(this.ComeCloserDistance, this.ActiveDistance),
            new CheckLineOfSight()
        });
        routine.Add(new BackUp(this.target.transform, 0.5f), new CheckDistance(-1f, this.GetFurtherDistance));
        routine.Add(routine2, new CheckDistance(this.GetFurtherDistance, this.ComeCloserDistance));
        Routine routine3 = new Routine(RoutineType.SEQUENCE);
        routine2.Add(new TurnTowards(this.target.transform, 0.5f, 200f));
        routine2.Add(routine3);
        routine2.Add(new MoveToRelativeHeight(this.RelHeightMin, this.RelHeightMax));
        // Moves right, stops and shoots, then moves left, stops and shoots, so it swings back and
        // forth.
        routine3.Add(new MoveDirectionAction(new Vector2(0.5f, 0f), this.StrafeTime));
        routine3.Add(new WaitUntilStopped());
        routine3.Add(new ShootAtTarget());
        routine3.Add(new WaitUntilDoneAttacking());
        routine3.Add(new MoveDirectionAction(new Vector2(-0.5f, 0f), this.StrafeTime));
        routine3.Add(new WaitUntilStopped());
        routine3.Add(new ShootAtTarget());
        routine3.Add(new WaitUntilDoneAttacking());
    }

    /// <summary>
    /// Defaults to 0, so it should be set in the inspector for the sideways moves to last.
    /// </summary>
    public float StrafeTime;

    public float ComeCloserDistance = 50f;

    public float GetFurtherDistance = 10f;

    public float ActiveDistance = 200f;

    public float RelHeightMin = 15f;

    public float RelHeightMax = 30f;
}
