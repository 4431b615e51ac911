/*
 * While HallucinationManager.HallucinationLevel is above zero, disables the linked FeedbackEffects
 * component fe and animates this component's own VisualObject with random shake, sine scale
 * wobble, spin and main-texture scrolling. At level zero each frame it restores the saved texture
 * offset, re-enables fe, zeroes the rotation and hides its visual again. Start captures the
 * material and starting offset, and borrows fe's VisualObject when none is set. When both share
 * one VisualObject, no model is shown or hidden and only the transform is animated.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class HallucinationEffects : FeedbackEffects {

	bool oldState;

	public float HallucinationShakeMag;

	public float HallucinationWobbleRate;
	public float HallucinationWobbleMag;

	public Vector3 HallucinationRotateRate;

	float HWobbleCounter;

    public bool HideMain;

    public GameObject MainModel;
    public Material MainMaterial;

    public Vector2 MaterialScrollRate;

   
    public Vector2 StartTexOffset;


    public FeedbackEffects fe;

    // Use this for initialization
    void Start () {

        if (mainRenderer != null)
        {
            // Reading Renderer.material gives this renderer its own material instance, so the
            // scrolling below does not touch other objects sharing the asset.
            MainMaterial = mainRenderer.material;
        }

        if (MainMaterial != null)
        {
            // Saved so the offset can be put back exactly when the hallucination ends.
            StartTexOffset = MainMaterial.GetTextureOffset("_MainTex");

        }

        if (VisualObject == null)
        {
            VisualObject = fe.VisualObject;
        }

		

    }

    public override void Update()
    {

		
		if (HallucinationManager.HallucinationLevel > 0) {
			
			fe.enabled = false;

			if (VisualObject != fe.VisualObject) {
                if (HideMain)
                {
                    MainModel.SetActive(false);
                }

				VisualObject.gameObject.SetActive (true);
			}

			VisualObject.localPosition = new Vector3 (Random.Range (-HallucinationShakeMag, HallucinationShakeMag), Random.Range (-HallucinationShakeMag, HallucinationShakeMag), Random.Range (-HallucinationShakeMag, HallucinationShakeMag));


			if (HallucinationWobbleMag > 0) {
				// All axes scale by 1 + sin(2π·counter)·mag; with mag 0.2 the scale is 1.2 at
				// counter 0.25 and 0.8 at 0.75.
				VisualObject.localScale = new Vector3 (1 + (Mathf.Sin (HWobbleCounter * Mathf.PI * 2)) * HallucinationWobbleMag, 1 + (Mathf.Sin (HWobbleCounter * Mathf.PI * 2)) * HallucinationWobbleMag, 1 + (Mathf.Sin (HWobbleCounter * Mathf.PI * 2)) * HallucinationWobbleMag);
			}

			HWobbleCounter += HallucinationWobbleRate * Time.deltaTime;

			VisualObject.Rotate (HallucinationRotateRate * Time.deltaTime);

			// Wrapping keeps the counter near [0,1), one wobble cycle per unit; a rate of 2 gives
			// two cycles per second.
			if (HWobbleCounter > 1) {
				HWobbleCounter -= 1;
			}

			
			if (MainMaterial != null) {
				// The offset keeps accumulating until the else branch resets it to StartTexOffset.
				MainMaterial.SetTextureOffset ("_MainTex", MainMaterial.GetTextureOffset ("_MainTex") + (MaterialScrollRate * Time.deltaTime));
			}
		} else {

			if (MainMaterial != null)
            {
                MainMaterial.SetTextureOffset("_MainTex", StartTexOffset);

			}

			fe.enabled = true;

			// Reset every frame in the calm state, undoing any spin applied while hallucinating.
			VisualObject.localEulerAngles = Vector3.zero;
			if (VisualObject != fe.VisualObject) {

                if (HideMain) {
                    if (MainModel != null) {
                        MainModel.SetActive(true);
                    }
                }

				VisualObject.gameObject.SetActive (false);
			}
		}
	}

}
