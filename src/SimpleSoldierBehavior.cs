/*
 * Acts only while in sight and within the MaxDistance check. It faces the target and moves for a
 * bounded time by chase or back-up. It then sets a target location and aim ratio, shoots at that
 * point and waits for the attack.
 */
using UnityEngine;

public class SimpleSoldierBehavior : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine sequence = new Routine(RoutineType.SEQUENCE);
        root.Add(sequence);
        sequence.AddCondition(new CheckLineOfSight());
        sequence.AddCondition(new CheckDistance(-1f, this.MaxDistance));
        Routine movementSelector = new Routine(RoutineType.SELECTOR);
        sequence.Add(new TurnTowards(this.target.transform, 0.5f, 360f));
        // The movement selector is bounded by TimerCondition(MovementTime), default 0.5, which
        // equals the 0.5 passed to Chase and BackUp.
        sequence.Add(movementSelector, new TimerCondition(this.MovementTime));
        // Chase is guarded with MoveFurtherDistance (default 3) as the first argument, and BackUp
        // with MoveCloserDistance (default 10) as the second. The selector has no unguarded
        // fallback.
        movementSelector.Add(new Chase(this.target.transform, 0.5f), new CheckDistance(this.MoveFurtherDistance, -1f));
        movementSelector.Add(new BackUp(this.target.transform, 0.5f), new CheckDistance(-1f, this.MoveCloserDistance));
        // SetTargetLocation and SetAimRatio sit between movement and ShootAtTargetPoint.
        sequence.Add(new SetTargetLocation());
        sequence.Add(new SetAimRatio());
        sequence.Add(new ShootAtTargetPoint());
        sequence.Add(new WaitUntilDoneAttacking());
    }

    public AudioClip ChargeSound;

    public int MaxDistance = 70;

    public int MoveFurtherDistance = 3;

    public int MoveCloserDistance = 10;

    public float MovementTime = 0.5f;
}
