/*
 * Shared camera behaviour: Update runs a frame-counted time freeze and a music crossfade, and
 * LateUpdate calls the overridable UpdateCamera (skipped during cutscenes) and then applies shake
 * and kickback (skipped in menus). Public methods such as PositionShake, Kickback, Freeze and
 * ChangeMusic only set state fields; the per-frame methods consume and decay them. Subclasses
 * supply positioning by overriding Update, UpdateCamera or LateUpdate.
 */
using UnityEngine;

public class CameraBase : MonoBehaviour
{
    public float FollowDistance = 8;
    public float MaxZoomIn = 5;
    public float MaxZoomOut = 10;
    public float MovementDistanceMod = 3;

    public Vector3 offset;

    protected string verticalAxis = "Aim Vertical";
    protected string horizontalAxis = "Aim Horizontal";
    public float sweepSpeed = 40;
    public float pitch;
    public Transform Target;
    public Transform Shop;
    public Vector3 CameraCenter = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3 forwardNormal = new Vector3(0, 0, 0);
    /// <summary>
    /// Captured in Start so ResetDistance can restore it; it stays zero until Start runs.
    /// </summary>
    protected float StartFollowDistance;

    /// <summary>
    /// Its sign drives the crossfade in Update: negative fades out, positive fades in, zero idles.
    /// </summary>
    private float MusicVolumeDirection;
    private float MusicVolume = 1.0f;
    private float VolumeFadeSpeed = 4;

    protected AudioClip LevelMusic;
    protected AudioClip NewMusic;

    protected float PositionShakeMagnitude;
    public float PositionShakeDecay = 7;
    protected float AngleShakeMagnitude;
    public float AngleShakeDecay = 7;

    protected float KickbackAcceleration;
    protected Vector3 KickbackDirection;
    public float KickbackDecay = 7;
    public float FreezeTime;

    public Transform InventoryScreen;
    public bool AngleLock = false;

	// Use this for initialization
	public virtual void Start () {
        // Needs an AudioSource on this object, whereas Update tolerates its absence.
        LevelMusic = GetComponent<AudioSource>().clip;
        StartFollowDistance = FollowDistance;
	}

    // Update is called once per frame
    public virtual void Update()
    {
        if (!GameManager.Paused())
        {
            // FreezeTime counts Update calls, not seconds. Freeze(3) keeps timeScale at 0 while it
            // drops 3, 2, 1, and the call that reaches 0 restores 1. TurnOffFreezeTime's -1 skips
            // this block, but at the default 0 one call still sets and restores timeScale within
            // itself.
            if(FreezeTime >= 0)
            {
                Time.timeScale = 0;
                FreezeTime--;
                if(FreezeTime <= 0)
                {
                    Time.timeScale = 1;
                }
            }


            AudioSource audio = GetComponent<AudioSource>();
            if (audio != null)
            {
                // Example: ChangeMusic(clip, 0.5) fades out at 0.5 × 4 = 2 volume per second,
                // about 0.5 s from full. It then swaps to NewMusic and fades in at 1 × 4 per
                // second whatever the speed. Time.deltaTime is scaled, so a freeze stalls the
                // fade.
                if (MusicVolumeDirection < 0)
                {
                    MusicVolume = Mathf.Max(MusicVolume + Time.deltaTime * MusicVolumeDirection * VolumeFadeSpeed, 0);
                    audio.volume = MusicVolume;

                    if (MusicVolume <= 0)
                    {
                        audio.clip = NewMusic;
                        audio.Play();
                        MusicVolumeDirection = 1;

                        MusicVolumeDirection = Mathf.Abs(MusicVolumeDirection);
                    }
                }
                else if (MusicVolumeDirection > 0)
                {
                    MusicVolume = Mathf.Min(MusicVolume + Time.deltaTime * MusicVolumeDirection * VolumeFadeSpeed, 1);
                    audio.volume = MusicVolume;
                    if (MusicVolume >= 1)
                    {
                        MusicVolumeDirection = 0;
                    }
                }
            }
        }
    }

    public virtual void LateUpdate()
    {
        if (!GameManager.InCutscene)
        {
            UpdateCamera();
        }

        if (!GameManager.InMenu)
        {
            UpdateFeedbackEffects();
        }
    }

