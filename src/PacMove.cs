using UnityEngine;

/// <summary>
/// Walks forward at full speed and turns by Angle (radians, positive turns right) whenever
/// CheckObstacle finds a blocker or a ledge ahead. It never finishes.
/// </summary>
public class PacMove : Action
{
    private float Angle;
    float ObstacleCheckDistance = 2;

    public PacMove (float angle)
    {
        this.Angle = angle;
    }

    protected override AIResult Run()
    {
        if (controller.CheckObstacle (controller.transform.forward * ObstacleCheckDistance) != -1) {
            controller.transform.Rotate (0, Angle * Mathf.Rad2Deg, 0);
        }
        controller.gameObject.SendMessage ("AddForce", controller.transform.forward);
        return AIResult.INPROGRESS;
    }
}
