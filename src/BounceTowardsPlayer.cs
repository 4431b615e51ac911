using UnityEngine;

/// <summary>
/// Enemy that waits until it is still, telegraphs, leaps at the target and shoots after landing.
/// </summary>
public class BounceTowardsPlayer : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine routine = new Routine(RoutineType.SEQUENCE);
        root.Add(routine);
        // Both conditions gate the whole sequence, so the jump starts only with sight of the
        // target and within MaxDistance.
        routine.AddCondition(new CheckLineOfSight());
        routine.AddCondition(new CheckDistance(-1f, (float)this.MaxDistance));
        routine.Add(new WaitUntilStopped());
        // Footsteps are bypassed for the airborne part and restored only after the landing stops.
        routine.Add(new BypassFootstepAction(true));
        routine.Add(new SetAnimation(0.5f, "JumpTelegraph"));
        routine.Add(new SetAnimation(0.1f, "Jump").AddSoundEffect(this.ChargeSound));
        routine.Add(new Charge(this.target.transform, this.JumpTime, 2f));
        routine.Add(new ShootAtTarget());
        routine.Add(new WaitUntilStopped());
        routine.Add(new BypassFootstepAction(false));
        // Half-second pause before the next jump cycle can begin.
        routine.Add(new Timer(0.5f));
    }

    public AudioClip ChargeSound;

    public int MaxDistance = 70;

    public float JumpTime = 0.3f;
}
