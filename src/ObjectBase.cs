/*
 * Base behaviour for damageable game objects: it holds health, knockback, gravity and fall
 * settings, and subclasses override the empty hooks to add their own movement, animation and stun
 * logic. Each frame, Update runs ActionUpdate only when the game is not paused and the object is
 * not frozen. CutsceneUpdate runs during cutscenes whatever the pause or freeze state. Damage goes
 * through a per-type reaction table, starts a short invincibility window in the damaged timer, and
 * may end in Destruction.
 */
using System;
using System.Linq;
using UnityEngine;

	
	public class ObjectBase : MonoBehaviour
	{
		public Transform VisualObject;
		public Meter HP;
		[HideInInspector]
		public Vector3 Knockback = new Vector3();
		public Vector3 Slide = new Vector3();
		public float SLIDE_AMT = 30f;
		public float SLIDE_FRIC = 200f;
		public float MAX_KNOCKBACK;
		public float KNOCKBACK_FRIC;
		public int PointValue;
		public Transform NumBurst;

		[HideInInspector]
		public bool isGrounded;
		[HideInInspector]
		public bool bypassFootsteps;
		[HideInInspector]
		public bool againstWall;
	
		public bool hasGravity = true;
		public float GRAVITY = 30f;
		public float MAX_VERTICAL_SPEED = 60f;
		public float verticalSpeed;
		protected float FallDistance;
		public float FALLING_STOP_DISTANCE = -1f;
		public float SAFE_FALLING_DISTANCE = -1f;
		public float FALLING_DAMAGE_RATE;
		public string LandAnimation = "Land";
		public float LAND_STOP_TIME;

		protected float damaged;
		public float DamagedInvinceTime = 0.2f;
		public bool Invulnerable;
		public DamageReaction[] DamageReactions;

		[HideInInspector]
		public Vector3 CurrentMovement = new Vector3();

		public float FreezeTime;
		public bool HasAnimation;
		public bool StunLock = true;
		protected float DeathKickback = 5f;

		public Transform DeathEffect;
		public Transform SlideEffect;

		public virtual void Awake()
		{

		}
		public virtual void Start()
		{

		}
		
		public virtual void Update()
		{
			if (!GameManager.Paused() && FreezeTime <= 0)
			{
				ActionUpdate();
				if (HasAnimation)
				{
					UpdateAnimationVariables();
				}
				// The damaged timer only counts down while actions run, so pausing or freezing
				// extends the invincibility window.
				damaged = damaged - Time.deltaTime;
			}
			if (GameManager.InCutscene)
			{
				CutsceneUpdate();
				if (HasAnimation)
				{
					UpdateAnimationVariables();
				}
			}
			if (GameManager.InDialogue && HasAnimation)
			{
				UpdateAnimationVariables();
			}
			// This countdown sits outside the pause check, so the freeze timer keeps running while
			// the game is paused.
			if (FreezeTime > 0)
			{
				FreezeTime -= Time.deltaTime;

			}
		}

		public virtual void FixedUpdate()
		{

		}

		public virtual void ActionUpdate()
		{

		}

		public virtual void CutsceneUpdate()
		{

		}

		//Use this when you need a total calculated movement vector
		public virtual Vector3 GetCombinedMovement()
		{
			return CurrentMovement;
		}

		public virtual void TakeDamage(Damager source)
		{
			// Damage is ignored until the damaged timer from the previous hit has run out.
			if (damaged <= 0 && !Invulnerable)
			{
				DamageReaction reaction = new DamageReaction();
				if (DamageReactions.Length > 0)
				{
					reaction = FindDamageReaction(source.Type);
				}
				switch (reaction.reaction)
				{
					case DamageReactionType.NORMALDAMAGE:
						HP.decrease(source.Damage * GetDamageReductionRate());
						break;
					case DamageReactionType.STUN:
						Stun();
						break;
					case DamageReactionType.IMMUNE:
						// An immune hit returns here, so it starts no invincibility window and
						// applies no knockback.
						return;
					default:
						break;
				}
				damaged = DamagedInvinceTime;
				if (HP.empty())
				{
					// SendMessage calls Destruction on every component of this object, so subclass
					// components can also react to death.
					gameObject.SendMessage("Destruction");
				}
				ApplyKnockback(source.KnockbackDirection);
			}
		}

		public virtual float GetDamageReductionRate()
		{
			return 1f;
		}

		/// <summary>
		/// The first entry whose type matches wins, and NORMALDAMAGE is the fallback when nothing
		/// matches.
		/// </summary>
		public DamageReaction FindDamageReaction(DamageTypes type)
		{
			DamageReaction result = new DamageReaction();
			result.reaction = DamageReactionType.NORMALDAMAGE;
			result.type = type;
			foreach (var entry in DamageReactions)
			{
				if (entry.type == type)
				{
					result = entry;
					return result;
				}
			}
			return result;
		}

		/// <summary>
		/// Unlike the Damager overload, this one skips Invulnerable, the reaction table and
		/// knockback, and calls Destruction directly.
		/// </summary>
		public virtual void TakeDamage(float dmg)
		{
			if (damaged <= 0)
			{
				damaged = DamagedInvinceTime;
				HP.decrease(dmg * GetDamageReductionRate());
				if (HP.empty())
				{
					Destruction();
				}
			}
		}

		public virtual void Stun()
		{

		}

		public void ApplyKnockback(Vector3 direction)
		{
			
			// The combined push is capped at the stronger of the two pushes and at MAX_KNOCKBACK.
			// For example, 3 plus 4 in the same direction gives 7, which is clamped to 4 when
			// MAX_KNOCKBACK is 10. A MAX_KNOCKBACK of 0 cancels all knockback.
			Knockback = Vector3.ClampMagnitude(Knockback + direction,Mathf.Min( Mathf.Max(Knockback.magnitude, direction.magnitude), MAX_KNOCKBACK));
		}

		public virtual void Destruction()
		{
			// Negating the camera-to-object direction sends a kick of DeathKickback units pointing
			// from the camera toward this object.
			Camera.main.SendMessage("Kickback", (Camera.main.transform.position - transform.position).normalized * -DeathKickback);
			if (DeathEffect != null)
				Instantiate(DeathEffect, transform.position + GetCenterOffset(), Quaternion.identity);
			Destroy(gameObject);
		}

		public void Freeze(float time)
		{
			FreezeTime = time;
		}

		public bool isDamaged()
		{
			return damaged > 0;
		}


		public virtual void UpdateAnimationVariables()
		{
			
		}
		public virtual void SetAnimation(string AnimName)
		{
			// This uses the first Animator found on this object or its children, and does nothing
			// if there is none.
			Animator anim = GetComponentInChildren<Animator>();
			if (anim != null)
			{
				anim.Play(AnimName);
			}
		}

		public void Scrape()
		{
			if (SlideEffect != null)
			{
				Instantiate(SlideEffect, transform.position, Quaternion.identity);
			}
		}

		public virtual Vector3 GetCenterOffset()
		{
			return Vector3.zero;
		}

	
	}
