/*
 * Builds a two-state tree. While UNTRIGGERED, line of sight sets TRIGGERED. From then on a
 * PARALELL branch runs a turn toward Player.instance beside a cycle of movement, a shot, more
 * movement and a timed rush. Movement goes through one selector that picks chase, back-up or
 * strafe. Each pass ends with the "Idle" animation.
 */
using UnityEngine;

public class Colossus : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        // State is reset to UNTRIGGERED on each build, so the TRIGGERED branch cannot run before
        // CheckLineOfSight succeeds once.
        this.State = TriggerState.UNTRIGGERED;
        Routine triggerSelector = new Routine(RoutineType.SELECTOR);
        root.Add(triggerSelector);
        Routine triggered = new Routine(RoutineType.PARALELL);
        Routine cycle = new Routine(RoutineType.ITERATOR);
        Routine movementSelector = new Routine(RoutineType.SELECTOR);
        triggerSelector.Add(triggered, new ConditionTrigger(TriggerState.TRIGGERED));
        triggerSelector.Add(new SetTriggeredState(TriggerState.TRIGGERED), new CheckLineOfSight());
        triggered.Add(cycle);
        triggered.Add(new TurnTowards(Player.instance, 0.5f, 300f));
        // The same movementSelector instance is added here twice and once more after the shot,
        // making it the cycle's first, second and seventh step.
        cycle.Add(movementSelector);
        cycle.Add(movementSelector);
        // Chase is guarded by CheckDistance with ComeCloserDistance (default 25) first. BackUp
        // needs both CheckDistance with BackUpDistance (default 5) and a 2-second TimerCondition.
        // Strafe is the unguarded last option. Each uses MovementTime (default 0.7).
        movementSelector.Add(new Chase(Player.instance, this.MovementTime), new CheckDistance(this.ComeCloserDistance, -1f));
        movementSelector.Add(new BackUp(Player.instance, this.MovementTime), new CheckDistance(-1f, this.BackUpDistance), new TimerCondition(2f));
        movementSelector.Add(new Strafe(Player.instance, this.MovementTime));
        cycle.Add(new WaitUntilStopped());
        cycle.Add(new Timer(0.5f));
        cycle.Add(new ShootAtTarget());
        cycle.Add(new WaitUntilDoneAttacking());
        cycle.Add(movementSelector);
        cycle.Add(new WaitUntilStopped());
        cycle.Add(new SetAnimation(0.3f, "RushTelegraph"));
        cycle.Add(new SetAnimation(0.01f, "Rush"));
        Routine rush = new Routine(RoutineType.PARALELL);
        // The rush is bounded by ChargeTime (default 0.5). It turns at TurnRate (default 20) while
        // moving with Vector2(0, 100).
        cycle.Add(rush, new TimerCondition(this.ChargeTime));
        rush.Add(new TurnTowards(Player.instance, 1f, this.TurnRate));
        rush.Add(new MoveDirectionAction(new Vector2(0f, 100f), 1f));
        cycle.Add(new SetAnimation(0.01f, "Idle"));
    }

    public float ComeCloserDistance = 25f;

    public float BackUpDistance = 5f;

    public float MovementTime = 0.7f;

    public float ChargeTime = 0.5f;

    public float TurnRate = 20f;
}
