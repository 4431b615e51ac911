using UnityEngine;

/// <summary>
/// Pitches the controller toward a target, raising or lowering its x angle at TurnSpeed degrees per
/// second.
/// </summary>
public class TurnTowardsVertical : Action
{
    private Transform target;
    private float TurnSpeed;

    public TurnTowardsVertical(Transform target, float timer, float TurnSpeed)
    {
        this.target = target;
        this.TurnSpeed = TurnSpeed;
    }


    protected override AIResult Run()
    {
        if (target != null)
        {
            // The offset is not normalized, so 0.3 is a distance in world units along the
            // controller's up axis: a target 0.2 units above or below counts as reached.
            if (Vector3.Dot(controller.transform.up, controller.transform.position - target.transform.position) > 0.3f)
            {
                controller.transform.eulerAngles = new Vector3(controller.transform.eulerAngles.x + TurnSpeed * Time.deltaTime, controller.transform.eulerAngles.y, controller.transform.eulerAngles.z);
            }
            else if (Vector3.Dot(-controller.transform.up, controller.transform.position - target.transform.position) > 0.3f)
            {
                controller.transform.eulerAngles = new Vector3(controller.transform.eulerAngles.x - TurnSpeed * Time.deltaTime, controller.transform.eulerAngles.y, controller.transform.eulerAngles.z);
            }
            else
            {
                return AIResult.SUCCESS;
            }
        }
        // A null target falls back to Action's countdown.
        return base.Run();
    }
}
