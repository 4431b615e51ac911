using UnityEngine;

/// <summary>
/// Flyer that rises within ActiveDistance, chases at height, then strafes, shoots and charges.
/// </summary>
public class ImpFlying : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine routine = new Routine(RoutineType.SELECTOR);
        Routine routine2 = new Routine(RoutineType.SELECTOR);
        root.Add(routine2);
        Routine routine3 = new Routine(RoutineType.PARALELL);
        routine2.Add(routine3, new ConditionTrigger(TriggerState.UNTRIGGERED));
        // Unlike the other flyers, only distance is needed to wake it; line of sight is not
        // checked.
        routine3.Add(new SetTriggeredState(TriggerState.TRIGGERING), new Condition[]
        {
            new CheckDistance(-1f, this.ActiveDistance)
        });
        Routine routine4 = new Routine(RoutineType.ITERATOR);
        routine2.Add(routine4, new ConditionTrigger(TriggerState.TRIGGERING));
        routine4.Add(new MoveToRelativeHeight(this.RelHeightMin, this.RelHeightMax));
        routine4.Add(new SetTriggeredState(TriggerState.TRIGGERED));
        routine2.Add(routine);
        Routine routine5 = new Routine(RoutineType.ITERATOR);
        Routine routine6 = new Routine(RoutineType.PARALELL);
        // The chase band runs to ActiveDistance plus 20 (220 by default) and needs line of sight.
        routine.Add(routine6, new Condition[]
        {
            new CheckDistance(this.ComeCloserDistance, this.ActiveDistance + 20f),
            new CheckLineOfSight()
        });
        routine6.Add(new Chase(this.target.transform, 1f));
        routine6.Add(new TurnTowards(this.target.transform, 0.5f, 200f));
        routine6.Add(new MoveToRelativeHeight(this.RelHeightMin, this.RelHeightMax));
        // Within ComeCloserDistance: 1.5 seconds of aiming at height, a strafe, then a charge.
        routine.Add(routine5, new CheckDistance(-1f, this.ComeCloserDistance));
        Routine routine7 = new Routine(RoutineType.PARALELL);
        Routine routine8 = new Routine(RoutineType.SEQUENCE);
        routine5.Add(routine7, new TimerCondition(1.5f));
        routine7.Add(new TurnTowards(this.target.transform, 0.5f, 200f));
        routine7.Add(new MoveToRelativeHeight(this.RelHeightMin, this.RelHeightMax));
        routine5.Add(new Strafe(this.target.transform, 0.7f));
        routine5.Add(routine8);
        routine8.Add(new SetAnimation(0.05f, "ChargeTelegraph"));
        // Short re-aims between the telegraph steps make the shot and the charge start toward the
        // target.
        routine8.Add(new TurnTowards(this.target.transform, 0.2f, 400f));
        routine8.Add(new SetAnimation(0.05f, "Charge"));
        routine8.Add(new TurnTowards(this.target.transform, 0.15f, 400f));
        // Shoots forward just before charging.
        routine8.Add(new ShootForwardAction());
        routine8.Add(new Charge3D(this.target.transform, this.ChargeTime, 2.5f));
        routine8.Add(new SetAnimation(0.1f, "ChargeEnd"));
        // Waits for the attack to finish before the cycle repeats.
        routine8.Add(new WaitUntilDoneAttacking());
    }

    public float StrafeTime;

    public AudioClip ChargeSound;

    public float ComeCloserDistance = 50f;

    public float GetFurtherDistance = 10f;

    public float ActiveDistance = 200f;

    public float RelHeightMin = 15f;

    public float RelHeightMax = 30f;

    public float ChargeTime = 1f;
}
