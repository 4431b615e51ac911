/*
 * Drives a weapon through a list of attacks. Each Attack overload starts the attack at
 * CurrentAttackIndex only when no attack or telegraph is running and the game is not paused. It
 * then stores the target, direction or location to aim at. When an attack ends, the next index is
 * drawn at random: from the finished attack's NextAttack list, or from all of Attacks when that
 * list is empty.
 */
using UnityEngine;

public class AttackPattern : WeaponBase
{

    public int CurrentAttackIndex;
    public AttackInfo[] Attacks = new AttackInfo[1];

    delegate void OnCanAttack();

    public override bool BeginAttack()
    {
        if (!InAttack && !InTelegraph && !GameManager.Paused())
        {
            // Both aim flags are cleared first, so a direction attack, which sets neither flag, is
            // not steered by a target or location left over from an earlier attack.
            attackTowardsLocation = false;
            attackTowardsTarget = false;
            SetCurrentAttack(Attacks[CurrentAttackIndex]);
            return true;
        }
        return false;
    }

    public override void Attack(Transform target)
    {
        if (BeginAttack())
        {
            this.target = target;
            attackTowardsTarget = true;
        }
    }

    public override void Attack(Vector3 direction)
    {
        if (BeginAttack())
        {
            attackDirection = direction;
        }
    }

    public override void AttackLocation(Vector3 location)
    {
        if (BeginAttack())
        {
            TargetLocation = location;
            attackTowardsLocation = true;
        }
    }

    public override void Attack(Transform target, int index)
    {
        // The index is stored even when the attack cannot begin, so it becomes the attack started
        // next.
        CurrentAttackIndex = index;
        Attack(target);
    }

    public override void Attack(Vector3 direction, int index)
    {
        CurrentAttackIndex = index;
        Attack(direction);
    }

    public override void AttackLocation(Vector3 location, int index)
    {
        CurrentAttackIndex = index;
        AttackLocation(location);
    }

    public override void EndAttack()
    {
        base.EndAttack();
        target = null;
        if (CurrentAttack.NextAttack.Length == 0)
        {
            // With int arguments, Random.Range excludes the upper bound, so 3 attacks give index
            // 0, 1 or 2. CurrentAttack still holds the finished attack here, so its own cooldown
            // is the one reset.
            CurrentAttackIndex = Random.Range(0, Attacks.Length);
            CurrentAttack.AttackTimer = CurrentAttack.AttackRate;
        }
        else
        {
            CurrentAttackIndex = CurrentAttack.NextAttack[Random.Range(0, CurrentAttack.NextAttack.Length)];
            CurrentAttack.AttackTimer = CurrentAttack.AttackRate;
        }
    }

    public override void StartChargeAttack()
    {
        base.StartChargeAttack();
        // The charge attack is looked up in Attacks by the current attack's ChargeAttackIndex, and
        // it replaces the current attack after the base class has started the charge.
        SetCurrentAttack(Attacks[CurrentAttack.ChargeAttackIndex]);
    }

    public void SetNextAttack(int nextAttack)
    {
        CurrentAttackIndex = nextAttack;
    }
}	
