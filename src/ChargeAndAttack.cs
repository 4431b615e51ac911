/*
 * Builds one iterator cycle. It pauses half a second, then charges forward while turning slowly.
 * It stops and turns fast, shoots forward, and turns for AttackTime. It then waits for the attack
 * to end and plays "ReturnToGround".
 */
using UnityEngine;

public class ChargeAndAttack : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine cycle = new Routine(RoutineType.ITERATOR);
        Routine charge = new Routine(RoutineType.PARALELL);
        Routine attackTurn = new Routine(RoutineType.PARALELL);
        root.Add(cycle);
        cycle.Add(new Timer(0.5f));
        // ChargeTime is both the TimerCondition limit on the charge routine and the duration given
        // to its two actions, so one value keeps all three aligned.
        cycle.Add(charge, new TimerCondition(this.ChargeTime));
        // During the charge the turn uses ChargeTurnRate (default 60). The stationary turns later
        // use StillTurnRate (default 360).
        charge.Add(new TurnTowards(this.target.transform, this.ChargeTime, this.ChargeTurnRate));
        charge.Add(new MoveDirectionAction(new Vector2(0f, 1f), this.ChargeTime));
        cycle.Add(new SetAnimation(0.01f, "Stop"));
        cycle.Add(new TurnTowards(this.target.transform, 1f, this.StillTurnRate));
        cycle.Add(new WaitUntilStopped());
        cycle.Add(new SetAnimation(0.01f, "Idle"));
        cycle.Add(new ShootForwardAction());
        // AttackTime likewise bounds attackTurn and sets its TurnTowards duration, with
        // ShootForwardAction placed just before it in the cycle.
        cycle.Add(attackTurn, new TimerCondition(this.AttackTime));
        attackTurn.Add(new TurnTowards(this.target.transform, this.AttackTime, this.StillTurnRate));
        cycle.Add(new WaitUntilDoneAttacking());
        cycle.Add(new SetAnimation(0.5f, "ReturnToGround"));
    }

    public float ComeCloserDistance = 25f;

    public float BackUpDistance = 5f;

    public float ChargeTurnRate = 60f;

    public float SlideTurnRate = 180f;

    public float StillTurnRate = 360f;

    public float ChargeTime = 1f;

    public float AttackTime = 1f;
}
