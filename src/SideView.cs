using UnityEngine;

public class SideView : CameraBase
{
    public float movementZoom;

    //ZOOM variables
    public float collisionZoom;

    //Variables for combat camera - Free-standing camera that aims at the reticle that spins in circles around the player.
    public Vector3 aimLocation;
    public float Height = 8.0f;

    public float zoomSpeed = 5.0f;

    //AimOffset is for cameras looking behind the player
    public Vector3 AimOffset = new Vector3(1, 0, 0);
    public float AimDistance = 2.0f;

    public bool followPlayerRotation = true;
    public bool controlPlayer = true;

    public Vector3 PreRotationOffset = new Vector3();

    /// <summary>
    /// Sets a fixed-axis side view every frame. The distance is applied on world z, not along the
    /// camera's facing.
    /// </summary>
    public override void Update()
    {
        base.Update();
        //Determine if we should rotate at all.
        if (followPlayerRotation)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, Target.rotation.eulerAngles.y, transform.eulerAngles.z);
        }

        transform.position = Target.position;
        transform.position += new Vector3(0, 0, -FollowDistance) + PreRotationOffset;       //Set the position directly behind the player

        transform.LookAt(Target.position);     //Look at the target.

        transform.position += offset;   //Offset towards location
        // A PixelSnap of -1 turns snapping off. Otherwise each axis is rounded to the nearest
        // multiple of it.
        if (GConsts.PixelSnap != -1)
        {
            transform.position = new Vector3(Mathf.Round(transform.position.x / GConsts.PixelSnap) * GConsts.PixelSnap,
                Mathf.Round(transform.position.y / GConsts.PixelSnap) * GConsts.PixelSnap,
                Mathf.Round(transform.position.z / GConsts.PixelSnap) * GConsts.PixelSnap);
        }
    }
}
