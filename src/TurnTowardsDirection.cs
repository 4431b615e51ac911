/*
 * Turns the controller until its forward points opposite the given direction, as the LookAt below
 * shows, at TurnSpeed degrees per second.
 */
using UnityEngine;

public class TurnTowardsDirection : Action
{
    private Vector3 direction;
    private float TurnSpeed;

    public TurnTowardsDirection (Vector3 direction,float timer, float TurnSpeed)
    {
        this.direction = direction;
        this.TurnSpeed = TurnSpeed;
    }


    protected override AIResult Run()
    {
        // This dot is 1 when the controller is fully aligned; it is compared after the step to
        // detect an overshoot.
        float alignmentBefore = Vector3.Dot (-controller.transform.forward, direction);

        // The 0.01 margins let a near-zero sideways component count as done.
        if (Vector3.Dot (controller.transform.right, direction) > 0.01f) {
            controller.transform.eulerAngles = new Vector3 (controller.transform.eulerAngles.x, controller.transform.eulerAngles.y - TurnSpeed * Time.deltaTime, controller.transform.eulerAngles.z);
        } else if (Vector3.Dot (-controller.transform.right, direction) > 0.01f) {
            controller.transform.eulerAngles = new Vector3 (controller.transform.eulerAngles.x, controller.transform.eulerAngles.y + TurnSpeed * Time.deltaTime, controller.transform.eulerAngles.z);
        } else {

            return AIResult.SUCCESS;
        }

        // Snaps and succeeds when the alignment got worse or rises above 0.95, which is within
        // about 18°.
        if (Vector3.Dot (-controller.transform.forward, direction) < alignmentBefore || Vector3.Dot (-controller.transform.forward, direction) > 0.95) {
            // We cos'd past the direction.
            controller.transform.LookAt (controller.transform.position - direction);
            return AIResult.SUCCESS;
        }



        return AIResult.INPROGRESS;


    }
}
