/*
 * Runs a player combo weapon as a per-frame state machine. An optional telegraph countdown comes
 * first, then volleys fired from each shot pattern, then a cooldown during which CheckCombo may
 * chain into a follow-up attack. Once idle, it polls the starter buttons to begin a new chain. The
 * Attack overloads only arm an attack when nothing is running and the timers are spent, loading
 * each pattern's volley count and first-volley delay for Update to consume.
 */
using UnityEngine;
using System.Collections.Generic;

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
                InTelegraph = false;
                InAttack = true;
            }
        }
        else if (InAttack)
        {
            // All patterns advance together, but the first pattern to use up its volleys ends the
            // attack for every pattern from the next frame on and starts the cooldown.
            foreach (ShotPattern pattern in CurrentAttack.ShotPatterns)
            {
                if (pattern.VolleyTimer <= 0)
                {
                    if (gameObject.GetComponentInChildren<Animator>() != null)
                    {

                        gameObject.GetComponentInChildren<Animator>().Play(CurrentAttack.AttackAnimation);
                    }
                    foreach (Transform p in pattern.Source)
                    {
                        // Direction priority is the source's own forward, then the character's
                        // forward, then the stored attackDirection.
                        if (pattern.RestrictDirectionSource)
                        {
                            Fire(p, p.forward, pattern);
                        }
                        else if (pattern.RestrictDirectionCharacter)
                        {
                            Fire(p, transform.forward, pattern);
                        }
                        else
                        {
                            Fire(p, attackDirection,pattern);
                        }
                    }
                    pattern.VolleyCounter--;

                    // Example: with VolleyAmt 3, the first volley fires after Delay, then two more
                    // follow VolleyRate apart, and the third volley starts the cooldown.
                    if (pattern.VolleyCounter <= 0)
                    {
                        InAttack = false;
                        CurrentAttack.AttackTimer = CurrentAttack.AttackRate;
                    }
                    else
                    {
                        pattern.VolleyTimer = pattern.VolleyRate;
                    }
                }
                else
                {
                    pattern.VolleyTimer -= Time.deltaTime;
                }
            }
        }
        else if(CurrentAttack != null && CurrentAttack.AttackTimer > 0)
        {
            CurrentAttack.AttackTimer -= Time.deltaTime;
            CurrentAttack.ComboTimer += Time.deltaTime;
            // ComboTimer is reset to 0 by the Vector3 overload and grows through the cooldown. A
            // non-null result from CheckCombo becomes the follow-up attack.
            AttackInfo comboAttack = CheckCombo(CurrentAttack);
            if(comboAttack != null)
            {
                // Clearing the old attack's cooldown leaves it ready for a later chain. If the
                // follow-up is itself still cooling down, Attack below does nothing, and the
                // follow-up's own cooldown then runs in this branch.
                CurrentAttack.AttackTimer = 0;
                CurrentAttack = comboAttack;
                Attack(transform.forward);
            }

        }
        else
        {
            // This branch is reached when there is no attack or its cooldown has run out, so the
            // chain is dropped before the starters are polled.
            CurrentAttack = null;
            // Each starter pairs an input button with the attack it opens. When several buttons go
            // down in the same frame, the last matching starter in the list wins.
            foreach(ComboStarter cs in Starters)
            {
                if(Input.GetButtonDown(cs.InputButton))
                {
                    CurrentAttack = cs.Attack;

                }
            }
            if(CurrentAttack != null)
            {
                Attack(transform.forward);
            }
            
            
        }
    }

    public void BeginAttack(Transform target)
    {
        

    }

    
    public override void Attack(Transform target)
    {
        // Both overloads arm only when the current attack's cooldown and volley timer are spent
        // and nothing is running; otherwise the call is ignored. Unlike the Vector3 overload, this
        // one leaves ComboTimer as it is.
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
            // Each pattern's counter and first-volley delay are reloaded, so Update fires
            // VolleyAmt volleys starting after Delay.
            foreach (ShotPattern pattern in CurrentAttack.ShotPatterns) { pattern.VolleyCounter = pattern.VolleyAmt; pattern.VolleyTimer = pattern.Delay; }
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
            foreach (ShotPattern pattern in CurrentAttack.ShotPatterns) { pattern.VolleyCounter = pattern.VolleyAmt; pattern.VolleyTimer = pattern.Delay; }
        }
    }

}	
