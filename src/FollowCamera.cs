/*
 * Third-person orbit camera that replaces LateUpdate entirely, so the base UpdateCamera, shake and
 * kickback do not run for it. Each frame it applies aim input to pitch (-90..80) and yaw, places
 * itself FollowDistance behind Target and looks at it. It then shifts by offset and pulls in on a
 * layer 8 linecast hit.
 */
using UnityEngine;

public class FollowCamera : CameraBase {

    public bool restrictMovement;
    public float minFollowDistance = 4;

    private Vector3 movement;

    public float movementSpeed = 2;
    public float ACC = 1;
    public float FRIC = 3;

	// Use this for initialization
	public override void Start () {
        base.Start();
        // Offset is the world start offset from Target, but only x and y are applied later, along
        // the camera's right and up.
        offset = transform.position - Target.position;
    }
	
    public override void LateUpdate()
    {
        transform.position = CameraCenter;
        if (restrictMovement)
        {
            transform.LookAt(Target);
        }
        Vector3 euler = transform.eulerAngles;

        float rotateY = Input.GetAxis(horizontalAxis) * sweepSpeed * Time.deltaTime;
        float rotateX = Input.GetAxis(verticalAxis) * sweepSpeed * Time.deltaTime;

        if(euler.x > 180)
        {
            euler.x = euler.x - 360;
        }
        pitch = Mathf.Clamp(euler.x + rotateX, -90, 80);
        euler.x = pitch;
        euler.y += rotateY;
        
        transform.eulerAngles = euler;

        transform.position = Target.position - transform.forward * FollowDistance;
        CameraCenter = transform.position;
        transform.LookAt(Target);

        transform.position += transform.right * offset.x + transform.up * offset.y;

        RaycastHit hit = new RaycastHit();
        if (Physics.Linecast(Target.transform.position, transform.position, out hit, 1 << 8))
        {
            transform.position = hit.point + transform.forward;
        }
    }
}
