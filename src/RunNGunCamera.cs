/*
 * Each LateUpdate, places a camera behind a target Character in follow, over-the-shoulder or
 * lock-on mode, chosen through SetMode, then adds random position and angle shake. Unlike
 * MultiCamera, it reads Unity's Input axes and applies no damping. Each mode rebuilds the pose
 * from the target, and the follow and shoulder modes also start from CameraCenter, the un-offset
 * orbit point stored the previous frame. A layer-8 hit moves the camera one unit past the hit
 * point along its facing.
 */
using UnityEngine;

public class RunNGunCamera : CameraBase
{
    private CameraMode mode;
    public float minFollowDistance = 4.0f;
    public bool Follow_restrictMovement = false;

    public float MovementSpeed = 2.0f;
    public float ACC = 1.0f;
    public float FRIC = 3.0f;

    public float Height = 8.0f;

    private Vector3 movement;

    public float movementZoom;
    public float collisionZoom;
    public float zoomSpeed = 5.0f;

    //AimOffset is for cameras looking behind the player
    public Vector3 AimOffset = new Vector3(1, 0, 0);
    public float AimDistance = 2.0f;

    public Vector3 aimLocation;
    public bool followPlayerRotation = true;
    public bool controlPlayer = true;

    public float pitchMin = -80.0f;
    public float pitchMax = 80.0f;

    public bool SnapInFrontOfObjects = true;

    /// <summary>
    /// Mode steps are skipped during cutscenes, but the shake below still runs.
    /// </summary>
    public override void LateUpdate()
    {
        if (!GameManager.InCutscene)
        {
            if (mode == CameraMode.FOLLOW)
            {
                Follow();
            }
            else if (mode == CameraMode.SHOULDER)
            {
                BehindTheShoulder();
            }
            else if (mode == CameraMode.LOCKON)
            {
                LockOn();
            }
            else
            {
                forwardNormal = transform.forward;
            }
        }

        if (PositionShakeMagnitude > 0)
        {
            // Each axis gets a uniform offset in [-M/2, M/2]. M falls by PositionShakeDecay per
            // second, so a magnitude of 1 with a decay of 2 lasts half a second.
            transform.position = transform.position + new Vector3(Random.value * PositionShakeMagnitude - PositionShakeMagnitude / 2, Random.value * PositionShakeMagnitude - PositionShakeMagnitude / 2, Random.value * PositionShakeMagnitude - PositionShakeMagnitude / 2);
            PositionShakeMagnitude -= Time.deltaTime * PositionShakeDecay;
        }

        if (AngleShakeMagnitude > 0)
        {
            transform.eulerAngles = transform.eulerAngles + new Vector3(Random.value * AngleShakeMagnitude - AngleShakeMagnitude / 2, Random.value * AngleShakeMagnitude - AngleShakeMagnitude / 2, Random.value * AngleShakeMagnitude - AngleShakeMagnitude / 2);

            // This magnitude shrinks in proportion to itself, about 2% per frame at 50 fps, so it
            // fades gradually instead of ending at a set time.
            AngleShakeMagnitude -= Time.deltaTime * AngleShakeMagnitude;
        }
    }

    /*
     * This component manages the Aim cameras. These cameras are characterized by having a reticle on the screen and are almost always first-person.
     * The camera will always focus on the reticle while being placed behind the player's head by AimOffset.*/

