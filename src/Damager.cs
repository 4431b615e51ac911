/*
 * Holds the damage, knockback, lifetime, freeze, layer and source data that a hit carries. Values
 * are set through virtual setters that subclasses can override, and Destruction is an empty hook.
 * Start makes the object its own Source, so a SetSource call made before Start runs is replaced.
 */
using UnityEngine;

public class Damager : MonoBehaviour {

    public float Damage = 1.0f;
    public Vector3 Trajectory;
    /// <summary>
    /// Defaults to -1. setLifetime and setLife both write this same field.
    /// </summary>
    public float Lifetime = -1;
    public bool melee;
    public bool canKnockDown = false;
    public bool hitWall = false;
    public bool ranOut = false;
    public float freeze = 0.05f;
    public float rumbleAmt = 0.1f;

    // Damage Types
    public LayerMask damageLayers;
    public LayerMask destroyLayers;
    public DamageTypes Type;
    public float Range;
    public Vector3 KnockbackDirection;
    public GameObject Source;
    public Transform locationSource;
    public Transform HitEffect;

	// Use this for initialization
	void Start () {
        Source = gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public virtual void setTrajectory(Vector3 trajectory)
    {
        Trajectory = trajectory;
    }
    public virtual void setLifetime(float lifetime)
    {
        Lifetime = lifetime;
    }
    public virtual void setDamage(float dmg) {
        Damage = dmg;
    }
    public virtual void setLife(float life)
    {
        Lifetime = life;
    }
    public virtual void setKnockback(Vector3 knockback)
    {
        KnockbackDirection = knockback;
    }
    public virtual void setKnockback(float knockback)
    {
        // The scalar overload scales the normalized Trajectory, so setTrajectory must run first.
        // With trajectory (0,0,2) and knockback 3 the result is (0,0,3); a zero trajectory gives
        // zero knockback.
        KnockbackDirection = (Trajectory.normalized * knockback);
    }
    public virtual void setFreeze(float freeze)
    {
        this.freeze = freeze;
    }
    public virtual void Destruction()
    {
    }

    public void SetKnockDown()
    {
        canKnockDown = true;
    }
    public void SetSource(GameObject source)
    {
        Source = source;
    }
    public void SetLocationSource(Transform source)
    {
        locationSource = source;
    }
}
