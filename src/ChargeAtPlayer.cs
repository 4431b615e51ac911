using UnityEngine;

/// <summary>
/// Enemy that closes in on the target, then telegraphs and leaps at it.
/// </summary>
public class ChargeAtPlayer : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine routine = new Routine(RoutineType.SEQUENCE);
        root.Add(routine);
        // Both conditions gate the whole sequence, so nothing runs without sight of the target
        // within MaxDistance.
        routine.AddCondition(new CheckLineOfSight());
        routine.AddCondition(new CheckDistance(-1f, (float)this.MaxDistance));
        routine.Add(new TurnTowards(this.target.transform, 0.5f, 360f));
        // The parallel turn keeps it facing the target while chasing.
        routine.Add(new Chase(this.target.transform, 2f, 0.3f).AddParallelAction(new TurnTowards(this.target.transform, 0.25f, 360f)));
        routine.Add(new WaitUntilStopped());
        // Re-aims after stopping so the leap starts toward the target's current position.
        routine.Add(new TurnTowards(this.target.transform, 0.25f, 360f));
        // Footsteps stay bypassed from the jump until the landing stops.
        routine.Add(new BypassFootstepAction(true));
        routine.Add(new SetAnimation(0.5f, "JumpTelegraph"));
        routine.Add(new SetAnimation(0.1f, "Jump").AddSoundEffect(this.ChargeSound));
        routine.Add(new Charge(this.target.transform, 0.25f, 3f));
        routine.Add(new WaitUntilStopped());
        routine.Add(new BypassFootstepAction(false));
    }

    public AudioClip ChargeSound;

    public int MaxDistance = 70;
}
