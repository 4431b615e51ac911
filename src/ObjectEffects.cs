/*
 * Gives hit feedback by animating a separate VisualObject: TakeDamage scales damage into shake and
 * wobble magnitudes, plays an optional sound and asks the main camera to freeze. Each frame Update
 * decays both magnitudes linearly, jitters position and squashes scale while they are positive,
 * and returns to the rest pose otherwise, then may snap the visual to a pixel grid. Shake and
 * Wobble overwrite the current magnitude rather than adding to it.
 */
using UnityEngine;

public class ObjectEffects : MonoBehaviour {


    public Transform VisualObject;

	public float WobbleRate = 40;
    public float WobbleDecay = 7;
    float WobbleTime;
    float WobbleMagnitude;

    public float ShakeDecay = 7;
    float ShakeTime;
    float ShakeMagnitude;


    float FlashTime;

    public float HitWobbleRate;
    public float HitShakeRate;
    public float HitFreezeRate;
    public float HitCameraFreezeRate;

    public AudioClip HitSound;

    public AudioSource audioSource;

	// Use this for initialization
	void Start () {
        audioSource = gameObject.GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
		
		if (WobbleMagnitude > 0) {
			// The phase is the magnitude itself, so the oscillation runs through as it decays; y
			// uses cos while x and z use sin, putting the axes out of step.
			VisualObject.localScale = new Vector3 (1 + (Mathf.Sin (WobbleMagnitude * WobbleRate)) * WobbleMagnitude, 1 + (Mathf.Cos (WobbleMagnitude * WobbleRate)) * WobbleMagnitude, 1 + (Mathf.Sin (WobbleMagnitude * WobbleRate)) * WobbleMagnitude);
			WobbleMagnitude -= Time.deltaTime * WobbleDecay;
		} else {
			VisualObject.localScale = Vector3.one;
		}

        if (ShakeMagnitude > 0) {

            // Each axis gets a uniform offset in [-mag/2, mag/2]; a magnitude of 0.4 gives up to
            // ±0.2.
            VisualObject.localPosition = new Vector3(Random.value * ShakeMagnitude - ShakeMagnitude / 2, (Random.value) * ShakeMagnitude - ShakeMagnitude / 2, (Random.value) * ShakeMagnitude - ShakeMagnitude / 2);
			ShakeMagnitude -= Time.deltaTime * ShakeDecay;
		} else {
			VisualObject.localPosition = Vector3.zero;
		}

        
        


        //Snap entity to a pixel grid (to prevent texture flickering when sprites have different bounds)
        if (GConsts.PixelSnap > 0) {

            // Rounds the parent's position, so when snapping is on the shake offset set above is
            // replaced; with PixelSnap 0.0625 an x of 1.03 becomes round(16.48)·0.0625 = 1.0.
            VisualObject.position = new Vector3(Mathf.Round(transform.position.x / GConsts.PixelSnap) * GConsts.PixelSnap, Mathf.Round(transform.position.y / GConsts.PixelSnap) * GConsts.PixelSnap, Mathf.Round(transform.position.z / GConsts.PixelSnap) * GConsts.PixelSnap );

        }
    }

    public virtual void TakeDamage(Damager source) {
        Shake(source.Damage * HitShakeRate);
        Wobble(source.Damage * HitWobbleRate);

        if (audioSource != null) {
            if (HitSound != null) {
                audioSource.PlayOneShot(HitSound);
            }
        }


        
        // Camera.main must exist; the freeze length grows with the damage taken.
        Camera.main.SendMessage("Freeze", source.Damage * HitCameraFreezeRate);    
    }

    public void Shake(float magnitude) {
        ShakeMagnitude = magnitude;
    }

	public void Wobble(float magnitude) {
		WobbleMagnitude = magnitude;
	}

    public void Flash(float time) {
        
    }

}
