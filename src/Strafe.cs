/*
 * Moves the character sideways relative to a target for a set time. Initialize picks a roughly
 * perpendicular direction once, and each Run pushes along it with AddForce until the countdown
 * empties or an obstacle lies ahead.
 */
using UnityEngine;

public class Strafe : Action
{
    private Vector3 direction;
    private Transform target;
    bool FaceMovement = false;
    float ObstacleCheckDistance = 10;
    float SpeedModifier = 1;
    public Strafe (Transform target, float time)
    {
        this.Timer = new Meter (time);
        this.target = target;
    }

    public Strafe (Transform target, float time, float speed)
    {
        this.Timer = new Meter (time);
        this.target = target;
        this.SpeedModifier = speed;
    }

    public Strafe (Transform target, float time, float speed, bool faceMovement)
    {
        this.Timer = new Meter (time);
        this.target = target;
        this.SpeedModifier = speed;
        this.FaceMovement = faceMovement;
    }

    public Strafe (Transform target, float time, float speed, bool faceMovement, float ObstacleCheckDistance)
    {
        this.Timer = new Meter (time);
        this.target = target;
        this.SpeedModifier = speed;
        this.FaceMovement = faceMovement;
        this.ObstacleCheckDistance = ObstacleCheckDistance;
    }

    protected override AIResult Initialize()
    {
        // Note the order of the z terms: this angle, run through the Cos and the negated Sin
        // below, points at the target on the XZ plane. Example: a controller at the origin and a
        // target at (0,0,10) give -π/2 and the direction (0,0,1).
        float angle = Mathf.Atan2 (controller.transform.position.z - target.position.z,
                         target.position.x - controller.transform.position.x);
        if (FaceMovement) {
            controller.transform.LookAt (controller.transform.position + controller.GetComponent<Character> ().WalkMovement);
        }
        // Turns the angle that faces the target by 90° plus or minus up to 18°, on the side given
        // by RandomSign; with +1 and no jitter, the example above becomes (1,0,0).
        angle = angle + Utilities.RandomSign () * (Mathf.PI / 2 + Random.Range (-0.1f * Mathf.PI, 0.1f * Mathf.PI));
        direction = new Vector3 (Mathf.Cos (angle), 0, -Mathf.Sin (angle));
        // Any result other than -1 counts as an obstacle; on a hit the direction flips to the
        // opposite side, and that side is not checked again.
        if (controller.CheckObstacle (direction * 2) != -1) {
            //Strafe in the other direction.
            direction = new Vector3 (-direction.x, 0, -direction.z);
        }
        return AIResult.SUCCESS;
    }

    protected override AIResult Run()
    {
        if (base.Run () == AIResult.SUCCESS) {
            return AIResult.SUCCESS;
        }

        // Probes ObstacleCheckDistance (10 by default) ahead while moving; on a hit it gives one push
        // back and ends the strafe early.
        if (controller.CheckObstacle (direction * ObstacleCheckDistance) != -1) {
            //Strafe in the other direction.
            controller.gameObject.SendMessage ("AddForce", -direction.normalized * SpeedModifier);
            return AIResult.SUCCESS;
        }
        controller.gameObject.SendMessage ("AddForce", direction * SpeedModifier);
        return AIResult.INPROGRESS;
    }
}
