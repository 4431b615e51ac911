/*
 * Moves and turns a camera around a target Character in one of five modes chosen through SetMode:
 * an orbiting follow view, an over-the-shoulder aim view, a lock-on view that frames the target
 * and its current enemy, a first-person view and a diorama view that follows along fixed axes.
 * UpdateCamera runs the chosen mode, starting each step from UnmodifiedPosition, which is the
 * result of the previous mode step. Follow, LockOn and BehindTheShoulder damp toward their goal
 * from the pose the previous step left, then push the camera in front of layer-8 geometry with
 * SnapInFront. Follow and LockOn also scale their damping by AngleTimer, which ResetDamping
 * zeroes.
 */
using UnityEngine;
using Rewired;

public class MultiCamera : CameraBase
{       
    private CameraMode mode;
    private Rewired.Player p;

    [Header("General Variables")]
    public float minFollowDistance = 4.0f;
    public float MovementSpeed = 2.0f;
    public float ACC = 1.0f;
    public float FRIC = 3.0f;
    public float MovementDampening = 5.0f;
    public float AngleDampening = 1.0f;
    private Vector3 movement;

    public float movementZoom;
    public float movementAngle;
    public float targetMovementAngle;
    public float zoomSpeed = 0.2f;
    public float angleSpeed = 0.2f;
    
    public float pitchMin = -80.0f;
    public float pitchMax = 80.0f;
    public bool Follow_restrictMovement = false;

    [Header("Follow Variables")]
    public Vector3 FollowOffset = new Vector3();

    [Header("Shoulder Variables")]
    public Vector3 AimOffset = new Vector3(1, 0, 0);
    public bool followPlayerRotation = true;
    public bool controlPlayer = true;

    [Header("LockOn Variables")]
    public Vector3 LockOnOffset = new Vector3(1, 0, 0);
    public float Height = 8.0f;

    public Vector3 TargetOffset = new Vector3(0, 0, 0);

    //Movement Data
    private Vector3 UnmodifiedPosition;
    /// <summary>
    /// Pose stored at the end of the last damped step. Follow restores it before computing its
    /// goal, and NewFollow resets it to the current transform.
    /// </summary>
    private Quaternion oldR;
    private Vector3 oldP;

    /// <summary>
    /// Last known target position in Follow, or the camera's entry position in LockOn and
    /// BehindTheShoulder. Follow's very first frame places the camera FollowDistance behind it.
    /// </summary>
    private Vector3 OldLocation = new Vector3();
    private bool StartFollow = true;

    //Only affects following cameras
    public float AngleTimer = 1.0f;
    private float AngleResetSpeed = 2.0f;

    [Header("Diorama Variables")]
    public float DirectFollowMinX = -5.0f;
    public float DirectFollowMaxX = 5.0f;
    public float XFollowRatio = 0.9f;

    public bool SnapInFrontOfObjects = true;
    private Vector3 SnapOffset = new Vector3(0, 2, 0);
    public float SnapDistance = 0.3f;

    private float GroundedElevation = 0;
    private float TargetGroundedElevation = 0;
    
    void Awake()
    {
        p = ReInput.players.GetPlayer(0);
    }
    
    // At start we take our transform atop the player and call it a day.
    public override void Start()
    {
        if (Target == null)
            Target = Player.instance;

        StartFollowDistance = FollowDistance;
        transform.position = GetCenter(Target) - transform.forward * FollowDistance;

        UnmodifiedPosition = transform.position;
        oldP = transform.position;
        oldR = transform.rotation;
        GroundedElevation = Target.transform.position.y;
        base.Start();
    }

    public override void UpdateCamera()
    {
        //If the target is downed, look at them
        if (Target.GetComponent<Character>().Falling || !Target.GetComponent<Character>().enabled)
        {
            // A falling or disabled target skips the base update and all mode logic, so the camera
            // keeps its position and only turns to face the target.
            transform.LookAt(Target);
           return;
        }

        //Base update
        base.UpdateCamera();

        // Discards position changes made after the last mode step, including any made by the base
        // update, so each mode step builds on its own previous result.
        transform.position = UnmodifiedPosition;

        if (mode == CameraMode.FOLLOW)
        {
            Follow();
        }
        else if(mode == CameraMode.SHOULDER)
        {
            BehindTheShoulder();
        }
        else if (mode == CameraMode.LOCKON)
        {
            LockOn();            
        }
        else if (mode == CameraMode.FIRSTPERSON)
        {
            FirstPerson();
        }
        else if (mode == CameraMode.DIORAMA)
        {
            DioramaCamera();
        }
        else
        {
            forwardNormal = transform.forward;
        }

        UnmodifiedPosition = transform.position;

        if (AngleTimer < 1.0f)
        {
            // Example: after ResetDamping, 0.25 s at 2 per second gives an AngleTimer of 0.5,
            // which halves the damping factor in Follow and LockOn.
            AngleTimer = Mathf.Min(AngleTimer + (AngleResetSpeed * Time.deltaTime), 1.0f);
        }
    }

