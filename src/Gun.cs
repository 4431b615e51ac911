/*
 * Fires the current GunData's primary or secondary attack through WeaponBase and refills the clip
 * when a reload countdown finishes. Each Attack overload first records where to aim. It then
 * starts the chosen attack only if canFire allows it, the primary attack's cooldown is spent and
 * no attack is in progress. Index 0 picks the primary, 1 the secondary, and any other index starts
 * nothing.
 */
using UnityEngine;

public class Gun : WeaponBase {

    public GunData CurrentGun;
    public float zValue;
    public bool twoHanded;
    public float fallingSpeed;
    public float RecentlyShot;

    private float grav = 2.0f;

    public int throwSpeed = 100;

    public Transform container;
    public Character character;

    public AudioSource sfx;
    public AudioSource reloadSfx;

    public override void Start()
    {
		base.Start ();
        character = gameObject.GetComponent<Character>();
        sfx = gameObject.GetComponent<AudioSource>();
        CurrentGun.clip.setToMax();
    }

    public override void Update()
    {
        base.Update();
        if (!GameManager.Paused() && !InAttack)
        {
            // The reload countdown only advances while unpaused and not attacking, so firing holds
            // a reload in place. Reaching 0 refills the clip once and plays reloadSfx.
            if (CurrentGun.reloadTime.currentValue > 0)
            {
                CurrentGun.reloadTime.currentValue -= Time.deltaTime;
                if (CurrentGun.reloadTime.currentValue <= 0)
                {
                    CurrentGun.clip.setToMax();
                    reloadSfx.Play();
                }
            }
            else
            {
                // Keeps an idle countdown at exactly 0; the refill above runs only on the frame
                // the value crosses down from a positive number.
                CurrentGun.reloadTime.currentValue = 0;
            }
        }
    }

    public override void HoldAttack(Vector3 direction)
    {
        base.HoldAttack(direction);
        if(CurrentGun.AutoFire)
        {
            Attack(direction);
        }
    }

    public override void Attack(Vector3 direction, int AttackIndex)
    {
        direction = direction.normalized * CurrentGun.Attack.ShotPatterns[0].ProjectileSpeed;
        // attackDirection is stored as a unit vector: with speed 20, a direction (0,0,3) becomes
        // (0,0,60) and then (0,0,1).
        attackDirection = direction.normalized;
        attackTowardsTarget = false;


        // The cooldown checked is the primary attack's, for both indices.
        if (canFire() && CurrentGun.Attack.AttackTimer <= 0 && !AttackInProgress())
        {
            if(AttackIndex == 0)
            {
                SetCurrentAttack(CurrentGun.Attack);
            }
            if (AttackIndex == 1)
            {
                SetCurrentAttack(CurrentGun.SecondaryAttack);
            }
        }
    }

    public override void Attack(Transform target, int AttackIndex)
    {
        // Target and the aim flag are set even when the gate below refuses to start an attack.
        this.target = target;
        attackTowardsTarget = true;


        if (canFire() && CurrentGun.Attack.AttackTimer <= 0 && !AttackInProgress())
        {
            if (AttackIndex == 0)
            {
                SetCurrentAttack(CurrentGun.Attack);
            }
            if (AttackIndex == 1)
            {
                SetCurrentAttack(CurrentGun.SecondaryAttack);
            }
        }
    }

    public void Release(int AttackIndex)
    {
        // Both indices call the same parameterless Release; other values do nothing.
        if (AttackIndex == 0)
        {
            Release();
        }
        if (AttackIndex == 1)
        {
            Release();
        }
    }

    /// <summary>
    /// Overridable gate checked before every attack start; here it never blocks.
    /// </summary>
    public virtual bool canFire()
    {
        return true;
    }

    private void setCharacter(Character c)
    {
        character = c;
    }
}
