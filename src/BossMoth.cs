/*
 * Extends the base behavior tree with one branch that runs only while CheckDistance(-1,
 * ActiveDistance) holds. In that branch a PARALELL routine keeps a TurnTowards on the target
 * running alongside an iterator of phases. The phases are: set "Charge", a charge phase bounded by
 * a 6-second TimerCondition, set "Turn", then a turn phase bounded by a 3-second TimerCondition.
 */
using UnityEngine;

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
        Routine activeSelector = new Routine(RoutineType.SELECTOR);
        root.Add(activeSelector);
        Routine active = new Routine(RoutineType.PARALELL);
        // The branch is gated on distance alone, with ActiveDistance (default 200) as the second
        // argument and no line-of-sight check.
        activeSelector.Add(active, new CheckDistance(-1f, ActiveDistance));
        // This outer turn is a sibling of the phases iterator, so it sits beside both phases, not
        // only the turn phase.
        active.Add(new TurnTowards(target.transform, 0.5f, TurnSpeed));
        Routine phases = new Routine(RoutineType.ITERATOR);
        active.Add(phases);
        Routine turnPhase = new Routine(RoutineType.PARALELL);
        Routine chargePhase = new Routine(RoutineType.PARALELL);
        phases.Add(new SetAnimation(0.1f, "Charge"));
        phases.Add(chargePhase, new TimerCondition(6f));
        phases.Add(new SetAnimation(0.1f, "Turn"));
        phases.Add(turnPhase, new TimerCondition(3f));
        turnPhase.Add(new TurnTowards(target.transform, 0.5f, TurnSpeed));
        // The charge phase pairs a MoveDirectionAction given Vector2(0, 0.3) with
        // ShootForwardAction under one PARALELL routine.
        chargePhase.Add(new MoveDirectionAction(new Vector2(0f, 0.3f), 1f));
        chargePhase.Add(new ShootForwardAction());
    }
}
