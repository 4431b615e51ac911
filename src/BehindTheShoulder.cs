/*
 * Orbits the camera behind Target each frame using aim-axis input, and can copy the target's yaw
 * into the camera and the camera's yaw back into the target. Position is set twice: first to get a
 * look-at rotation, then again after input changes the angles. Offset, zoom and a wall linecast
 * adjust it last.
 */
using UnityEngine;

public class BehindTheShoulder : CameraBase
{
    public float Height = 8f;
    public float movementZoom;
    public float collisionZoom;
    public float zoomSpeed = 5.0f;

    public Vector3 aimLocation;
    public Vector3 AimOffset = new Vector3(1, 0, 0);
    public float AimDistance = 2;
    public bool followPlayerRotation = true;
    public bool controlPlayer = true;

    public override void Update()
    {
        base.Update();
        if (followPlayerRotation)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, Target.rotation.eulerAngles.y, transform.eulerAngles.z);
        }
        transform.position = Target.position + transform.forward * -FollowDistance;
        transform.LookAt(Target.position);

        Vector3 euler = transform.eulerAngles;

        float rotateY = Input.GetAxis(horizontalAxis) * sweepSpeed * Time.deltaTime;
        float rotateX = Input.GetAxis(verticalAxis) * sweepSpeed * Time.deltaTime;

        // Unity reports pitch in 0..360, so 350 becomes -10 here and then clamps to 0; without
        // this, a slight upward tilt would clamp to 80.
        if (euler.x > 180)
        {
            euler.x = euler.x - 360;
        }

        pitch = Mathf.Clamp(euler.x + rotateX, 0, 80);
        euler.x = pitch;
        euler.y += rotateY;

        transform.eulerAngles = euler;
        
        if (controlPlayer)
        {
            Target.eulerAngles = new Vector3(Target.eulerAngles.x, transform.eulerAngles.y, Target.eulerAngles.z);
        }

        transform.position = Target.position + transform.forward * -FollowDistance;
        // CameraCenter records the orbit point before the offset and zoom shift.
        CameraCenter = transform.position;
        transform.position += offset.x * transform.right + offset.y * transform.up + transform.forward * movementZoom * 2;

        RaycastHit hit = new RaycastHit();
        // Mask 1 << 8 tests only layer 8. A hit pulls the camera to the hit point plus one unit
        // along its forward, toward the target.
        if (Physics.Linecast(Target.transform.position, transform.position, out hit, 1 << 8)){
            transform.position = hit.point + transform.forward;
        }
        else
        {
            collisionZoom = 0;
        }
    }
}
