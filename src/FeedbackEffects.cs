/*
 * Drives the visual and audio reaction to being hit: shaking, squash-and-stretch wobble, material
 * flashing, a freeze timer, a hit sound, a particle burst and a camera freeze message. The
 * TakeDamage overloads, SimulateHit and TakeBossDamage only set magnitudes and timers. Update then
 * plays these out frame by frame as they count down. The damaged timer works as a cooldown, so a
 * TakeDamage call within DamagedInvinceTime of an accepted one adds no new feedback. Setting Death
 * keeps the object flashing and shaking without end.
 */
using UnityEngine;

public class FeedbackEffects : MonoBehaviour {
    public Transform VisualObject;
    public Vector3 VOOrigin;
    public AudioClip HitSound;
    public AudioSource audioSource;
    public int ParticleAmt;

    public float DamagedInvinceTime = 0.2f;
    /// <summary>
    /// Seconds left in the cooldown after an accepted hit. While it is above zero, both TakeDamage
    /// overloads do nothing.
    /// </summary>
    protected float damaged;

    private float WobbleTime;
    private float WobbleMagnitude;
    public float WobbleRate = 40;
    public float WobbleDecay = 7;

    /// <summary>
    /// Counted down in Update and set by Freeze.
    /// </summary>
    public float FreezeTime;

    public float HitWobbleRate;
    public float HitShakeRate;
    public float HitFreezeRate;
    public float HitCameraFreezeRate;

    private float ShakeTime;
    private float ShakeMagnitude;
    public float ShakeDecay = 7;

    public float FlashTime;
    public float FlashingRate = 10;
    public Material[] OldMaterials;
    public Renderer mainRenderer;
    public float HitFlashingTime = 0.5f;
    public Material flashMaterial;
    public bool Death;

    // Use this for initialization
    void Start () {
        // The resting local position is saved so that shake offsets are applied around it and it
        // is restored when shaking ends.
        VOOrigin = VisualObject.localPosition;
        audioSource = gameObject.GetComponent<AudioSource>();
        if (mainRenderer == null)
        {
            mainRenderer = VisualObject.GetComponentInChildren<Renderer>();
        }
        
        // The original materials are kept so the flash can restore them after swapping in the hit
        // material.
        OldMaterials = mainRenderer.materials;
        flashMaterial = Resources.Load("HitMaterial") as Material;
        if(gameObject.GetComponent<ObjectBase>() != null)
        {
            // An ObjectBase on the same object supplies the cooldown length, so both use one
            // value.
            DamagedInvinceTime = gameObject.GetComponent<ObjectBase>().DamagedInvinceTime;
        }
    }
    public virtual void Update ()
    {
        if (damaged > 0)
        {
            damaged -= Time.deltaTime;
        }   
        if (FreezeTime > 0)
        {
            FreezeTime -= Time.deltaTime;
        }
        UpdateShake();
        UpdateFlash();
        UpdateWobble();
        UpdateShake();
    }
    public void UpdateFlash()
    {
        // While Death is set, an expired flash timer is topped up by one second, so flashing never
        // stops.
        if (Death && FlashTime <= 0)
        {
            FlashTime += 1;
        }
        if (FlashTime > 0 || Death)
        {
            FlashTime -= Time.deltaTime;

            // The parity of floor(FlashTime × FlashingRate) picks the material. With rate 10,
            // FlashTime 0.45 gives 4 (flash material) and 0.35 gives 3 (original), so the look
            // flips every 0.1 seconds.
            if (Mathf.FloorToInt(FlashTime * FlashingRate) % 2 == 0)
            {
                Material[] values = new Material[mainRenderer.materials.Length];
                for (int i = 0; i < mainRenderer.materials.Length; i++)
                {
                    values[i] = flashMaterial;
                }
                mainRenderer.materials = values;
            }
            else
            {
                mainRenderer.materials = OldMaterials;
            }
            if (FlashTime <= 0)
            {
                mainRenderer.materials = OldMaterials;
            }
        }
    }
    public void UpdateWobble ()
    {
        if (WobbleMagnitude > 0)
        {
            // Scale follows the sine and cosine of magnitude × rate, so X/Z and Y stretch out of
            // phase. For magnitude 0.2 and rate 40, sin(8)≈0.99 and cos(8)≈-0.15 give a scale of
            // about (1.2, 0.97, 1.2).
            VisualObject.transform.localScale = new Vector3(1+Mathf.Sin(WobbleMagnitude*WobbleRate)*WobbleMagnitude, 
                1+Mathf.Cos(WobbleMagnitude * WobbleRate) * WobbleMagnitude, 
                1 + Mathf.Sin(WobbleMagnitude * WobbleRate) * WobbleMagnitude);
            // Magnitude falls by WobbleDecay per second. Once it is at or below zero, the scale
            // snaps back to one.
            WobbleMagnitude -= Time.deltaTime * WobbleDecay;
        }
        else
        {
            VisualObject.transform.localScale = Vector3.one;
        }
    }
    public void UpdateShake()
    {
        if (Death)
        {
            // While dying, the shake is reset to half the hit strength on every call, so it never
            // decays.
            ShakeMagnitude = HitShakeRate/2;
        }
        if (ShakeMagnitude > 0)
        {
            // The offset is random on X and Z within plus or minus half the magnitude. Height is
            // left unchanged.
            VisualObject.transform.localPosition = VOOrigin+new Vector3(Random.value*ShakeMagnitude-ShakeMagnitude/2, 0, 
                Random.value * ShakeMagnitude - ShakeMagnitude / 2);
            ShakeMagnitude -= Time.deltaTime * ShakeDecay;
        }
        else
        {
            VisualObject.transform.localPosition = VOOrigin;
        }
    }
	// Called when something tries to hurt you
	public virtual void TakeDamage (Damager source) {
		// Shake and freeze scale with the source damage, but the wobble does not.
		if (damaged <= 0)
		{
			Shake(source.Damage*HitShakeRate);
			Wobble(HitWobbleRate);
			Freeze(source.Damage * HitFreezeRate);

            if(audioSource != null && HitSound != null)
            {
                audioSource.PlayOneShot(HitSound);
            }

            // The camera freeze length is damage × HitCameraFreezeRate, sent by message to the
            // main camera.
            Camera.main.SendMessage("Freeze", source.Damage * HitCameraFreezeRate);

            if (GlobalParticleEmitter.instance != null)
            {
                GlobalParticleEmitter.instance.Burst(ParticleAmt);
            }

            // The cooldown and flash are set only here. A hit inside the cooldown neither restarts
            // the flash nor extends the timer.
            damaged = DamagedInvinceTime;
            FlashTime = HitFlashingTime;
		}
	}

