using UnityEngine;

/// <summary>
/// Boss enemy that stays pointed at the target while looping a charge-and-shoot phase and a
/// turn-only phase.
/// </summary>
public class BossMoth : AIController
{
    public LayerMask TargetLayer;

    public int MaxDistance = 70;

    public float ComeCloserDistance = 50f;

    public float GetFurtherDistance = 10f;

    public float ActiveDistance = 200f;

    public float TurnSpeed = 180f;

    public float AngleRange = 0.7f;

    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        // The selector's only branch is gated on distance, so nothing in this tree runs beyond
        // ActiveDistance.
        Routine routine = new Routine(RoutineType.SELECTOR);
        root.Add(routine);
        // Turning runs alongside the phase cycle, so the boss keeps facing the target during both
        // phases.
        Routine routine2 = new Routine(RoutineType.PARALELL);
        routine.Add(routine2, new CheckDistance(-1f, ActiveDistance));
        routine2.Add(new TurnTowards(target.transform, 0.5f, TurnSpeed));
        Routine composite = new Routine(RoutineType.ITERATOR);
        routine2.Add(composite);
        Routine routine3 = new Routine(RoutineType.PARALELL);
        Routine routine4 = new Routine(RoutineType.PARALELL);
        // Phase one lasts 6 seconds: slow forward drift at 0.3 of full speed while shooting
        // forward.
        composite.Add(new SetAnimation(0.1f, "Charge"));
        composite.Add(routine4, new TimerCondition(6f));
        // Phase two lasts 3 seconds of turning only, then the iterator returns to the charge
        // phase.
        composite.Add(new SetAnimation(0.1f, "Turn"));
        composite.Add(routine3, new TimerCondition(3f));
        routine3.Add(new TurnTowards(target.transform, 0.5f, TurnSpeed));
        routine4.Add(new MoveDirectionAction(new Vector2(0f, 0.3f), 1f));
        routine4.Add(new ShootForwardAction());
    }
}
