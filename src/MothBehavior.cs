/*
 * Runs only while CheckDistance with ActiveDistance as the upper argument holds. In that range it
 * turns toward the target at TurnSpeed and uses CheckInCone to pick a flight mode. The swoop moves
 * to relative height 0 to 2 with Vector2(0, 1). The hover moves to relative height 20 to 30 with
 * Vector2(0, 0.3).
 */
using UnityEngine;

public class MothBehavior : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine activeSelector = new Routine(RoutineType.SELECTOR);
        root.Add(activeSelector);
        Routine active = new Routine(RoutineType.PARALELL);
        activeSelector.Add(active, new CheckDistance(-1f, this.ActiveDistance));
        active.Add(new TurnTowards(this.target.transform, 0.5f, this.TurnSpeed));
        Routine heightSelector = new Routine(RoutineType.SELECTOR);
        active.Add(heightSelector);
        Routine hover = new Routine(RoutineType.PARALELL);
        Routine swoop = new Routine(RoutineType.PARALELL);
        // Both cone checks share TargetLayer, AngleRange (default 0.7) and ComeCloserDistance
        // (default 50). Only the final bool differs: true for swoop and false for hover. Swoop is
        // listed first, so it is tried first.
        heightSelector.Add(swoop, new CheckInCone(this.TargetLayer, this.AngleRange, this.ComeCloserDistance, true));
        heightSelector.Add(hover, new CheckInCone(this.TargetLayer, this.AngleRange, this.ComeCloserDistance, false));
        swoop.Add(new MoveToRelativeHeight(0f, 2f));
        // The swoop's move lasts 1 second, while the hover's lasts 0.2.
        swoop.Add(new MoveDirectionAction(new Vector2(0f, 1f), 1f));
        hover.Add(new MoveToRelativeHeight(20f, 30f));
        hover.Add(new MoveDirectionAction(new Vector2(0f, 0.3f), 0.2f));
    }

    public LayerMask TargetLayer;

    public int MaxDistance = 70;

    public float ComeCloserDistance = 50f;

    public float GetFurtherDistance = 10f;

    public float ActiveDistance = 200f;

    public float TurnSpeed = 180f;

    public float AngleRange = 0.7f;
}
