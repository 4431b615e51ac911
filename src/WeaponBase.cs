/*
 * Runs a per-frame attack state machine. SetCurrentAttack either enters a telegraph (wind-up)
 * phase or starts the attack at once. After the telegraph, Update either fires or, while a
 * chargeable attack is held, runs a charge countdown. The attack phase fires each ShotPattern's
 * volleys through Fire and times hitboxes. The idle phase runs the cooldown and automatic
 * re-triggering. InTelegraph, InAttack and CooldownTimer together make up AttackInProgress, which
 * blocks new attacks. Volley counters and timers live on the ShotPattern objects of CurrentAttack.
 */
using UnityEngine;

public class WeaponBase : MonoBehaviour {
	public bool InTelegraph;
	public float TelegraphTimer;
	public float CooldownTimer;
	public float HitboxTimer;
	public bool Automatic;
	public float AutomaticDelay;
	/// <summary>
	/// -1 means no charge has started. The first charging frame sets it to ChargeTime, and
	/// SetHolding(false) and StartChargeAttack put it back to -1.
	/// </summary>
	public float ChargeTimer = -1;
	/// <summary>
	/// Automatic weapons trigger only while the player is closer than this distance.
	/// </summary>
	public float AutomagicRange = 100;
	public AudioSource audioSource;
	/// <summary>
	/// This is the fallback firing direction when no pattern or target rule applies.
	/// </summary>
	protected Vector3 attackDirection;
	public bool attackTowardsTarget;
	public bool attackTowardsLocation;
	public Transform target;
	public Vector3 TargetLocation;
	public LayerMask BlockingLayers;

