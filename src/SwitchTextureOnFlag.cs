/*
 * Swaps the renderer's material every frame based on a global flag: FlagOnTexture when set,
 * FlagOffTexture otherwise.
 */
using UnityEngine;

public class SwitchTextureOnFlag : MonoBehaviour {
	public GlobalFlag flag;
	public Material FlagOffTexture;
	public Material FlagOnTexture;
	Renderer r;
	// Use this for initialization
	void Start () {
		r = GetComponent<Renderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		// NONE always counts as on, so an unassigned flag keeps FlagOnTexture.
		if (flag == GlobalFlag.NONE || GameManager.GetGlobalFlag (flag))
			r.material = FlagOnTexture;
		else
			r.material = FlagOffTexture;
	}
}
