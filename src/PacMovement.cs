/*
 * Adds one sequence holding a single PacMove given Mathf.PI / 2, which is 90 degrees if read as
 * radians.
 */
using UnityEngine;

public class PacMovement : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine sequence = new Routine(RoutineType.SEQUENCE);
        root.Add(sequence);
        sequence.Add(new PacMove(Mathf.PI / 2));
    }
}