	public bool InAttack;
	public bool Holding;
	public AttackInfo CurrentAttack;
	// Use this for initialization
	public virtual void Start () {
		InAttack = false;
		InTelegraph = false;
		audioSource = gameObject.GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// While paused, no timer advances and no phase changes.
		if (!GameManager.Paused ()) {
			if (InTelegraph) {
				if (TelegraphTimer > 0) {
					TelegraphTimer -= Time.deltaTime;
					// The finish sound and the 90-particle burst happen only on the frame the
					// timer crosses zero. While still counting, ChargeSound replays each time
					// ChargeSoundRate empties and is refilled.
					if (TelegraphTimer <= 0 && CurrentAttack.ChargeFinishSound != null) {
						if (audioSource != null)
							audioSource.PlayOneShot (CurrentAttack.ChargeFinishSound);
						if (CurrentAttack.TelegraphObject != null && CurrentAttack.TelegraphObject.GetComponent<ParticleSystem> () != null)
							CurrentAttack.TelegraphObject.GetComponent<ParticleSystem> ().Emit (90);
					} else if (CurrentAttack.ChargeSound != null) {
						if (CurrentAttack.ChargeSoundRate.empty ()) {
							if (audioSource != null)
								audioSource.PlayOneShot (CurrentAttack.ChargeSound);
							CurrentAttack.ChargeSoundRate.setToMax ();
						}
						CurrentAttack.ChargeSoundRate.decrease (Time.deltaTime);
					}
				}
				// When the telegraph has elapsed, the attack fires unless Charging() holds. While
				// charging, the first frame plays the charge animation and arms ChargeTimer, and
				// later frames count it down to StartChargeAttack.
				if (TelegraphTimer <= 0) {
					if (!Charging ()) {
						InTelegraph = false;
						CurrentAttack.ChargeSoundRate.currentValue = 0;
						if (CurrentAttack.DamageHitbox != null && CurrentAttack.HasDamageHitbox) {
							foreach (Transform t in CurrentAttack.DamageHitbox) {
								ActivateHitbox (t);
							}
						}
						StartAttack ();
						InAttack = true;
						if (gameObject.GetComponentInChildren<Animator> () != null && CurrentAttack.AttackAnimation != string.Empty) {
							gameObject.GetComponentInChildren<Animator> ().Play (CurrentAttack.AttackAnimation);
						}
					} else if (ChargeTimer < 0) {
						if (gameObject.GetComponentInChildren<Animator> () != null)
							gameObject.GetComponentInChildren<Animator> ().Play (CurrentAttack.ChargeAnimation);
						ChargeTimer = CurrentAttack.ChargeTime;
					} else {
						ChargeTimer -= Time.deltaTime;
						if (ChargeTimer <= 0) {
							StartChargeAttack ();
						}
					}
				}
			} else if (InAttack) {
				// This stays false only when every pattern has used all its shots, which lets
				// EndAttack run that same frame.
				bool inAttackVolley = false;
				foreach (ShotPattern pattern in CurrentAttack.ShotPatterns) {
					// A pattern fires when it has shots left and its timer has run out, and it
					// rearms to VolleyRate. For example, VolleyAmt 3, Delay 0 and VolleyRate 0.1
					// fire at about 0, 0.1 and 0.2 seconds.
					if (pattern.VolleyCounter > 0 && pattern.VolleyTimer <= 0) {
						if (gameObject.GetComponentInChildren<Animator> () != null && CurrentAttack.AttackAnimation != string.Empty && CurrentAttack.AnimOnEachShot) {
							gameObject.GetComponentInChildren<Animator> ().Play (CurrentAttack.AttackAnimation);
						}
						if (CurrentAttack.TelegraphObject != null) {
							CurrentAttack.TelegraphObject.gameObject.SetActive (false);
						}
						if (CurrentAttack.soundEffect != null && GetComponent<AudioSource> ()) {
							GetComponent<AudioSource> ().PlayOneShot (CurrentAttack.soundEffect);
						}
						// Direction is chosen in priority order: the spawn's forward, the
						// character's forward, toward the target's center, toward TargetLocation,
						// and otherwise attackDirection.
						foreach (Transform spawn in pattern.Source) {
							if (pattern.RestrictDirectionSource) {
								Fire (spawn, spawn.forward, pattern);
							} else if (pattern.RestrictDirectionCharacter) {
								Fire (spawn, transform.forward, pattern);
							} else if (attackTowardsTarget && target != null) {
								Vector3 targetLocation = GetCenter (target);
								Vector3 sourceLocation = GetCenter (spawn);
								Fire (spawn, (targetLocation - sourceLocation).normalized, pattern);
							} else if (attackTowardsLocation) {
								Vector3 sourceLocation = GetCenter (spawn);
								Fire (spawn, (TargetLocation - sourceLocation).normalized, pattern);
							} else {
								Fire (spawn, attackDirection, pattern);
							}
						}
						pattern.VolleyCounter--;
						if (pattern.VolleyCounter > 0) {
							inAttackVolley = true;
							pattern.VolleyTimer = pattern.VolleyRate;
						}
					} else {
						if (pattern.VolleyCounter > 0) {
							inAttackVolley = true;
						}
						pattern.VolleyTimer -= Time.deltaTime;
					}
				}

				if (HitboxTimer > 0) {
					HitboxTimer -= Time.deltaTime;
					if (HitboxTimer <= 0) {
						foreach (Transform hitbox in CurrentAttack.DamageHitbox) {
							hitbox.gameObject.SetActive (false);
						}
					}
				}
				if (!inAttackVolley) {
					EndAttack ();
				}
			} else {
				// This is the idle phase. The cooldown started in SetCurrentAttack only counts
				// down here, after the attack has ended.
				if (CooldownTimer > 0) {
					CooldownTimer -= Time.deltaTime;
					if (CooldownTimer <= 0 && CurrentAttack.DamageHitbox != null) {
						foreach (Transform hitbox in CurrentAttack.DamageHitbox) {
							hitbox.gameObject.SetActive (false);
						}
					}
				}
				if (HitboxTimer > 0) {
					HitboxTimer -= Time.deltaTime;
					if (HitboxTimer <= 0) {
						foreach (Transform hitbox in CurrentAttack.DamageHitbox) {
							hitbox.gameObject.SetActive (false);
						}
					}
				}
				if (CurrentAttack.AttackTimer > 0) {
					CurrentAttack.AttackTimer -= Time.deltaTime;
				}
				if (Automatic && AutomaticDelay > 0f) {
					AutomaticDelay -= Time.deltaTime;
				}
				// BeginAttack is a subclass hook. AutomaticDelay is not rearmed here.
				if (Automatic && AutomaticDelay <= 0 && Vector3.Distance (transform.position, Player.instance.position) < AutomagicRange && CurrentAttack.AttackTimer <= 0) {
					BeginAttack ();
				}
			}
		}
	}
	/// <summary>
	/// Charging requires a chargeable attack, the button held, and subweapon ammo above zero on the
	/// player.
	/// </summary>
	public bool Charging()
	{
		if (CurrentAttack.CanCharge && Holding && Player.instance.GetComponent<Player> ().SubweaponAmmo.currentValue > 0) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// This hook does nothing here. The single-argument Attack overloads below forward to index 0.
	/// </summary>
	public virtual void HoldAttack (Vector3 direction)
	{
	}
	public virtual void Attack (Vector3 direction)
	{
		Attack (direction, 0);
	}
	public virtual void Attack (Transform target)
	{
		Attack (target, 0);
	}
	public virtual void AttackLocation (Vector3 location)
	{
	}
	public virtual void Attack (Vector3 direction, int index)
	{
	}
	public virtual void Attack (Transform target, int index)
	{
	}
	public virtual void AttackLocation (Vector3 location, int index)
	{
	}
	/// <summary>
	/// Clears every phase and spends one subweapon ammo. Zeroing CooldownTimer makes
	/// AttackInProgress false at once, so the next SetCurrentAttack is accepted.
	/// </summary>
	public virtual void StartChargeAttack()
	{
		InTelegraph = false;
		InAttack = false;
		TelegraphTimer = 0;
		Player.instance.GetComponent<Player> ().SubweaponAmmo.decrease(1);
		CooldownTimer = 0;
		ChargeTimer = -1;
	}
	/// <summary>
	/// Restarts HitboxTimer with HitboxTime. SetSource goes to every hitbox of the current attack
	/// on each call, not only to the one being activated.
	/// </summary>
	public void ActivateHitbox (Transform hitbox)
	{
		hitbox.gameObject.SetActive (true);
		HitboxTimer = CurrentAttack.HitboxTime;
		foreach (Transform damageObj in CurrentAttack.DamageHitbox) {
			damageObj.SendMessage ("SetSource", gameObject);
		}
	}
	/// <summary>
	/// The call is ignored while an attack is in progress. A positive TelegraphTimer enters the
	/// wind-up phase; otherwise hitboxes, movement and the attack start immediately.
	/// </summary>
	public virtual void SetCurrentAttack (AttackInfo attack)
	{

		if (!AttackInProgress ()) {
			CurrentAttack = attack;
			if (CurrentAttack.TelegraphTimer > 0) {
				if (!InTelegraph) {
					if (attack.telegraphSound != null) {
						GetComponent<AudioSource> ().PlayOneShot (attack.telegraphSound);
					}
					if (gameObject.GetComponent<Character> () != null && attack.TelegraphMovement.StartForce != 0) {
						gameObject.GetComponent<Character> ().AddEnvelope (new MovementEnvelope (transform.forward, attack.TelegraphMovement));
					}
				}
				InTelegraph = true;
				if (CurrentAttack.TelegraphObject != null) {
					CurrentAttack.TelegraphObject.gameObject.SetActive (true);
				}
				TelegraphTimer = CurrentAttack.TelegraphTimer;
				if (CurrentAttack.telegraphSound != null) {
					GetComponent<AudioSource> ().PlayOneShot (CurrentAttack.telegraphSound);
				}
				if (gameObject.GetComponentInChildren<Animator> () != null && CurrentAttack.TelegraphAnimation != string.Empty) {
					gameObject.GetComponentInChildren<Animator> ().CrossFade (CurrentAttack.TelegraphAnimation, 0.25f);
				}
			} else {
				if (CurrentAttack.DamageHitbox != null && CurrentAttack.HasDamageHitbox) {
					foreach (Transform t in CurrentAttack.DamageHitbox) {
						ActivateHitbox (t);
					}
				}
				StartAttack ();
				InAttack = true;
				if (audioSource != null) {
					audioSource.Play ();
				}
			}
			// Setting this at start keeps AttackInProgress true through the attack and for
			// CoolDown seconds after it.
			CooldownTimer = CurrentAttack.CoolDown;
			// Each pattern gets its full shot count, and its first shot waits Delay seconds.
			foreach (ShotPattern pattern in CurrentAttack.ShotPatterns) {
				pattern.VolleyCounter = pattern.VolleyAmt;
				pattern.VolleyTimer = pattern.Delay;
			}
		}
	}

	public virtual void StartAttack()
	{
		// The lunge envelope is added only outside the telegraph. Update clears InTelegraph before
		// calling this, so delayed attacks get it too.
		if (!InTelegraph && gameObject.GetComponent<Character>() != null && CurrentAttack.AttackMovement.StartForce != 0) {
			gameObject.GetComponent<Character>().AddEnvelope (new MovementEnvelope (transform.forward, CurrentAttack.AttackMovement));
		}
		// Attacks without patterns play their sound here. Patterned attacks play it on each volley
		// in Update.
		if (CurrentAttack.ShotPatterns.Length == 0 && CurrentAttack.soundEffect != null && GetComponent<AudioSource> ()) {
			GetComponent<AudioSource> ().PlayOneShot (CurrentAttack.soundEffect);
		}
		if (CurrentAttack.HasDamageHitbox) {
			foreach (Transform t in CurrentAttack.DamageHitbox) {
				ActivateHitbox (t);
			}
		}
	}
	/// <summary>
	/// Releasing clears ChargeTimer, so the next hold charges for the full ChargeTime again.
	/// </summary>
	public virtual void SetHolding(bool b)
	{
		if (b) {
			Holding = true;
		} else {
			Holding = false;
			ChargeTimer = -1;
		}
	}
	/// <summary>
	/// This matters only for chargeable attacks. If the wind-up has finished, the attack fires now;
	/// otherwise the attack is cancelled with no cooldown and the revert animation plays.
	/// </summary>
	public virtual void Release()
	{
		if (CurrentAttack.CanCharge) {
			if (TelegraphTimer <= 0) {
				InTelegraph = false;
				if (CurrentAttack.DamageHitbox != null && CurrentAttack.HasDamageHitbox) {
					foreach (Transform t in CurrentAttack.DamageHitbox) {
						ActivateHitbox (t);
					}
				}
				StartAttack ();
				InAttack = true;
				if (gameObject.GetComponentInChildren<Animator> () != null && CurrentAttack.AttackAnimation != string.Empty) {
					gameObject.GetComponentInChildren<Animator> ().Play (CurrentAttack.AttackAnimation);
				}
				CurrentAttack.ChargeSoundRate.currentValue = 0;
			} else {
				CurrentAttack.ChargeSoundRate.currentValue = 0;
				InTelegraph = false;
				InAttack = false;
				CooldownTimer = 0;
				if (gameObject.GetComponentInChildren<Animator> () != null && CurrentAttack.AttackAnimation != string.Empty) {
					gameObject.GetComponentInChildren<Animator> ().Play (CurrentAttack.ChargeRevertAnimation);
				}
			}
		}
	}
	public bool AttackInProgress()
	{
		return InAttack || InTelegraph || CooldownTimer > 0;
	}
	public virtual bool BeginAttack()
	{
		return true; //if attack failed to begin, return false
	}
	/// <summary>
	/// Cancels any phase and zeroes the cooldown so a new attack can start on the next call.
	/// </summary>
	public virtual void Interrupt()
	{
		InTelegraph = false;
		EndAttack ();
		CooldownTimer = 0;
	}
	/// <summary>
	/// Zeroing AttackTimer lifts the AttackTimer gate checked by callers.
	/// </summary>
	public virtual void EndAttack()
	{
		InAttack = false;
		CurrentAttack.AttackTimer = 0;
	}
	/// <summary>
	/// Spawns one projectile per AttackDirections entry unless the line from just above the weapon
	/// to the spawn point is blocked. Each projectile gets a speed in [ProjectileSpeed,
	/// ProjectileSpeed+Range], a random offset in the spawn's right/up plane, and a velocity of
	/// rotated direction times speed. setLife receives ProjectileLifetime/speed, so the lifetime
	/// acts as a distance: 20 at speed 10 lives 2 seconds.
	/// </summary>
	public void Fire(Transform location, Vector3 direction, ShotPattern attack)
	{
		GameObject clone;

		float speed = attack.ProjectileSpeed;

		//Do not fire if something blocks the line between the weapon and the spawn location.
		if (Physics.Linecast (transform.position + Vector3.up * 0.1f, location.position, BlockingLayers)) {
			return;
		}

		for (int i = 0;i < attack.AttackDirections.Length; i++) {
			if (attack.ProjectileSpeedRange > 0) {
				speed = attack.ProjectileSpeed + attack.ProjectileSpeedRange * Random.value;
			}
			//apply position inaccuracy
			Vector2 inaccuracy = new Vector2 (Random.Range (-attack.PositionInaccuracy.x, attack.PositionInaccuracy.x), Random.Range (-attack.PositionInaccuracy.y, attack.PositionInaccuracy.y));

			//instantiate projectile
			clone = Instantiate (attack.ProjectileType, location.position + inaccuracy.x * location.right + inaccuracy.y * location.up, Quaternion.identity).gameObject;
			
			//set projectile information
			clone.BroadcastMessage ("setTrajectory", ApplyInaccuracy(ApplyAngle (direction, attack.AttackDirections [i]), attack.Inaccuracy) * speed);
			clone.BroadcastMessage ("SetSource", gameObject);
			clone.BroadcastMessage ("SetLocationSource", location);
			if (attack.ProjectileLifetime > 0) {
				clone.BroadcastMessage ("setLife", attack.ProjectileLifetime / speed);
			}
			clone.BroadcastMessage ("setKnockback", attack.ProjectileKnockback);
		}
	}
	/// <summary>
	/// Returns the first branch whose window strictly contains ComboTimer and whose button went
	/// down this frame, or null if none matches.
	/// </summary>
	public AttackInfo CheckCombo(AttackInfo currentAttack)
	{
		foreach (ComboWindow cw in currentAttack.ComboBranches) {
			if (currentAttack.ComboTimer > cw.WindowStart && currentAttack.ComboTimer < cw.WindowEnd && 
				Input.GetButtonDown(cw.InputButton)) {
				return cw.NextAttack;
			}
		}
		return null;
	}
	/// <summary>
	/// A random point in the unit circle, scaled by SpreadCone in degrees, gives an elliptical
	/// spread. It works like ApplyAngle, so for a straight-up or straight-down direction the first
	/// axis is parallel to it and that rotation has no effect.
	/// </summary>
	public Vector3 ApplyInaccuracy(Vector3 direction, Vector2 SpreadCone)
	{
		Vector2 randomAngle = Random.insideUnitCircle;
		Vector3 upAxis = Quaternion.Euler (0, 90, 0) * direction;

		Vector3 newDirection = Quaternion.AngleAxis (randomAngle.y * SpreadCone.y, upAxis) * direction;
		upAxis = Quaternion.AngleAxis (90, upAxis) * direction;

		newDirection = Quaternion.AngleAxis (randomAngle.x * SpreadCone.x, upAxis) * newDirection;

		return newDirection;
	}
	/// <summary>
	/// Characters add CenterOffset so that aiming targets their body rather than their pivot.
	/// </summary>
	public Vector3 GetCenter(Transform t)
	{
		Vector3 center = t.transform.position;
		Character chara = t.GetComponent<Character>();
		if (chara != null) {
			center += chara.CenterOffset;
		}
		return center;
	}
	/// <summary>
	/// The first axis is the direction turned 90° about world Y. The second is the direction turned
	/// 90° about that first axis. For a level direction, positive y tilts the shot down and
	/// positive x turns it left.
	/// </summary>
	public Vector3 ApplyAngle(Vector3 direction, Vector2 angle)
	{
		Vector3 upAxis = Quaternion.Euler (0, 90, 0) * direction;
		Vector3 newDirection = Quaternion.AngleAxis (angle.y, upAxis) * direction;
		upAxis = Quaternion.AngleAxis (90, upAxis) * direction;
		newDirection = Quaternion.AngleAxis (angle.x, upAxis) * newDirection;
		
		return newDirection;
	}
}
