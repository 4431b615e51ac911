/// <summary>
/// Runs a staged trigger through one selector. While UNTRIGGERED, being in sight and within the
/// ActiveDistance check sets TRIGGERING. While TRIGGERING, an iterator plays "Fly", moves to a
/// relative height between RelHeightMin and RelHeightMax, and sets TRIGGERED. Otherwise the last
/// branch, an action selector, either approaches the target or runs an aim-then-charge attack.
/// Approach and attack are told apart by distance checks that share ComeCloserDistance as their
/// meeting value.
/// </summary>
public class FlyAndCharge : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine actionSelector = new Routine(RoutineType.SELECTOR);
        Routine triggerSelector = new Routine(RoutineType.SELECTOR);
        root.Add(triggerSelector);
        Routine trigger = new Routine(RoutineType.PARALELL);
        triggerSelector.Add(trigger, new ConditionTrigger(TriggerState.UNTRIGGERED));
        // The move to TRIGGERING carries two conditions: CheckDistance with ActiveDistance as the
        // upper argument, and CheckLineOfSight.
        trigger.Add(new SetTriggeredState(TriggerState.TRIGGERING),
            new CheckDistance(-1f, this.ActiveDistance),
            new CheckLineOfSight());
        Routine triggering = new Routine(RoutineType.ITERATOR);
        triggerSelector.Add(triggering, new ConditionTrigger(TriggerState.TRIGGERING));
        triggering.Add(new SetAnimation(0.1f, "Fly"));
        triggering.Add(new MoveToRelativeHeight(this.RelHeightMin, this.RelHeightMax));
        triggering.Add(new SetTriggeredState(TriggerState.TRIGGERED));
        // actionSelector is added without a ConditionTrigger, so it is the last option and is not
        // tied to a particular state by this selector.
        triggerSelector.Add(actionSelector);
        Routine attack = new Routine(RoutineType.ITERATOR);
        Routine getCloser = new Routine(RoutineType.PARALELL);
        // The approach check's upper argument is ActiveDistance + 20, i.e. 200 + 20 = 220 with the
        // defaults, larger than the 200 used to trigger. Its lower argument is ComeCloserDistance
        // (default 50).
        actionSelector.Add(getCloser,
            new CheckDistance(this.ComeCloserDistance, this.ActiveDistance + 20f),
            new CheckLineOfSight());
        getCloser.Add(new Chase(this.target.transform, 1f));
        getCloser.Add(new TurnTowards(this.target.transform, 0.5f, 200f));
        getCloser.Add(new MoveToRelativeHeight(this.RelHeightMin, this.RelHeightMax));
        // The attack branch has ComeCloserDistance as its upper argument, the same value that is
        // the approach branch's lower one, and it has no line-of-sight check.
        actionSelector.Add(attack, new CheckDistance(-1f, this.ComeCloserDistance));
        Routine aim = new Routine(RoutineType.PARALELL);
        Routine charge = new Routine(RoutineType.SEQUENCE);
        // The attack first aims for 1.5 seconds, turning at rate 200 and holding the height band.
        // It then runs the charge sequence: telegraph, charge animation, a 0.2-second turn at rate
        // 400, Charge3D with 1 and 2, and a wait until stopped.
        attack.Add(aim, new TimerCondition(1.5f));
        aim.Add(new TurnTowards(this.target.transform, 0.5f, 200f));
        aim.Add(new MoveToRelativeHeight(this.RelHeightMin, this.RelHeightMax));
        attack.Add(charge);
        charge.Add(new SetAnimation(0.2f, "ChargeTelegraph"));
        charge.Add(new SetAnimation(0.1f, "Charge"));
        charge.Add(new TurnTowards(this.target.transform, 0.2f, 400f));
        charge.Add(new Charge3D(this.target.transform, 1f, 2f));
        charge.Add(new WaitUntilStopped());
    }

    public float StrafeTime;

    public float ComeCloserDistance = 50f;

    public float GetFurtherDistance = 10f;

    public float ActiveDistance = 200f;

    public float RelHeightMin = 15f;

    public float RelHeightMax = 30f;
}
