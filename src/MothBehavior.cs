using UnityEngine;

/// <summary>
/// Flyer that stays pointed at the target and swoops low when the target is in its cone, but hangs
/// high otherwise.
/// </summary>
public class MothBehavior : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine routine = new Routine(RoutineType.SELECTOR);
        root.Add(routine);
        Routine routine2 = new Routine(RoutineType.PARALELL);
        // Nothing runs beyond ActiveDistance.
        routine.Add(routine2, new CheckDistance(-1f, this.ActiveDistance));
        routine2.Add(new TurnTowards(this.target.transform, 0.5f, this.TurnSpeed));
        Routine routine3 = new Routine(RoutineType.SELECTOR);
        routine2.Add(routine3);
        Routine routine4 = new Routine(RoutineType.PARALELL);
        Routine routine5 = new Routine(RoutineType.PARALELL);
        // The two cone checks differ only in their last flag, which picks between the swoop and
        // the hover.
        routine3.Add(routine5, new CheckInCone(this.TargetLayer, this.AngleRange, this.ComeCloserDistance, true));
        routine3.Add(routine4, new CheckInCone(this.TargetLayer, this.AngleRange, this.ComeCloserDistance, false));
        // Swoop: drops to 0 to 2 above the target and moves forward at full speed.
        routine5.Add(new MoveToRelativeHeight(0f, 2f));
        routine5.Add(new MoveDirectionAction(new Vector2(0f, 1f), 1f));
        // Hover: stays 20 to 30 above and drifts at 0.3 speed.
        routine4.Add(new MoveToRelativeHeight(20f, 30f));
        routine4.Add(new MoveDirectionAction(new Vector2(0f, 0.3f), 0.2f));
    }

    public LayerMask TargetLayer;

    public int MaxDistance = 70;

    public float ComeCloserDistance = 50f;

    public float GetFurtherDistance = 10f;

    public float ActiveDistance = 200f;

    public float TurnSpeed = 180f;

    public float AngleRange = 0.7f;
}
