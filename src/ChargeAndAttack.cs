using UnityEngine;

/// <summary>
/// Enemy that alternates timed charges toward the target with standing attacks.
/// </summary>
public class ChargeAndAttack : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine routine = new Routine(RoutineType.ITERATOR);
        Routine routine2 = new Routine(RoutineType.PARALELL);
        Routine routine3 = new Routine(RoutineType.PARALELL);
        root.Add(routine);
        routine.Add(new Timer(0.5f));
        // The charge lasts ChargeTime, turning at ChargeTurnRate so the target can sidestep it.
        routine.Add(routine2, new TimerCondition(this.ChargeTime));
        routine2.Add(new TurnTowards(this.target.transform, this.ChargeTime, this.ChargeTurnRate));
        routine2.Add(new MoveDirectionAction(new Vector2(0f, 1f), this.ChargeTime));
        routine.Add(new SetAnimation(0.01f, "Stop"));
        // After the charge it turns quickly at StillTurnRate to face the target before shooting.
        routine.Add(new TurnTowards(this.target.transform, 1f, this.StillTurnRate));
        // Shooting waits until movement has fully stopped.
        routine.Add(new WaitUntilStopped());
        routine.Add(new SetAnimation(0.01f, "Idle"));
        routine.Add(new ShootForwardAction());
        // Keeps turning for AttackTime after the shot starts, so the attack tracks the target.
        routine.Add(routine3, new TimerCondition(this.AttackTime));
        routine3.Add(new TurnTowards(this.target.transform, this.AttackTime, this.StillTurnRate));
        // The return animation waits for the attack to finish.
        routine.Add(new WaitUntilDoneAttacking());
        routine.Add(new SetAnimation(0.5f, "ReturnToGround"));
    }

    public float ComeCloserDistance = 25f;

    public float BackUpDistance = 5f;

    public float ChargeTurnRate = 60f;

    public float SlideTurnRate = 180f;

    public float StillTurnRate = 360f;

    public float ChargeTime = 1f;

    public float AttackTime = 1f;
}