    public virtual void UpdateCamera()
    {

    }

    public virtual void UpdateFeedbackEffects()
    {
        if (PositionShakeMagnitude > 0)
        {
            // Each axis gets a random offset in [-m/2, m/2). The magnitude falls linearly, so a
            // magnitude of 1 with decay 7 lasts about 0.14 s.
            transform.position += new Vector3(Random.value * PositionShakeMagnitude - PositionShakeMagnitude / 2,
                                            Random.value * PositionShakeMagnitude - PositionShakeMagnitude / 2,
                                            Random.value * PositionShakeMagnitude - PositionShakeMagnitude / 2);
            
            PositionShakeMagnitude -= Time.deltaTime * PositionShakeDecay;
        }
        if(AngleShakeMagnitude > 0)
        {
            transform.eulerAngles += new Vector3(Random.value * AngleShakeMagnitude - AngleShakeMagnitude / 2,
                                                Random.value * AngleShakeMagnitude - AngleShakeMagnitude / 2,
                                                Random.value * AngleShakeMagnitude - AngleShakeMagnitude / 2);

            AngleShakeMagnitude -= Time.deltaTime * AngleShakeDecay;
        }

        // The vector is added once per frame. Its length grows by KickbackAcceleration × dt,
        // clamped at zero, while the acceleration falls by KickbackDecay per second, so the push
        // swells and then shrinks. Once the length reaches zero, normalized yields zero and this
        // stops.
        if (KickbackDirection.magnitude > 0)
        {
            transform.position += KickbackDirection;
            KickbackDirection = KickbackDirection.normalized * Mathf.Max(KickbackDirection.magnitude + KickbackAcceleration * Time.deltaTime, 0);

            KickbackAcceleration -= KickbackDecay * Time.deltaTime;
        }
    }

    public virtual void CenterCamera()
    {

    }

    public void PositionShake(float magnitude)
    {
        PositionShakeMagnitude = magnitude;
    }

    public void AngleShake(float magnitude)
    {
        AngleShakeMagnitude = magnitude;
    }

    public void Freeze(float time)
    {
        // A running freeze is only replaced by a longer one.
        if (FreezeTime <= 0 || FreezeTime < time)
        {
            FreezeTime = time;
            Time.timeScale = 0;
        }
    }

    public void TurnOffFreezeTime()
    {
        FreezeTime = -1f;
    }

    public void Kickback(Vector3 direction)
    {
        // The first step is always 0.2 units per frame; the input's length becomes the starting
        // acceleration.
        KickbackDirection = direction.normalized * 0.2f;
        KickbackAcceleration = direction.magnitude;
    }

    public void SetTarget(Transform target)
    {
        Target = target;
    }

    public void CreateShop(GameObject character)
    {
        // Requires Shop to carry a ShopScreen and character to carry an Inventory.
        Transform shop = (Transform)Instantiate(Shop);
        shop.gameObject.GetComponent<ShopScreen>().SetCharacter(character.GetComponent<Inventory>());
    }

    public void ChangeMusic(AudioClip music, float speed)
    {
        // Starts a fade when the clip differs from the playing one, or when a fade-out is already
        // heading to another clip, so a later request retargets it.
        if (GetComponent<AudioSource>().clip != music || (MusicVolumeDirection < 0 && NewMusic != music))
        {
            NewMusic = music;
            MusicVolumeDirection = -speed;
        }
    }

    public void ChangeLevelMusic(AudioClip music, float speed)
    {
        if (GetComponent<AudioSource>().clip != music)
        {
            NewMusic = music;
            MusicVolumeDirection = -speed;
            // Recording it lets RevertMusic return to this clip.
            LevelMusic = music;
        }
    }

    public void RevertMusic()
    {
        NewMusic = LevelMusic;
        MusicVolumeDirection = -1;
    }

    public void SetDistance(float Distance)
    {
        FollowDistance = Distance;
    }

    public void SetCenter(Vector2 center)
    {
        // The Vector2 converts to a Vector3 with z set to 0.
        CameraCenter = center;
    }

    public void ResetDistance() {
        FollowDistance = StartFollowDistance;
    }
}
