/*
 * Configures a flying enemy that stays dormant until the target is within ActiveDistance and in
 * sight. It then plays Fly, climbs to a height band above its spawn point, marks itself TRIGGERED,
 * and from then on charges the target in 3D. The trigger state held on the controller decides
 * which branch of the selector applies on each tick.
 */
using UnityEngine;

public class AirChase : AIController {

    public float ComeCloserDistance = 50;
    public float GetFurtherDistance = 10;
    public float StrafeTime = 0;
    public float ActiveDistance = 200;

    public float RelHeightMin = 15;
    public float RelHeightMax = 30;

    public AirChase() {

    }

    public override void BuildBehaviorTree(Routine root) {
        base.BuildBehaviorTree(root);

        //----------ACTION----------------
        Routine ActionSelector = new Routine(RoutineType.SELECTOR);
        
        //----------TRIGGER----------------
        Routine TriggerSelector = new Routine(RoutineType.SELECTOR);
        root.Add(TriggerSelector);
        Routine Trigger = new Routine(RoutineType.PARALELL);
        TriggerSelector.Add(Trigger, new ConditionTrigger(TriggerState.UNTRIGGERED));
        // -1 disables the minimum, so only the ActiveDistance cap and line of sight gate the
        // switch to TRIGGERING.
        Trigger.Add(new SetTriggeredState(TriggerState.TRIGGERING), new CheckDistance(-1, ActiveDistance), new CheckLineOfSight());

        Routine Triggering = new Routine(RoutineType.ITERATOR);
        TriggerSelector.Add(Triggering, new ConditionTrigger(TriggerState.TRIGGERING));
        Triggering.Add(new SetAnimation(0.1f, "Fly"));
        // These are absolute heights fixed when the tree is built: spawning at y 10 gives a band
        // of 25 to 40.
        Triggering.Add(new MoveToHeight(transform.position.y + RelHeightMin, transform.position.y + RelHeightMax));
        Triggering.Add(new SetTriggeredState(TriggerState.TRIGGERED));

        TriggerSelector.Add(ActionSelector);
        ActionSelector.Add(new Charge3D(target.transform, 0.5f));
    }
}
