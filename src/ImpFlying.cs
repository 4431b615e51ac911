/*
 * Stages the enemy through UNTRIGGERED, TRIGGERING and TRIGGERED with one selector. Distance alone
 * starts it, and the triggering step rises to a relative height band. The final branch chooses
 * between approaching the target and an attack that aims, strafes and then does a shooting charge.
 */
using UnityEngine;

public class ImpFlying : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine actionSelector = new Routine(RoutineType.SELECTOR);
        Routine triggerSelector = new Routine(RoutineType.SELECTOR);
        root.Add(triggerSelector);
        Routine trigger = new Routine(RoutineType.PARALELL);
        triggerSelector.Add(trigger, new ConditionTrigger(TriggerState.UNTRIGGERED));
        // The trigger here needs only CheckDistance with ActiveDistance as the upper argument;
        // there is no line-of-sight condition.
        trigger.Add(new SetTriggeredState(TriggerState.TRIGGERING), new CheckDistance(-1f, this.ActiveDistance));
        Routine triggering = new Routine(RoutineType.ITERATOR);
        triggerSelector.Add(triggering, new ConditionTrigger(TriggerState.TRIGGERING));
        // The triggering iterator plays no animation: it goes straight to MoveToRelativeHeight,
        // then sets TRIGGERED.
        triggering.Add(new MoveToRelativeHeight(this.RelHeightMin, this.RelHeightMax));
        triggering.Add(new SetTriggeredState(TriggerState.TRIGGERED));
        triggerSelector.Add(actionSelector);
        Routine attack = new Routine(RoutineType.ITERATOR);
        Routine getCloser = new Routine(RoutineType.PARALELL);
        // The approach needs line of sight and CheckDistance(ComeCloserDistance, ActiveDistance +
        // 20), i.e. 50 and 220 with the defaults. Chase, a turn at rate 200 and height-keeping are
        // its PARALELL children.
        actionSelector.Add(getCloser,
            new CheckDistance(this.ComeCloserDistance, this.ActiveDistance + 20f),
            new CheckLineOfSight());
        getCloser.Add(new Chase(this.target.transform, 1f));
        getCloser.Add(new TurnTowards(this.target.transform, 0.5f, 200f));
        getCloser.Add(new MoveToRelativeHeight(this.RelHeightMin, this.RelHeightMax));
        // The attack is chosen on distance alone, with ComeCloserDistance as the upper argument,
        // the approach branch's lower value.
        actionSelector.Add(attack, new CheckDistance(-1f, this.ComeCloserDistance));
        Routine aim = new Routine(RoutineType.PARALELL);
        Routine charge = new Routine(RoutineType.SEQUENCE);
        // Order within the attack: aim for 1.5 seconds under a TimerCondition, strafe for 0.7,
        // then run the charge sequence.
        attack.Add(aim, new TimerCondition(1.5f));
        aim.Add(new TurnTowards(this.target.transform, 0.5f, 200f));
        aim.Add(new MoveToRelativeHeight(this.RelHeightMin, this.RelHeightMax));
        attack.Add(new Strafe(this.target.transform, 0.7f));
        attack.Add(charge);
        // The charge alternates 0.05-second animations with turns at rate 400 (0.2 then 0.15
        // seconds). It fires forward before Charge3D, which runs for ChargeTime (default 1) with
        // 2.5 passed. It ends with "ChargeEnd" and a wait on the attack.
        charge.Add(new SetAnimation(0.05f, "ChargeTelegraph"));
        charge.Add(new TurnTowards(this.target.transform, 0.2f, 400f));
        charge.Add(new SetAnimation(0.05f, "Charge"));
        charge.Add(new TurnTowards(this.target.transform, 0.15f, 400f));
        charge.Add(new ShootForwardAction());
        charge.Add(new Charge3D(this.target.transform, this.ChargeTime, 2.5f));
        charge.Add(new SetAnimation(0.1f, "ChargeEnd"));
        charge.Add(new WaitUntilDoneAttacking());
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
