/*
 * Builds a behaviour that stays idle until line of sight sets TRIGGERED, then runs movement and
 * turning toward the player in parallel. Each movement cycle picks chasing, backing up or strafing
 * for MovementTime, waits until stopped and pauses 0.5 s. It then shoots and waits for the attack
 * to end.
 */
using UnityEngine;

public class Strafer : AIController
{
    public float ComeCloserDistance = 25f;
    public float BackUpDistance = 5f;
    public float MovementTime = 0.7f;

    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        
        // Starting untriggered means the branch gated by ConditionTrigger(TRIGGERED) is not taken
        // at first.
        State = TriggerState.UNTRIGGERED;

        Routine triggeredSelector = new Routine(RoutineType.SELECTOR);
        root.Add(triggeredSelector);

        //triggered behavior
        Routine triggered = new Routine(RoutineType.PARALELL);
        Routine triggeredMovementSeq = new Routine(RoutineType.ITERATOR);
        Routine triggeredMovementSel = new Routine(RoutineType.SELECTOR);

        triggeredSelector.Add(triggered, new ConditionTrigger(TriggerState.TRIGGERED));
        triggeredSelector.Add(new SetTriggeredState(TriggerState.TRIGGERED), new CheckLineOfSight());

        triggered.Add(triggeredMovementSeq);
        triggered.Add(new TurnTowards(Player.instance, 0.5f, 300));

        triggeredMovementSeq.Add(triggeredMovementSel);

        triggeredMovementSeq.Add(triggeredMovementSel);

        // Options in order: Chase under CheckDistance(ComeCloserDistance, -1), BackUp under
        // CheckDistance(-1, BackUpDistance) plus a two-second TimerCondition, and Strafe with no
        // condition.
        triggeredMovementSel.Add(new Chase(Player.instance, MovementTime),
                                        new CheckDistance(ComeCloserDistance, -1));
        triggeredMovementSel.Add(new BackUp(Player.instance, MovementTime), 
                                        new CheckDistance(-1, BackUpDistance), new TimerCondition(2));
        triggeredMovementSel.Add(new Strafe(Player.instance, MovementTime));

        triggeredMovementSeq.Add(new WaitUntilStopped());
        triggeredMovementSeq.Add(new Timer(0.5f));

        triggeredMovementSeq.Add(new ShootAtTarget());
        triggeredMovementSeq.Add(new WaitUntilDoneAttacking());
    }
}