    /// <summary>
    /// Plays the hit feedback at base strength, ignoring the cooldown, and sends no camera freeze.
    /// </summary>
    public void SimulateHit()
    {
        Shake(HitShakeRate);
        Wobble(HitWobbleRate);
        Freeze(HitFreezeRate);

        if (audioSource != null && HitSound != null)
        {
            audioSource.PlayOneShot(HitSound);
        }

        if (GlobalParticleEmitter.instance != null)
        {
            GlobalParticleEmitter.instance.Burst(ParticleAmt);
        }

        damaged = DamagedInvinceTime;
        FlashTime = HitFlashingTime;
    }

    public virtual void TakeDamage(float dmg)
    {
        if (damaged <= 0)
        {
            // Shake grows by a quarter of the base rate for each point of damage above one. For
            // example, dmg 5 gives HitShakeRate × 2.
            Shake(HitShakeRate + (dmg-1) * HitShakeRate * 0.25f);
            Wobble(HitWobbleRate);
            Freeze(HitFreezeRate);

            if (audioSource != null && HitSound != null)
            {
                audioSource.PlayOneShot(HitSound);
            }
            Camera.main.SendMessage("Freeze", dmg * HitCameraFreezeRate);

            if (GlobalParticleEmitter.instance != null)
            {
                GlobalParticleEmitter.instance.Burst(ParticleAmt);
            }

            damaged = DamagedInvinceTime;
            FlashTime = HitFlashingTime;
        }
    }

    /// <summary>
    /// Boss hits ignore the damaged timer and instead return early while ObjectBase reports
    /// isDamaged. They shake and wobble scaled by damage but set no flash, freeze or cooldown.
    /// </summary>
    public virtual void TakeBossDamage(int Damage)
    {
        if(gameObject.GetComponent<ObjectBase>() != null)
            if(gameObject.GetComponent<ObjectBase>().isDamaged())
                return;

        Shake(Damage * HitShakeRate);
        Wobble(Damage * HitWobbleRate);
        
        if (audioSource != null && HitSound != null)
        {
            audioSource.PlayOneShot(HitSound);
        }

        Camera.main.SendMessage("Freeze", Damage * HitCameraFreezeRate);
    }

	/// <summary>
	/// Shake, Wobble, Freeze and Flash replace the current value rather than add to it. A weaker
	/// hit can therefore shorten a stronger effect already running.
	/// </summary>
	public void Shake(float magnitude)
	{
		ShakeMagnitude = magnitude;
	}
	
				
	public void Wobble(float magnitude)
	{
		WobbleMagnitude = magnitude;
	}
	
	public void Freeze(float time)
	{
		FreezeTime = time;
	}
	public void Flash(float time)
	{
		FlashTime = time;
	}
}
