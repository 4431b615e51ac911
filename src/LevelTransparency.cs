/*
 * Each late update, casts a line from this object to its CameraBase target and sends
 * SetTransparency with 0 to the first collider in the mask that it hits.
 */
using UnityEngine;

public class LevelTransparency : MonoBehaviour {
	public LayerMask mask;
	// Use this for initialization
	void Start () {
	
	}

	void LateUpdate()
	{
		CameraBase cb = gameObject.GetComponent<CameraBase>();

		RaycastHit hit;
		if (Physics.Linecast(transform.position, cb.Target.position, out hit, mask.value))
		{
			hit.collider.gameObject.SendMessage("SetTransparency", (object)0.0f);
		}

	}
}
