/*
 * Adds a SEQUENCE routine that strafes left for StrafeTime, waits until stopped and fires forward,
 * then does the same to the right, so the enemy alternates sides between shots.
 */
using UnityEngine;

public class StrafeAndShoot : AIController
{
    public float StrafeTime;

    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);

        Routine sequence = new Routine(RoutineType.SEQUENCE);
        root.Add(sequence);

        sequence.Add(new MoveDir(DIRECTIONS.LEFT, StrafeTime));
        sequence.Add(new WaitUntilStopped());
        sequence.Add(new ShootForwardAction());

        sequence.Add(new MoveDir(DIRECTIONS.RIGHT, StrafeTime));
        sequence.Add(new WaitUntilStopped());
        sequence.Add(new ShootForwardAction());
    }
}
