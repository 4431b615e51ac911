/*
 * Adds one sequence whose only step is Wobble with 1 passed. It is gated by CheckInCone on
 * TargetLayers with true as the second argument.
 */
using UnityEngine;

public class SensesTest : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine sequence = new Routine(RoutineType.SEQUENCE);
        root.Add(sequence);
        sequence.Add(new Wobble(1f), new CheckInCone(this.TargetLayers, true));
    }

    public LayerMask TargetLayers;

    public float ComeCloserDistance = 25f;

    public float BackUpDistance = 5f;
}
