/*
 * Appends a stationary attack loop to the base tree: a Timer of Pause, a shot at the target, and a
 * wait until the attack finishes.
 */
using UnityEngine;

public class StaticShooter : AIController
{
    public float Pause;
    public float ComeCloserDistance = 25f;
    public float BackUpDistance = 5.0f;

    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);

        Routine sequence = new Routine(RoutineType.ITERATOR);
        root.Add(sequence);
        sequence.Add(new Timer(Pause));
        sequence.Add(new ShootAtTarget());
        sequence.Add(new WaitUntilDoneAttacking());
    }
}
