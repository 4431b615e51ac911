using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each Starters entry maps a button to an attack. Update then runs that attack's telegraph,
/// volleys and cooldown in turn.
/// </summary>
public class ComboSystem : WeaponBase
{
    delegate void OnCanAttack();

    public List<ComboStarter> Starters;

    public int ProjectileLifetime = 100;

    public override void Update()
    {
        if (InTelegraph)
        {
            TelegraphTimer -= Time.deltaTime;
            if (TelegraphTimer <= 0)
            {
                // When the telegraph ends, volleys start on the following frames.
                InTelegraph = false;
                InAttack = true;
            }
        }
        else if (InAttack)
        {
            // Each shot pattern has its own volley timer. Any pattern running out of volleys ends
            // the whole attack.
            foreach (ShotPattern ShotPattern in CurrentAttack.ShotPatterns)
            {
                if (ShotPattern.VolleyTimer <= 0)
                {
                    if (gameObject.GetComponentInChildren<Animator>() != null)
                    {

                        gameObject.GetComponentInChildren<Animator>().Play(CurrentAttack.AttackAnimation);
                    }
                    foreach (Transform p in ShotPattern.Source)
                    {
                        // Aim priority is the source's forward, then the character's forward, then
                        // the stored attackDirection.
                        if (ShotPattern.RestrictDirectionSource)
                        {
                            Fire(p, p.forward, ShotPattern);
                        }
                        else if (ShotPattern.RestrictDirectionCharacter)
                        {
                            Fire(p, transform.forward, ShotPattern);
                        }
                        else
                        {
                            Fire(p, attackDirection,ShotPattern);
                        }
                    }
                    ShotPattern.VolleyCounter--;

                    if (ShotPattern.VolleyCounter <= 0)
                    {
                        InAttack = false;
                        CurrentAttack.AttackTimer = CurrentAttack.AttackRate;
                    }
                    else
                    {
                        ShotPattern.VolleyTimer = ShotPattern.VolleyRate;
                    }
                }
                else
                {
                    ShotPattern.VolleyTimer -= Time.deltaTime;
                }
            }
        }
        else if(CurrentAttack != null && CurrentAttack.AttackTimer > 0)
        {
            // ComboTimer counts up only during the cooldown, for CheckCombo to read.
            CurrentAttack.AttackTimer -= Time.deltaTime;
            CurrentAttack.ComboTimer += Time.deltaTime;
            AttackInfo s = CheckCombo(CurrentAttack);
            if(s != null)
            {
                CurrentAttack.AttackTimer = 0;
                CurrentAttack = s;
                Attack(transform.forward);
            }

        }
        else
        {
            // Idle: CurrentAttack is cleared every frame. If several starter buttons go down in
            // the same frame, the last one in the list wins.
            CurrentAttack = null;
            foreach(ComboStarter cs in Starters)
            {
                if(Input.GetButtonDown(cs.InputButton))
                {
                    CurrentAttack = cs.Attack;

                }
            }
            if(CurrentAttack != null)
            {
                // Starters always fire along the character's forward.
                Attack(transform.forward);
            }
            
            
        }
    }

    public void BeginAttack(Transform target)
    {
        

    }

    
    public override void Attack(Transform target)
    {
        // Starts only when the cooldown and volley timers are both spent and no attack or
        // telegraph is running.
        if(CurrentAttack.AttackTimer <= 0 && CurrentAttack.VolleyTimer <= 0 && !InAttack && !InTelegraph)
        {
            this.target = target;

            if (CurrentAttack.TelegraphTimer > 0)
            {
                InTelegraph = true;
                TelegraphTimer = CurrentAttack.TelegraphTimer;
            }
            else
            {
                InAttack = true;
            }
            foreach (ShotPattern g in CurrentAttack.ShotPatterns) { g.VolleyCounter = g.VolleyAmt; g.VolleyTimer = g.Delay; }
        }
    }

    /// <summary>
    /// Same as the Transform overload, but target is left untouched and the direction is stored.
    /// </summary>
    public override void Attack(Vector3 direction)
    {
        if (CurrentAttack.AttackTimer <= 0 && CurrentAttack.VolleyTimer <= 0 && !InAttack && !InTelegraph)
        {
            attackDirection = direction;
            if (CurrentAttack.TelegraphTimer > 0)
            {
                InTelegraph = true;
                TelegraphTimer = CurrentAttack.TelegraphTimer;
            }
            else
            {
                InAttack = true;
            }
            CurrentAttack.ComboTimer = 0;
            foreach (ShotPattern g in CurrentAttack.ShotPatterns) { g.VolleyCounter = g.VolleyAmt; g.VolleyTimer = g.Delay; }
        }
    }

}	
