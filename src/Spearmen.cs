/*
 * Sight of the player moves the enemy from UNTRIGGERED to TRIGGERED. After that an iterator runs
 * two movement steps. Each step turns toward Player.instance while choosing chase, back-up or
 * strafe. An attack follows: stop, telegraph, spear animation, a timed rush, and "Idle".
 */
using UnityEngine;

public class Spearmen : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        // State is reset on each build, so the cycle stays off until CheckLineOfSight succeeds
        // once.
        this.State = TriggerState.UNTRIGGERED;
        Routine triggerSelector = new Routine(RoutineType.SELECTOR);
        root.Add(triggerSelector);
        Routine triggered = new Routine(RoutineType.PARALELL);
        Routine cycle = new Routine(RoutineType.ITERATOR);
        Routine movement = new Routine(RoutineType.PARALELL);
        Routine movementSelector = new Routine(RoutineType.SELECTOR);
        triggerSelector.Add(triggered, new ConditionTrigger(TriggerState.TRIGGERED));
        triggerSelector.Add(new SetTriggeredState(TriggerState.TRIGGERED), new CheckLineOfSight());
        triggered.Add(cycle);
        // movement is one routine added twice, so both steps share the same instance and its
        // TimerCondition.
        cycle.Add(movement);
        cycle.Add(movement);
        movement.Add(movementSelector);
        movement.Add(new TurnTowards(Player.instance, 0.5f, 300f));
        // The TimerCondition is attached to movement with AddCondition rather than passed to
        // cycle.Add. MovementTime (default 0.7) also sets each movement action's duration.
        movement.AddCondition(new TimerCondition(this.MovementTime));
        movementSelector.Add(new Chase(Player.instance, this.MovementTime), new CheckDistance(this.ComeCloserDistance, -1f));
        // BackUp needs both CheckDistance with BackUpDistance (default 5) and a 2-second
        // TimerCondition. Strafe is unguarded, so it is the last option.
        movementSelector.Add(new BackUp(Player.instance, this.MovementTime), new CheckDistance(-1f, this.BackUpDistance), new TimerCondition(2f));
        movementSelector.Add(new Strafe(Player.instance, this.MovementTime));
        Routine attack = new Routine(RoutineType.ITERATOR);
        cycle.Add(attack);
        attack.Add(new WaitUntilStopped());
        attack.Add(new SetAnimation(0.3f, "SpearTelegraph"));
        attack.Add(new SetAnimation(0.01f, "SpearAttack"));
        Routine rush = new Routine(RoutineType.PARALELL);
        // The rush is bounded by ChargeTime (default 1) and turns at TurnRate (default 20) while
        // moving with Vector2(0, 100). A DebugMessage runs beside them.
        attack.Add(rush, new TimerCondition(this.ChargeTime));
        rush.Add(new DebugMessage("Charge and turn"));
        rush.Add(new TurnTowards(Player.instance, 1f, this.TurnRate));
        rush.Add(new MoveDirectionAction(new Vector2(0f, 100f), 1f));
        attack.Add(new SetAnimation(0.01f, "Idle"));
    }

    public float ComeCloserDistance = 25f;

    public float BackUpDistance = 5f;

    public float MovementTime = 0.7f;

    public string AttackTelegraphAnim = "SpearTelegraph";

    public string AttackAnim = "SpearAttack";

    public float ChargeTime = 1f;

    public float TurnRate = 20f;
}
