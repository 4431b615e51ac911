/*
 * Turns the controller left or right toward a target on the horizontal plane at TurnSpeed degrees
 * per second. It succeeds when the target lies straight ahead or when a step has carried the turn
 * past it.
 */
using UnityEngine;

public class TurnTowards : Action
{
    private Transform target;
    private float TurnSpeed;

    public TurnTowards(Transform target, float timer, float TurnSpeed)
    {
        this.target = target;
        this.TurnSpeed = TurnSpeed;
    }


    protected override AIResult Run()
    {
        if (target != null)
        {
            // The sign of this dot shows the target's side: a positive value means the target is
            // to the controller's left, which the first branch turns toward by lowering yaw.
            float sideBefore = Vector3.Dot(controller.transform.right, new Vector3(controller.transform.position.x, 0, controller.transform.position.z) - new Vector3(target.position.x, 0, target.position.z));
            if (target != null)
            {
                if (Vector3.Dot(controller.transform.right, new Vector3(controller.transform.position.x, 0, controller.transform.position.z) - new Vector3(target.position.x, 0, target.position.z)) > 0)
                {
                    // Writing 0 into x and z also levels any pitch or roll on each step.
                    controller.transform.eulerAngles = new Vector3(0, controller.transform.eulerAngles.y - TurnSpeed * Time.deltaTime, 0);
                }
                else if (Vector3.Dot(-controller.transform.right, controller.transform.position - target.position) > 0)
                {
                    controller.transform.eulerAngles = new Vector3(0, controller.transform.eulerAngles.y + TurnSpeed * Time.deltaTime, 0);
                }
                else
                {
                    controller.transform.LookAt(new Vector3(target.position.x, controller.transform.position.y, target.position.z));
                    return AIResult.SUCCESS;
                }

                float sideAfter = Vector3.Dot(controller.transform.right, new Vector3(controller.transform.position.x, 0, controller.transform.position.z) - new Vector3(target.position.x, 0, target.position.z));
                // A change of sign means this step swung past the target, so the controller snaps
                // to face it and stops turning.
                if ((sideAfter > 0 && sideBefore < 0) || (sideAfter < 0 && sideBefore > 0))
                {
                    controller.transform.LookAt(new Vector3(target.position.x, controller.transform.position.y, target.position.z));
                    return AIResult.SUCCESS;
                }
            }
        }
        // With no target, or a turn that has not yet crossed the target, the result comes from
        // Action's countdown.
        return base.Run();
    }
}
