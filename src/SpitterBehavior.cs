/*
 * Builds an attack loop gated by line of sight. It runs a one-second wind-up that moves and turns
 * toward the target, then telegraph and jump animations with a sound, and a half-second strafing
 * jump while turning. A landing and a scrape until stopped follow, then a shot and a 0.5 s pause.
 */
using UnityEngine;

public class SpitterBehavior : AIController
{
    public Transform ScrapeEffect;
    public AudioClip Jumpsfx;
    public float ChargeTime = 3.0f;

    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);

        Routine sequence = new Routine(RoutineType.ITERATOR);
        root.Add(sequence);
        sequence.AddCondition(new CheckLineOfSight());

        // Both children share the windup routine, which is added with TimerCondition(1).
        Routine windup = new Routine(RoutineType.PARALELL);
        sequence.Add(windup, new TimerCondition(1));

        windup.Add(new MoveDirectionAction(new Vector2(0, 0.5f), 1));
        windup.Add(new TurnTowards(target.transform, 0.5f, 1000));

        sequence.Add(new SetAnimation(0.25f, "JumpTelegraph"));
        sequence.Add(new SetAnimation(0.1f, "Jump").AddSoundEffect(Jumpsfx));

        Routine jump = new Routine(RoutineType.PARALELL);
        sequence.Add(jump, new TimerCondition(0.5f));
        jump.Add(new Strafe(target.transform, 0.5f, 2f));
        jump.Add(new TurnTowards(target.transform, 0.5f, 1000));
        sequence.Add(new SetAnimation(0.1f, "Land"));

        sequence.Add(new ScrapeUntilStopped());

        sequence.Add(new ShootAtTarget());
        sequence.Add(new WaitUntilDoneAttacking());

        sequence.Add(new Timer(0.5f));
    }
}
