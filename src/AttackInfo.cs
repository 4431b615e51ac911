/*
 * Serializable data for one attack, edited in the Unity inspector: timing values, hitboxes, volley
 * and charge settings, animation names, sounds, movement envelopes, combo branches and the
 * projectile patterns it fires.
 */
using UnityEngine;

[System.Serializable]
public class AttackInfo {	
	public string name;
	public float AttackRate;
	public float HitboxTime = -1;
	public bool HasDamageHitbox;
	public Transform[] DamageHitbox;
	public float AttackTimer;
	/// <summary>
	/// HideInInspector fields stay public and serialized but are hidden in the inspector. They hold
	/// per-use state: ComboTimer, VolleyCounter, VolleyTimer and Charge.
	/// </summary>
	[HideInInspector]
	public float ComboTimer;
	public float VolleyRate;
	public int VolleyAmt;
	[HideInInspector]
	public int VolleyCounter;
	[HideInInspector]
	public float VolleyTimer;
	public bool FollowTarget;
	public int[] NextAttack;
	public float TelegraphTimer;
	public float CoolDown;
	public bool CanCharge, NeedsCharge;
	public string ChargeRevertAnimation;
	public float ChargeTime;
	[HideInInspector]
	public float Charge;
	public AudioClip ChargeSound;
	public AudioClip ChargeFinishSound;
	public Meter ChargeSoundRate;
	public string TelegraphAnimation;
	public string AttackAnimation;
	public string ChargeAnimation;
	public int ChargeAttackIndex;
	public MovementEnvelope AttackMovement;
	
	public bool AnimOnEachShot;
	public bool FreezeMovement;
	
	public System.Collections.Generic.List<ComboWindow> ComboBranches = new System.Collections.Generic.List<ComboWindow>();
	
	public Transform TelegraphObject;
	/// <summary>
	/// Starts as an array with exactly one slot.
	/// </summary>
	public ShotPattern[] ShotPatterns = new ShotPattern[1];
	public AudioClip soundEffect;
	public AudioClip telegraphSound;
	public MovementEnvelope TelegraphMovement;
}
