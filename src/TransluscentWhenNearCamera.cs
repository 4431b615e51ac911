/*
 * Outside cutscenes, swaps to a see-through material when the offset point is within
 * TransparentDistance of the main camera, fading alpha with distance.
 */
using UnityEngine;

public class TransluscentWhenNearCamera : MonoBehaviour {

	public float TransparentDistance = 4;
	public Renderer r;
	public Material FarMaterial;
	public Material NearMaterial;

	public Vector3 Offset;
	
	void Update () {
		if(!GameManager.InCutscene && Vector3.Distance(transform.position+Offset, Camera.main.transform.position) < TransparentDistance)
		{
			// Alpha is distance divided by range, so 2 out of 4 gives 0.5. It is set on
			// NearMaterial itself, so every user of that material shares it.
			float level = Vector3.Distance(transform.position + Offset, Camera.main.transform.position) / TransparentDistance;
			r.material = NearMaterial;
			NearMaterial.color = new Color(NearMaterial.color.r, NearMaterial.color.g, NearMaterial.color.b, level);
		}
		else
		{
			r.material = FarMaterial;
		}
	}
}
