/*
 * Adds one sequence gated on line of sight and on distance with MaxDistance as the upper argument.
 * It faces the target, chases it, stops and faces it again. It then does a telegraphed jump with
 * ChargeSound, charges at the target and waits to land.
 */
using UnityEngine;

public class ChargeAtPlayer : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine chargeSequence = new Routine(RoutineType.SEQUENCE);
        root.Add(chargeSequence);
        chargeSequence.AddCondition(new CheckLineOfSight());
        chargeSequence.AddCondition(new CheckDistance(-1f, this.MaxDistance));
        chargeSequence.Add(new TurnTowards(this.target.transform, 0.5f, 360f));
        // The chase has a 0.25-second TurnTowards attached through AddParallelAction. The separate
        // TurnTowards after WaitUntilStopped faces the target again before the jump.
        chargeSequence.Add(new Chase(this.target.transform, 2f, 0.3f).AddParallelAction(new TurnTowards(this.target.transform, 0.25f, 360f)));
        chargeSequence.Add(new WaitUntilStopped());
        chargeSequence.Add(new TurnTowards(this.target.transform, 0.25f, 360f));
        // The footstep bypass is switched on for the telegraph, jump and charge, and off again
        // only after the final WaitUntilStopped.
        chargeSequence.Add(new BypassFootstepAction(true));
        chargeSequence.Add(new SetAnimation(0.5f, "JumpTelegraph"));
        chargeSequence.Add(new SetAnimation(0.1f, "Jump").AddSoundEffect(this.ChargeSound));
        // The charge is given 0.25 and 3 after the target transform.
        chargeSequence.Add(new Charge(this.target.transform, 0.25f, 3f));
        chargeSequence.Add(new WaitUntilStopped());
        chargeSequence.Add(new BypassFootstepAction(false));
    }

    public AudioClip ChargeSound;

    public int MaxDistance = 70;
}
