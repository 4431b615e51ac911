/*
 * Drives a scene-wide hallucination effect from a static level. Above zero it cycles the fog
 * colour, swings the field of view (and the fog density from level 2 up), swaps the skybox, and
 * shows only the registered HallucinationObjects whose threshold is met. At zero it restores the
 * fog, camera and skybox values captured in Awake. The level, the defaults and the object registry
 * are static and shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class HallucinationManager : MonoBehaviour {

	void Awake()
	{
		DefaultFogColor = RenderSettings.fogColor;
		DefaultFogDensity = RenderSettings.fogDensity;
		DefaultFOV = Camera.main.fieldOfView;
		DefaultSkybox = RenderSettings.skybox;
		// Clearing the static registry drops entries left over from the previous scene.
		HallucinationObjects.Clear ();
	}

	void Start () {
		SetHallucinationLevel (TestStart);
	}
	public static int HallucinationLevel;

	void Update () {
		if (HallucinationLevel > 0) {

			UpdateHallucinations ();

		} else {
			ResetEffects ();
		}
	}

	public Color ColorChange;
	public Material SkyboxChange;

	private static Color DefaultFogColor;
	private static float DefaultFogDensity;
	private static float DefaultFOV;
	private static Material DefaultSkybox;

	private float DensityCounter;
	private float FOVCounter;

	public int TestStart;

	public float FogDensityOscRate=1f;
	public float FogDensityOscMag = 0.3f;
	public float FogDensityMult = 1.1f;
	public float FOVMult = 1.2f;
	public float FOVOscRate = 0.5f;
	public float FOVOscmag=20f;

	public static bool InMysteriousPlace=false;

	public void UpdateHallucinations()
	{
		Color c = RenderSettings.fogColor;
		// Each channel moves by ColorChange per second and wraps with %1. For example, red at 0.95
		// plus 0.1 becomes 0.05, so the colour keeps cycling instead of saturating.
		RenderSettings.fogColor = new Color (
			(c.r + ColorChange.r*Time.deltaTime)%1f, 
			(c.g + ColorChange.g*Time.deltaTime)%1f, 
			(c.b + ColorChange.b*Time.deltaTime)%1f
			);
		if (HallucinationLevel >= 2) {
			DensityCounter += Time.deltaTime * FogDensityOscRate;
			// The counter stays within [-1, 1] because crossing 1 subtracts 2, so sin(counter·π)
			// completes one cycle every 2/rate seconds. With the defaults, density swings ±0.3
			// around 1.1 times the default.
			if (DensityCounter > 1f)
				DensityCounter -= 2f;
			
			RenderSettings.fogDensity = DefaultFogDensity * FogDensityMult + Mathf.Sin (DensityCounter * Mathf.PI) * FogDensityOscMag;
		}

		FOVCounter+=Time.deltaTime*FOVOscRate;

		if (FOVCounter > 1f)
			FOVCounter -= 2f;
		Camera.main.fieldOfView = DefaultFOV * FOVMult + Mathf.Sin (FOVCounter * Mathf.PI)*FOVOscmag;

		RenderSettings.skybox = SkyboxChange;

		foreach (HallucinationObject HO in HallucinationObjects) {

			// An object is shown only when the level meets its threshold and either it is allowed
			// in mysterious places or the player is not in one. Every other object is hidden.
			if(HallucinationLevel>=HO.HallucinationLevel)
			{
				if(HO.ActiveInMysteriousPlace || !InMysteriousPlace)
				{
					HO.gameObject.SetActive(true);
					continue;
				}
			}
			HO.gameObject.SetActive(false);
		}

	}

	public static void SetHallucinationLevel(int h)
	{
		HallucinationLevel = h;
		// Level 0 restores the defaults at once instead of waiting for the next Update.
		if (h == 0) {

			ResetEffects ();
		}
	}

	public static void ResetEffects()
	{
		RenderSettings.fogColor = DefaultFogColor;
		RenderSettings.fogDensity = DefaultFogDensity;
		Camera.main.fieldOfView = DefaultFOV;
		RenderSettings.skybox = DefaultSkybox;

	}

	public static List<HallucinationObject> HallucinationObjects = new List<HallucinationObject>();
}
