using UnityEngine;

/// <summary>
/// Boss that wakes on line of sight, then loops movement, a shot, more movement and a rush.
/// </summary>
public class Colossus : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        // Starts untriggered so the first pass only checks for line of sight.
        this.State = TriggerState.UNTRIGGERED;
        Routine routine = new Routine(RoutineType.SELECTOR);
        root.Add(routine);
        Routine routine2 = new Routine(RoutineType.PARALELL);
        Routine routine3 = new Routine(RoutineType.ITERATOR);
        Routine routine4 = new Routine(RoutineType.SELECTOR);
        // The triggered branch comes first, so once triggered the wake-up check is no longer
        // reached.
        routine.Add(routine2, new ConditionTrigger(TriggerState.TRIGGERED));
        routine.Add(new SetTriggeredState(TriggerState.TRIGGERED), new CheckLineOfSight());
        routine2.Add(routine3);
        routine2.Add(new TurnTowards(Player.instance, 0.5f, 300f));
        // The same movement selector is added twice, so two movement steps run before the first
        // shot.
        routine3.Add(routine4);
        routine3.Add(routine4);
        // Order sets priority: chase when farther than ComeCloserDistance, back up when closer
        // than BackUpDistance, otherwise strafe.
        routine4.Add(new Chase(Player.instance, this.MovementTime), new CheckDistance(this.ComeCloserDistance, -1f));
        routine4.Add(new BackUp(Player.instance, this.MovementTime), new CheckDistance(-1f, this.BackUpDistance), new TimerCondition(2f));
        routine4.Add(new Strafe(Player.instance, this.MovementTime));
        routine3.Add(new WaitUntilStopped());
        routine3.Add(new Timer(0.5f));
        routine3.Add(new ShootAtTarget());
        routine3.Add(new WaitUntilDoneAttacking());
        // A third movement step comes between the shot and the rush.
        routine3.Add(routine4);
        routine3.Add(new WaitUntilStopped());
        routine3.Add(new SetAnimation(0.3f, "RushTelegraph"));
        routine3.Add(new SetAnimation(0.01f, "Rush"));
        Routine routine5 = new Routine(RoutineType.PARALELL);
        // The rush drives forward at 100 for ChargeTime while turning at a low TurnRate, so it
        // barely tracks the target.
        routine3.Add(routine5, new TimerCondition(this.ChargeTime));
        routine5.Add(new TurnTowards(Player.instance, 1f, this.TurnRate));
        routine5.Add(new MoveDirectionAction(new Vector2(0f, 100f), 1f));
        routine3.Add(new SetAnimation(0.01f, "Idle"));
    }

    public float ComeCloserDistance = 25f;

    public float BackUpDistance = 5f;

    public float MovementTime = 0.7f;

    public float ChargeTime = 0.5f;

    public float TurnRate = 20f;
}
