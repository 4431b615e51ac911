/*
 * Adds a selector with two branches. The optional first branch, while UNTRIGGERED, plays StartAnim
 * for 2.5 seconds and then sets TRIGGERED. The second branch faces and chases the target while it
 * is in sight and CheckDistance with MaxDistance as the upper argument holds.
 */
using UnityEngine;

public class ChasePlayer : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine triggerSelector = new Routine(RoutineType.SELECTOR);
        Routine chaseSequence = new Routine(RoutineType.SEQUENCE);
        // TriggerBehavior is always assigned a new iterator, but it joins the tree only when
        // HasStartAnim is true.
        this.TriggerBehavior = new Routine(RoutineType.ITERATOR);
        root.Add(triggerSelector);
        if (this.HasStartAnim)
        {
            // The ConditionTrigger on UNTRIGGERED guards the start branch, so once it sets
            // TRIGGERED that branch no longer qualifies.
            triggerSelector.Add(this.TriggerBehavior, new ConditionTrigger(TriggerState.UNTRIGGERED));
            this.TriggerBehavior.Add(new SetAnimation(2.5f, this.StartAnim));
            this.TriggerBehavior.Add(new SetTriggeredState(TriggerState.TRIGGERED));
        }
        triggerSelector.Add(chaseSequence);
        chaseSequence.AddCondition(new CheckLineOfSight());
        chaseSequence.AddCondition(new CheckDistance(-1f, this.MaxDistance));
        chaseSequence.Add(new TurnTowards(this.target.transform, 0.5f, 360f));
        // The chase is given 2 and 1 and has a 0.25-second TurnTowards attached with
        // AddParallelAction.
        chaseSequence.Add(new Chase(this.target.transform, 2f, 1f).AddParallelAction(new TurnTowards(this.target.transform, 0.25f, 360f)));
    }

    public AudioClip ChargeSound;

    public bool HasStartAnim;

    public int MaxDistance = 70;

    public string StartAnim = "Emerge";
}