    //Behind the Shoulder
    public void BehindTheShoulder()
    {
        Character targetScript = Target.GetComponent<Character>();

        //Calculate player rotation axis
        transform.position = CameraCenter;

        if (followPlayerRotation)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, Target.rotation.eulerAngles.y, transform.eulerAngles.z);
        }
        // The yaw from followPlayerRotation puts the camera directly behind the target's facing,
        // and LookAt then supplies the pitch that input adjusts.
        transform.position = Target.position + transform.forward * -FollowDistance;

        transform.LookAt(Target.position);     //Look at the target.

        Vector3 eye = transform.eulerAngles;

        float rotationPitch = Input.GetAxis(verticalAxis) * sweepSpeed * Time.deltaTime;     //The vertical axis mouselook rotation 

        // An Euler x of 350 becomes -10, so the clamp treats upward looks as negative.
        if (eye.x > 180)
            eye.x -= 360;
        pitch = Mathf.Clamp(eye.x + rotationPitch, pitchMin, pitchMax);

        eye.x = pitch;

        transform.eulerAngles = eye;

        //Set new destination position

        transform.position = Target.position + transform.forward * -FollowDistance;


        /////////////
        CameraCenter = transform.position;

        CalculateZoom(targetScript);

        // The inherited offset and movementZoom are added after CameraCenter is stored, so they
        // don't accumulate across frames.
        transform.position = transform.position + (offset.x * transform.right) + (offset.y * transform.up) + (transform.forward * movementZoom);

        if (SnapInFrontOfObjects)
        {
            RaycastHit hit = new RaycastHit();
            if (Physics.Linecast(Target.transform.position, transform.position, out hit, 1 << 8))
            {
                // Puts the camera one unit past the blocking surface, along its facing.
                transform.position = hit.point + transform.forward;
            }
            else
            {
                collisionZoom = 0;
            }
        }
    }

    //Following Camera
    public void Follow()
    {

        //Calculate player rotation axis
        transform.position = CameraCenter;
        float SavedX = transform.eulerAngles.x; //The saved X rotation - to avoid mouselook interpreting the rotation weirdly.

        //Look at the player
        if (Follow_restrictMovement)
            transform.LookAt(Target);     //Look at the target.

        Vector3 eye = new Vector3(SavedX, transform.eulerAngles.y, transform.eulerAngles.z);

        float rotationYaw = Input.GetAxis(horizontalAxis) * sweepSpeed * Time.deltaTime;     //The horizontal axis mouselook rotation
        float rotationPitch = Input.GetAxis(verticalAxis) * sweepSpeed * Time.deltaTime;     //The vertical axis mouselook rotation 

        if (eye.x > 180)
            eye.x -= 360;
        // Pitch is clamped to a fixed range of 0 to 80 degrees (level to steeply downward),
        // regardless of pitchMin and pitchMax.
        pitch = Mathf.Clamp(eye.x + rotationPitch, 0, 80);

        eye.x = pitch;
        eye.y += rotationYaw;

        transform.eulerAngles = eye;

        Character targetScript = Target.gameObject.GetComponent<Character>();
        // WalkMovement is not normalized here, so the dot product is a speed along the view.
        float movementDirection = Vector3.Dot(targetScript.WalkMovement, transform.forward);
        forwardNormal = transform.forward;

        transform.position = Target.position - transform.forward * FollowDistance;   // Set to a good distance away from the player

        //Change the center
        CameraCenter = transform.position;
        transform.LookAt(Target);

        float zoomDivided = 1;
        // With a MOVE_MAX_SPEED of 10 and a speed of 10 straight away from the camera, a
        // MovementDistanceMod of 2 gives 1 - 2 = -1, pulling the camera back a unit. A speed of 10
        // toward the camera gives 1 + 1 = 2, moving it two units in. Standing still gives 1.
        if (movementDirection / targetScript.MOVE_MAX_SPEED > 0)
        {
            zoomDivided = (1 + ((-movementDirection * MovementDistanceMod) / targetScript.MOVE_MAX_SPEED));
        }
        else
        {
            zoomDivided = (1 + ((-movementDirection) / targetScript.MOVE_MAX_SPEED));
        }

        transform.position += (transform.right * offset.x + transform.up * offset.y + transform.forward * zoomDivided);       //This is just for aesthetics.

        if (SnapInFrontOfObjects)
        {
            RaycastHit hit = new RaycastHit();

            if (Physics.Linecast(Target.transform.position, transform.position, out hit, 1 << 8))
            {
                transform.position = hit.point + transform.forward;
            }
        }
    }

    //LockOn Camera
    public void LockOn()
    {
        Character targetScript = Target.GetComponent<Character>();
        LockOnTarget targetLockOn = Target.GetComponent<LockOnTarget>();

        // Lock-on rebuilds from the target each frame, behind the target's yaw, instead of
        // starting from CameraCenter.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, Target.rotation.eulerAngles.y, transform.eulerAngles.z);
        transform.position = Target.position + transform.forward * -FollowDistance;

        transform.LookAt(Target.position);     //Look at the target.

        Vector3 eye = transform.eulerAngles;

        float rotationPitch = Input.GetAxis(verticalAxis) * sweepSpeed * Time.deltaTime;     //The vertical axis mouselook rotation 

        if (eye.x > 180)
            eye.x -= 360;
        pitch = Mathf.Clamp(eye.x + rotationPitch, 0, 80);

        eye.x = pitch;

        transform.eulerAngles = eye;

        transform.position = Target.position + transform.forward * -FollowDistance;

        CameraCenter = transform.position;

        CalculateZoom(targetScript);

        // movementZoom counts double in this mode.
        transform.position = transform.position + (offset.x * transform.right) + (offset.y * transform.up) + (transform.forward * movementZoom * 2);

        RaycastHit hit = new RaycastHit();

        // Turns toward the current enemy before the collision check, and that check runs even when
        // SnapInFrontOfObjects is off.
        transform.LookAt(targetLockOn.currentTarget);

        if (Physics.Linecast(Target.transform.position, transform.position, out hit, 1 << 8))
        {
            transform.position = hit.point + transform.forward;
        }
        else
        {
            collisionZoom = 0;
        }
    }

    public void CalculateZoom(Character character)
    {
        // Same zoom rule as MultiCamera, but the default zoomSpeed of 5 per second reaches a goal
        // of, for example, -2 in 0.4 s.
        if (character.SpeedPercentage() < 0)
        {
            movementZoom = Mathf.Min(movementZoom + (zoomSpeed * Time.deltaTime), MaxZoomIn * -character.SpeedPercentage());
        }
        else
        {
            movementZoom = Mathf.Max(movementZoom - (zoomSpeed * Time.deltaTime), -MaxZoomOut * character.SpeedPercentage());

        }
    }

    public void SetMode(CameraMode m)
    {
        mode = m;
    }
}
