/*
 * Serializable settings for one projectile pattern: type, damage, knockback, speed, lifetime,
 * sources, directions, volley count and rate, plus inaccuracy and speed-range values. The hidden
 * counter and timer hold per-volley state.
 */
using UnityEngine;

[System.Serializable]
public class ShotPattern {
	public Transform ProjectileType;
	public float ProjectileDamage = 1;
	public float ProjectileKnockback = 60;
	public Transform[] Source;
	public Vector3[] AttackDirections;
	public float ProjectileSpeed = 60;
	public float ProjectileLifetime = 100;
	public int VolleyAmt = 1;
	public bool RestrictDirectionSource;
	public bool RestrictDirectionCharacter;
	public float Delay;
	public float ProjectileSpeedRange;
	public Vector2 Inaccuracy;
	public Vector2 PositionInaccuracy;
	public float VolleyRate;
	[HideInInspector]
	public int VolleyCounter;
	[HideInInspector]
	public float VolleyTimer;
}
