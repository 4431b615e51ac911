using UnityEngine;

/// <summary>
/// A platform that moves along the waypoints of its WaypointSystem in a loop.
/// </summary>
public class MovingPlatform : ObjectBase
{
	//platform
	private WaypointSystem wp;
	public int WaypointIndex;
	public int Speed;

	public override void Start ()
	{
		wp = GetComponent<WaypointSystem> ();

		base.Start ();
	}

	public override void ActionUpdate ()
	{
		Vector3 Offset = wp.WaypointPositions [WaypointIndex] - transform.position;
		// When the step would overshoot, it snaps exactly onto the waypoint, so it never
		// oscillates around it.
		if (Offset.magnitude <= Speed * Time.deltaTime) {
			CurrentMovement = Offset;
			WaypointIndex++;
			
			if (WaypointIndex >= wp.WaypointPositions.Count) {
				WaypointIndex = 0;
			}
		} else {
			CurrentMovement = Offset.normalized * Speed * Time.deltaTime;
		}
		transform.position += CurrentMovement;
	}

    /// <summary>
    /// Reports this frame's step, presumably so riders can move with the platform.
    /// </summary>
    public override Vector3 GetCombinedMovement()
    {
        return CurrentMovement;
    }
}
