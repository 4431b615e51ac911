/*
 * First-person look control: after the base work, it pins the camera to its parent's origin and
 * applies aim-axis input to pitch (clamped to -80..80) and yaw. When controlPlayer is set, it
 * hands the yaw to the parent, so a parent transform is required.
 */
using UnityEngine;

public class FirstPersonCamera : CameraBase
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
        transform.localPosition = Vector3.zero;
        Vector3 euler = transform.eulerAngles;

        float rotateY = Input.GetAxis(horizontalAxis) * sweepSpeed * Time.deltaTime;
        float rotateX = Input.GetAxis(verticalAxis) * sweepSpeed * Time.deltaTime;

        if(euler.x > 180)
        {
            euler.x = euler.x - 360;
        }
        pitch = Mathf.Clamp(euler.x + rotateX, -80, 80);
        euler.x = pitch;
        euler.y += rotateY;

        transform.eulerAngles = euler;
        
        if (controlPlayer)
        {
            // The yaw moves to the parent and the local yaw is zeroed, so the view keeps its world
            // heading while the body turns.
            transform.parent.eulerAngles = new Vector3(transform.parent.eulerAngles.x, transform.eulerAngles.y, transform.parent.eulerAngles.z);
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 0, transform.localEulerAngles.z);
        }

        CameraCenter = transform.position;
    }
}
