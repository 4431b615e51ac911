/// <summary>
/// Flyer that rises when it spots the target and then keeps charging at it.
/// </summary>
public class FlyingImp : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine routine = new Routine(RoutineType.SELECTOR);
        Routine routine2 = new Routine(RoutineType.SELECTOR);
        root.Add(routine2);
        Routine routine3 = new Routine(RoutineType.PARALELL);
        routine2.Add(routine3, new ConditionTrigger(TriggerState.UNTRIGGERED));
        // Becomes TRIGGERING only within ActiveDistance and in sight.
        routine3.Add(new SetTriggeredState(TriggerState.TRIGGERING), new Condition[]
        {
            new CheckDistance(-1f, this.ActiveDistance),
            new CheckLineOfSight()
        });
        Routine routine4 = new Routine(RoutineType.ITERATOR);
        routine2.Add(routine4, new ConditionTrigger(TriggerState.TRIGGERING));
        routine4.Add(new SetAnimation(0.1f, "Fly"));
        // The height band is fixed from the current position when the tree is built: with y of 0
        // and the default values, 15 to 30.
        routine4.Add(new MoveToHeight(base.transform.position.y + this.RelHeightMin, base.transform.position.y + this.RelHeightMax));
        routine4.Add(new SetTriggeredState(TriggerState.TRIGGERED));
        routine2.Add(routine);
        // Once triggered it only charges, with no distance or sight check.
        routine.Add(new Charge3D(this.target.transform, 0.5f));
    }

    public float StrafeTime;

    public float ComeCloserDistance = 50f;

    public float GetFurtherDistance = 10f;

    public float ActiveDistance = 200f;

    public float RelHeightMin = 15f;

    public float RelHeightMax = 30f;
}
