using UnityEngine;

/// <summary>
/// Pushes the enemy at full speed forward, backward, left or right of its current facing until the
/// timer runs out: a MoveDirectionAction along one axis.
/// </summary>
public class MoveDir : MoveDirectionAction
{
    public MoveDir (DIRECTIONS dir, float time) : base (Direction (dir), time)
    {
    }

    static Vector2 Direction (DIRECTIONS dir)
    {
        switch (dir) {
            case DIRECTIONS.FORWARD:
                return new Vector2 (0, 1);
            case DIRECTIONS.BACKWARD:
                return new Vector2 (0, -1);
            case DIRECTIONS.LEFT:
                return new Vector2 (-1, 0);
            default:
                return new Vector2 (1, 0);
        }
    }
}
