/*
 * Sets up a flying pod with the same trigger flow as the other fliers, except that it rises with
 * MoveToRelativeHeight instead of to heights fixed from its spawn point. Once TRIGGERED, it chases
 * targets that are in sight and between ComeCloserDistance and ActiveDistance. Within
 * ComeCloserDistance an iterator runs a fixed pattern: strafe, shoot, wait for the attack, strafe
 * again, turn, two telegraph animations, then a 1.5-second charge.
 */
using UnityEngine;

public class AttackPodBehavior : AIController {

    public float ComeCloserDistance = 50;
    public float GetFurtherDistance = 10;
    public float StrafeTime = 0;
    public float ActiveDistance = 200;

    public float RelHeightMin = 15;
    public float RelHeightMax = 30;

    public AttackPodBehavior() {

    }

    public override void BuildBehaviorTree(Routine root) {
        base.BuildBehaviorTree(root);

        //----------ACTION----------------
        Routine ActionSelector = new Routine(RoutineType.SELECTOR);
        //----------Default Action----------------
        Routine GetCloser = new Routine(RoutineType.PARALELL);
        Routine Strafe = new Routine(RoutineType.PARALELL);
        Routine Shoot = new Routine(RoutineType.PARALELL);
        Routine Charge = new Routine(RoutineType.PARALELL);
        
        //----------TRIGGER----------------
        Routine TriggerSelector = new Routine(RoutineType.SELECTOR);
        root.Add(TriggerSelector);
        Routine Trigger = new Routine(RoutineType.PARALELL);
        TriggerSelector.Add(Trigger, new ConditionTrigger(TriggerState.UNTRIGGERED));
        Trigger.Add(new SetTriggeredState(TriggerState.TRIGGERING), new CheckDistance(-1, ActiveDistance), new CheckLineOfSight());

        Routine Triggering = new Routine(RoutineType.ITERATOR);
        TriggerSelector.Add(Triggering, new ConditionTrigger(TriggerState.TRIGGERING));
        Triggering.Add(new SetAnimation(0.1f, "Fly"));
        Triggering.Add(new MoveToRelativeHeight(RelHeightMin, RelHeightMax));
        Triggering.Add(new SetTriggeredState(TriggerState.TRIGGERED));

        TriggerSelector.Add(ActionSelector);

        Routine SelectAction = new Routine(RoutineType.ITERATOR);
        ActionSelector.Add(GetCloser, new CheckDistance(ComeCloserDistance, ActiveDistance), new CheckLineOfSight());
        // There is no minimum and no sight check here, so any target within ComeCloserDistance
        // starts the attack pattern even when out of view.
        ActionSelector.Add(SelectAction, new CheckDistance(-1, ComeCloserDistance));

        GetCloser.Add(new Chase(target.transform, 0.5f));
        GetCloser.Add(new MoveToRelativeHeight(RelHeightMin, RelHeightMax));

        SelectAction.Add(Strafe, new TimerCondition(1));
        SelectAction.Add(Shoot, new TimerCondition(1));

        SelectAction.Add(new WaitUntilDoneAttacking());
        // This is the same Strafe routine instance added at the first step, so both strafe steps
        // share one object and whatever state it keeps.
        SelectAction.Add(Strafe, new TimerCondition(1));

        SelectAction.Add(new TurnTowards(target.transform, 0.3f, 180));
        SelectAction.Add(new SetAnimation(0.5f, "ChargeTelegraph"));
        SelectAction.Add(new SetAnimation(0.1f, "Charge"));
        SelectAction.Add(Charge, new TimerCondition(1.5f));

        Routine StrafeRoutine = new Routine(RoutineType.SEQUENCE);
        Strafe.Add(StrafeRoutine);
        Strafe.Add(new MoveToRelativeHeight(RelHeightMin, RelHeightMax));
        Strafe.Add(new TurnTowards(target.transform, 0.5f, 900));

        // Steps one way and then back, each for StrafeTime, waiting to stop after each move.
        StrafeRoutine.Add(new MoveDirectionAction(new Vector2(0.5f, 0), StrafeTime));
        StrafeRoutine.Add(new WaitUntilStopped());
        StrafeRoutine.Add(new MoveDirectionAction(new Vector2(-0.5f, 0), StrafeTime));
        StrafeRoutine.Add(new WaitUntilStopped());

        Shoot.Add(new ShootForwardAction());
        Shoot.Add(new TurnTowards(target.transform, 0.5f, 90));

        // The charge runs alongside MoveToRelativeHeight(-1, 1), both under the 1.5-second
        // TimerCondition that gates Charge.
        Charge.Add(new MoveDirectionAction(new Vector2(0, 2), 1.5f));
        Charge.Add(new MoveToRelativeHeight(-1, 1));
    }
}