    /* This component manages the Aim cameras. These cameras are characterized by having a reticle on the screen and are almost always first-person.
     * The camera will always focus on the reticle while being placed behind the player's head by AimOffset.*/

    //Behind the Shoulder
    public void BehindTheShoulder()
    {
        Character targetScript = Target.GetComponent<Character>();
        Vector3 oldP = transform.position;

        //Calculate player rotation axis
        transform.position = CameraCenter;
        float SavedX = transform.eulerAngles.x; //The saved X rotation - to avoid mouselook interpreting the rotation weirdly.

        if (followPlayerRotation)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, Target.rotation.eulerAngles.y, transform.eulerAngles.z);
        }
        transform.position = GetCenter(Target) + transform.forward * -FollowDistance;

        Vector3 eye = new Vector3(SavedX, transform.eulerAngles.y, transform.eulerAngles.z);

        float rotationYaw = p.GetAxis(horizontalAxis) * sweepSpeed * Time.deltaTime;     //The horizontal axis mouselook rotation
        float rotationPitch = p.GetAxis(verticalAxis) * sweepSpeed * Time.deltaTime;     //The vertical axis mouselook rotation 

        // Euler angles come back in the range 0 to 360, so 350 becomes -10 before clamping;
        // without this, a slight upward look would clamp to pitchMax.
        if (eye.x > 180)
            eye.x -= 360;
        pitch = Mathf.Clamp(eye.x + rotationPitch, pitchMin, pitchMax);

        eye.x = pitch;
        eye.y += rotationYaw;

        transform.eulerAngles = eye;

        //Set new destination position

        transform.position = GetCenter(Target) + transform.forward * -FollowDistance;

        /////////////
        
        CameraCenter = transform.position;

        CalculateZoom(targetScript);

        offset = AimOffset;
        transform.position = transform.position + (offset.x * transform.right) + (offset.y * transform.up) + (transform.forward * movementZoom);

        // Moves MovementDampening × deltaTime of the way to the goal, which is about 8% per frame
        // at the default of 5 and 60 fps.
        transform.position = Vector3.Lerp(oldP, transform.position, MovementDampening * Time.deltaTime);

        this.oldP = transform.position;
        OldLocation = oldP;
        this.oldR = transform.rotation;
        SnapInFront();
    }

    //First person
    public void FirstPerson()
    {
        Character targetScript = Target.GetComponent<Character>();

        float SavedX = transform.eulerAngles.x; //The saved X rotation - to avoid mouselook interpreting the rotation weirdly.

        transform.position = targetScript.transform.position + FollowOffset;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, Target.rotation.eulerAngles.y, transform.eulerAngles.z);

        Vector3 eye = new Vector3(SavedX, transform.eulerAngles.y, transform.eulerAngles.z);

        float rotationYaw = p.GetAxis(horizontalAxis) * sweepSpeed * Time.deltaTime;     //The horizontal axis mouselook rotation
        float rotationPitch = p.GetAxis(verticalAxis) * sweepSpeed * Time.deltaTime;     //The vertical axis mouselook rotation 

        if (eye.x > 180)
            eye.x -= 360;
        pitch = Mathf.Clamp(eye.x + rotationPitch, pitchMin, pitchMax);

        eye.x = pitch;
        eye.y += rotationYaw;

        transform.eulerAngles = eye;
    }

    //Sets the destination position to the flow position; useful for cuts.
    public void NewFollow()
    {
        oldP = transform.position;
        oldR = transform.rotation;
        SnapInFront();
    }

    //The following Camera
    public void Follow()
    {
       Character targetScript = Target.gameObject.GetComponent<Character>();
      
       // Restores the pose stored before last frame's SnapInFront, so the collision push never
       // feeds back into the orbit.
       transform.position = oldP;
       transform.rotation = oldR;

       //If it's just starting up, set it at the player
       if (StartFollow)
            transform.position = OldLocation - (transform.forward * FollowDistance);

        StartFollow = false;
        OldLocation = Target.transform.position;

        float SavedX = transform.eulerAngles.x; 
        //Look at the player
        if (Follow_restrictMovement)
            transform.LookAt(Target, Vector3.up);     //Look at the target.

        Vector3 eye = new Vector3(SavedX, transform.eulerAngles.y, transform.eulerAngles.z);
        transform.eulerAngles = eye;

        // Both dot products lie in [-1, 1]. movementDirection is 1 when the target walks straight
        // away from the camera and -1 when it walks toward it; movementAngleDir measures the same
        // along the camera's right. Standing still gives 0 for both.
        float movementDirection = Vector3.Dot(targetScript.WalkMovement.normalized, transform.forward);
        float movementAngleDir = Vector3.Dot(targetScript.WalkMovement.normalized, transform.right);
        forwardNormal = transform.forward;

        if(!targetScript.Falling)
            transform.position = GetCenter(Target) - transform.forward * FollowDistance;   // Set to a good distance away from the player

        movementAngle = Mathf.Lerp(movementAngle, targetMovementAngle * movementAngleDir, angleSpeed);

        transform.LookAt(Target);

        Quaternion newR = transform.rotation;
        transform.rotation = Quaternion.Slerp(oldR, newR, AngleDampening * AngleTimer * Time.deltaTime);

        transform.eulerAngles = eye;

        CameraCenter = transform.position;

        // Moving away pulls the camera back and moving toward it pushes the camera in. If
        // MaxZoomOut were 3, walking straight away would set the goal to -3, and movementZoom
        // would close zoomSpeed (20%) of the remaining gap each frame.
        if (movementDirection > 0)
            movementZoom = Mathf.Lerp(movementZoom, movementDirection * -MaxZoomOut, zoomSpeed);
        else
            movementZoom = Mathf.Lerp(movementZoom, movementDirection * -MaxZoomIn, zoomSpeed);

        offset = FollowOffset;       //You can have an additional offset for the camera.
        // Offset and zoom are skipped while the target falls, matching the skipped reposition
        // behind it.
        if (!targetScript.Falling)
            transform.position += (transform.right * offset.x + transform.up * offset.y + transform.forward * movementZoom);

        transform.position = Vector3.Lerp(oldP, transform.position, MovementDampening * Time.deltaTime);

        //The up and down stuff.
        eye = transform.eulerAngles;

        if (eye.x > 180)
            eye.x -= 360;

        Vector3 OldEye = eye;

        float rotationYaw = p.GetAxis(horizontalAxis) * sweepSpeed * Time.deltaTime;     //The horizontal axis mouselook rotation
        float rotationPitch = p.GetAxis(verticalAxis) * sweepSpeed * Time.deltaTime;     //The vertical axis mouselook rotation 
        pitch = Mathf.Clamp(eye.x + rotationPitch, pitchMin, pitchMax);

        eye.x = pitch;
        eye.y += rotationYaw;

        // Only the pitch part of this difference is used. When the clamp stops the pitch, for
        // example at 80 with more input in the same direction, the difference is 0 and the orbit
        // halts at the limit.
        Vector3 NewRotation = eye - OldEye;     //Find the difference

        // Orbits around the target's centre instead of turning in place, so the target stays
        // framed while the view swings.
        transform.RotateAround(GetCenter(Target), transform.up, rotationYaw);
        transform.RotateAround(GetCenter(Target), transform.right, NewRotation.x);
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);

        // Stored before SnapInFront so the collision push is not carried into the next frame's
        // damping.
        oldP = transform.position;
        oldR = transform.rotation;
        SnapInFront();
    }

    /// <summary>
    /// Returns the transform's position, raised by its Character's CenterOffset when it has a
    /// Character. The orbiting modes aim and rotate around this point.
    /// </summary>
    public Vector3 GetCenter(Transform t)
    {
        Vector3 returnVect = t.transform.position;
        if (t.GetComponent<Character>() != null)
        {
            returnVect += t.GetComponent<Character>().CenterOffset;
        }
        return returnVect;
    }

    //LockOn Camera
    public void LockOn()
    {
        LockOnTarget targetLockOn = Target.GetComponent<LockOnTarget>();
        Quaternion oldR = transform.rotation;
        Vector3 oldP = transform.position;

        //Calculate player rotation axis
        transform.position = CameraCenter;
        float SavedX = transform.eulerAngles.x; //The saved X rotation - to avoid mouselook interpreting the rotation weirdly.

        // With no current enemy the position stays at CameraCenter. With an enemy, the camera goes
        // FollowDistance from the target's centre on the side away from the enemy, then Height
        // upward.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, Target.rotation.eulerAngles.y, 0);

        //First position the camera normally.       
        if (targetLockOn.currentTarget != null)
        {
            //Position the camera between the target and the player, with the height stuff.
            transform.position = GetCenter(Target) + (GetCenter(targetLockOn.currentTarget) - GetCenter(Target)).normalized * -FollowDistance + (Vector3.up * Height);
        }
        
        //Change the center
        CameraCenter = transform.position;

        //Only happens if the camera is at a negative vertical Y position.
        float yDifference = Mathf.Min(Vector3.Dot(transform.position - GetCenter(Target), Vector3.up), 0);

        //Offset it a bit        
        offset = LockOnOffset;
        // yDifference is how far the camera sits below the target's centre, or 0 if it is above
        // it. The camera is raised by half of that, so being 2 units below becomes 1 unit below.
        transform.position = transform.position + (offset.x * transform.right) + (offset.y * transform.up) + (transform.up * -yDifference * 0.5f);

        if (targetLockOn.currentTarget != null)
        {
            // Aims at a point one third of the way from the target to the enemy, which keeps both
            // in view with the target nearer the middle of the screen.
            transform.LookAt(GetCenter(Target) + ((GetCenter(targetLockOn.currentTarget) - GetCenter(Target)) * 0.33f));
        }

        Quaternion newR = transform.rotation;

        transform.rotation = Quaternion.Slerp(oldR, newR, AngleDampening * AngleTimer * Time.deltaTime);

        transform.position = Vector3.Lerp(oldP, transform.position, MovementDampening * AngleTimer * Time.deltaTime);

        OldLocation = oldP;
        this.oldP = transform.position;
        this.oldR = transform.rotation;
        SnapInFront();
    }

    public void DioramaCamera()
    {
        Character targetScript = Target.GetComponent<Character>();
        transform.position = CameraCenter;

        //Update the grounded elevation
        if (Target.GetComponent<Character>().isGrounded)
        {
            // Only grounded frames update the goal height, so a jump leaves the camera level until
            // the target lands.
            TargetGroundedElevation = Target.transform.position.y;
        }

        // Differences under 1 unit snap at once, and larger ones close by 20% per frame; for
        // example, a 5-unit step leaves 4 after one frame.
        if (Mathf.Abs(TargetGroundedElevation - GroundedElevation) < 1)
        {
            GroundedElevation = TargetGroundedElevation;
        }
        else
        {
            GroundedElevation = Mathf.Lerp(GroundedElevation, TargetGroundedElevation, 0.2f);
        }

        float XPos = 0;
        float XTarget = 0;

        // Inside [DirectFollowMinX, DirectFollowMaxX] the camera tracks x exactly; beyond that
        // range, the excess is scaled. With the defaults and the target at x = 10, XPos = 5 + 5 ×
        // 0.9 = 9.5 and the look point is 5 + 5 × 0.8 = 9, so the camera lags behind and turns
        // slightly back toward the middle.
        if (targetScript.transform.position.x < DirectFollowMinX)
        {
            XPos = DirectFollowMinX + ( (targetScript.transform.position.x - DirectFollowMinX) * XFollowRatio);
            XTarget = DirectFollowMinX + ((targetScript.transform.position.x - DirectFollowMinX) * 0.8f);
        }                   
        else if (targetScript.transform.position.x > DirectFollowMaxX)
        {
            XPos = DirectFollowMaxX + ( (targetScript.transform.position.x - DirectFollowMaxX) * XFollowRatio);
            XTarget = DirectFollowMaxX + ((targetScript.transform.position.x - DirectFollowMaxX) * 0.8f);
        }
        else
        {
            XTarget = XPos = targetScript.transform.position.x;
        }

        // Adds to CameraCenter, which this mode never updates. The result is that base plus a
        // height of 90% of the grounded elevation plus Height, and a z of 70% of the target's z
        // minus FollowDistance.
        transform.position = transform.position + new Vector3(XPos, (GroundedElevation * 0.9f) + Height, (targetScript.transform.position.z * 0.7f) - FollowDistance) + offset;
        transform.LookAt(new Vector3(XTarget, targetScript.transform.position.y * 0.8f, targetScript.transform.position.z * 0.8f) + TargetOffset);
    }
    
    public void ResetDamping()
    {
        AngleTimer = 0;
    }

    public void CalculateZoom(Character character)
    {
        // Zoom moves at zoomSpeed units per second toward a goal set by the Character's speed
        // fraction: backing up gives a positive goal (zoom in) and moving forward a negative one
        // (zoom out). For example, zoomSpeed 0.2 at full forward speed with a MaxZoomOut of 2
        // takes 10 s to reach -2. A goal that is already passed is taken at once.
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


    public void SnapInFront()
    {
        if(SnapInFrontOfObjects)
        {
            RaycastHit hit = new RaycastHit();

            // Linecasts against layer 8 only, from 2 units above the target's centre to the
            // camera. A hit moves the camera to the hit point, SnapDistance off the surface along
            // its normal, so a wall between camera and target does not block the view.
            if (Physics.Linecast(GetCenter(Target) + SnapOffset, transform.position, out hit, 1 << 8))
            {
                transform.position = hit.point + hit.normal * SnapDistance;
            }
        }
    }
}
