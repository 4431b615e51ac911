using UnityEngine;

/// <summary>
/// Soft targeting: the nearest enemy in front within Range, when there is one.
/// </summary>
public class AutoTarget : MonoBehaviour {

	public float Range = 20f;
	// Half the width of the cone in front, in degrees.
	public float Angle = 45f;
	// Layer 9 holds the enemies, as in Character.GetLockOnTarget.
	public LayerMask TargetLayers = 512;

	public bool targetting;
	public Transform currentTarget;

	void Update () {
		currentTarget = null;
		float nearest = Range;
		foreach(Collider c in Physics.OverlapSphere(transform.position, Range, TargetLayers)){
			Vector3 toTarget = c.transform.position - transform.position;
			if(c.transform == transform || Vector3.Angle(transform.forward, new Vector3(toTarget.x, 0, toTarget.z)) > Angle){
				continue;
			}
			if(toTarget.magnitude <= nearest){
				nearest = toTarget.magnitude;
				currentTarget = c.transform;
			}
		}
		targetting = currentTarget != null;
	}
}
