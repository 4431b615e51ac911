using UnityEngine;

/// <summary>
/// Enemy whose only behaviour is PacMove.
/// </summary>
public class PacMovement : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine routine = new Routine(RoutineType.SEQUENCE);
        root.Add(routine);
        routine.Add(new PacMove(Mathf.PI / 2));
    }
}
