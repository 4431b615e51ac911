/// <summary>
/// Uses a three-state trigger through one selector. While UNTRIGGERED, being in sight and within
/// the ActiveDistance check sets TRIGGERING. While TRIGGERING, it plays "Fly", rises to a height
/// band and sets TRIGGERED. Its last branch is an action selector holding only a Charge3D at the
/// target with 0.5.
/// </summary>
public class FlyingImp : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine actionSelector = new Routine(RoutineType.SELECTOR);
        Routine triggerSelector = new Routine(RoutineType.SELECTOR);
        root.Add(triggerSelector);
        Routine trigger = new Routine(RoutineType.PARALELL);
        triggerSelector.Add(trigger, new ConditionTrigger(TriggerState.UNTRIGGERED));
        trigger.Add(new SetTriggeredState(TriggerState.TRIGGERING),
            new CheckDistance(-1f, this.ActiveDistance),
            new CheckLineOfSight());
        Routine triggering = new Routine(RoutineType.ITERATOR);
        triggerSelector.Add(triggering, new ConditionTrigger(TriggerState.TRIGGERING));
        triggering.Add(new SetAnimation(0.1f, "Fly"));
        // Unlike a relative move, the band is computed once from transform.position.y while the
        // tree is built. With the enemy at y = 10 and the defaults, MoveToHeight receives 25 and
        // 40, and later movement does not change those numbers.
        triggering.Add(new MoveToHeight(transform.position.y + this.RelHeightMin, transform.position.y + this.RelHeightMax));
        triggering.Add(new SetTriggeredState(TriggerState.TRIGGERED));
        triggerSelector.Add(actionSelector);
        actionSelector.Add(new Charge3D(this.target.transform, 0.5f));
    }

    public float StrafeTime;

    public float ComeCloserDistance = 50f;

    public float GetFurtherDistance = 10f;

    public float ActiveDistance = 200f;

    public float RelHeightMin = 15f;

    public float RelHeightMax = 30f;
}
