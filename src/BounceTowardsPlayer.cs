/*
 * Adds one sequence gated on line of sight and on CheckDistance with MaxDistance as the upper
 * argument. It waits to stop, shows a telegraph, then jumps with ChargeSound at the target for
 * JumpTime. It fires once, waits to stop again and pauses half a second.
 */
using UnityEngine;

public class BounceTowardsPlayer : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine jumpSequence = new Routine(RoutineType.SEQUENCE);
        root.Add(jumpSequence);
        jumpSequence.AddCondition(new CheckLineOfSight());
        jumpSequence.AddCondition(new CheckDistance(-1f, this.MaxDistance));
        jumpSequence.Add(new WaitUntilStopped());
        // The footstep bypass is set true before the telegraph and false only after the landing
        // WaitUntilStopped, so the pair brackets the whole jump.
        jumpSequence.Add(new BypassFootstepAction(true));
        jumpSequence.Add(new SetAnimation(0.5f, "JumpTelegraph"));
        jumpSequence.Add(new SetAnimation(0.1f, "Jump").AddSoundEffect(this.ChargeSound));
        // JumpTime (default 0.3) is the Charge duration, and 2 is passed as its third argument.
        jumpSequence.Add(new Charge(this.target.transform, this.JumpTime, 2f));
        jumpSequence.Add(new ShootAtTarget());
        jumpSequence.Add(new WaitUntilStopped());
        jumpSequence.Add(new BypassFootstepAction(false));
        jumpSequence.Add(new Timer(0.5f));
    }

    public AudioClip ChargeSound;

    public int MaxDistance = 70;

    public float JumpTime = 0.3f;
}
