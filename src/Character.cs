using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// a controllable player in a game, used by a number of other scripts
/// contains several methods for controlling the movement of the character.
/// meant to encapsulate all the information about a player's stats, movement, so that
/// the only thing you need to do to add control to a character is:
/// a) add a character component to a game object
/// b) add something (scriptedagent / player) that determines how the character is controlled 
/// </summary>
public class Character : ObjectBase
{
    #region Public Variables
    [Header("Character Settings")]
    //movement speeds, accelerations, frictions
    public string DisplayName; //the "pretty" name for of the character in question
    public Vector3 CenterOffset;
    
    public bool isPlayer; //whether or not the character is the player, among other things
    public bool isBoss; //whether or not the character is a boss, among other things
    public bool hasCutscene; //whether or not execution of this character triggers a cutscene
    public bool hasAchievement; //whether or not killing the character results in an achievement
    public string AchievementTag;
    public Cutscene CutsceneObject; //cutscene to be played for boss
    public AudioClip FightMusic;
    public bool triggered = true;

    // movement variables
    [Header("Movement Variables")]
    public float MOVE_MAX_SPEED;
    public float AIR_MAX_SPEED;
    public float AIR_FRIC;
    public float MOV_ACC = 1;
    public float MOV_FRIC = 1;
    public float AIR_ACC = 0.2f;
    public float OVERSPEED_FRIC = -10;

    [HideInInspector]
    public Vector3 WalkMovement = new Vector3();
    [HideInInspector]
    public Vector3 PlatformMovement = new Vector3();
    public AudioClip FootstepSound;
    public float FootstepRate = 0.5f;
    protected float FootstepTimer = 0.0f;
    private List<MovementEnvelope> Envelopes = new List<MovementEnvelope>();

    [HideInInspector]
    public bool climbing = false; //whether or not we are currently climbing an object
    public SpriteAnimator animator; //the animator for this character

    //rotational variables
    public float ROT_ACC;
    public float ROT_FRIC;
    public float ROT_MAX_SPEED;
    [HideInInspector]
    public float rotationSpeed;
    [HideInInspector]
    public float pitchSpeed;
    [HideInInspector]
    public float rollSpeed;

    public LayerMask SolidLayers = new LayerMask();
    public LayerMask IgnoreLayers = new LayerMask();
    
    [Header("Jumping Variables")]
    public bool canJump = true;
    public bool variableJumpHeight = true;
    public float JumpForce = 20;
    public float JUMP_FORCE_TIME = 10;
    public float DOUBLE_JUMP_FORCE_TIME = 10;
    public float doubleJumpForce = 30;

    // variable jump height:
    // when the player jumps, they are given an initial boost for the first few frames
    // the player will only be given this initial boost if they hold the jump button, allowing them to jump higher or shorter heights
    [HideInInspector]
    public float JumpForceTimer;



    public bool CAN_DOUBLE_JUMP;
    [HideInInspector]
    public bool doubleJumpUsed;

    public float CoyoteTimer; //the timer indicating if the character just left the ground
    public float CoyoteTime = 0.15f;

    public bool CanWallJump = true;
    public float wallJumpForwardForce = 40;
    public float wallJumpDistance = 2;
    [HideInInspector]
    public RaycastHit wallCollision;
    [HideInInspector]
    public Vector3 wallNormal;
    public float WallGrav;
    public float MaxWallFallSpeed;
    public bool ResetFallSpeedOnTouchWall = true;

    [HideInInspector]
    public Transform cam; //the camera watching the character

    
    // in-game item hanling information
    // this is the game object that any interactives will be hitting (the object that is colliding with the interactives)
    [Header("Interactive Object")]
    public Transform interactHitbox;
    public float interactiveHitboxDistance = 1;
    public Transform GrabPoint; //the position that the character houlds an object when it is picked up
    public Vector3 GrabOffset; //the position that the character houlds an object when it is picked up
    protected bool Holding = false; //whether or not the character is currently holding something
    protected Transform HoldingObject;
    public float HoldingSpeedModifier = 0.7f;
    public float ThrowForce = 200;
    public bool onInteractive = false;
    [HideInInspector]
    private InteractiveObject CurrentInteractive;
    [HideInInspector]
    public string hoverText = String.Empty;

    //lock-on and soft-lock-on variables
    [Header("Targetting Variables")]
    public float maxDistance = 100;
    public float angleRange = .2f;
    public bool AttackTowardsSoftTarget = true;
    public bool AttackTowardsHardTarget = true;
    public bool attackTowardsCamera = true;
    [HideInInspector]
    public Transform currentTarget;
    public Transform AttackSource;

    [Header("Pathfinding Variables")]
    [HideInInspector]
    public int currentWaypoint;
    public bool pathfinding;
    public float nextWaypointDistance = 0.5f;
    public Vector3 PathfindingTarget = new Vector3();

    //dashing variables
    public float DashForce = 40;
    private float DashTimer;
    public float DashJumpForce;
    [Header("Dashing Variables")]
    [HideInInspector]
    public bool InAction;
    [HideInInspector]
    public Vector3 DashVector = new Vector3();
    public float DashTime = 0.5f;
    public float DashFriction = 200;
    public bool LookTowardsDash = true;
    public bool DashGravity = true;
    public GameObject DashEffect;
    private int oldLayer;
    private Quaternion OldAngle;

    //component variables
    [HideInInspector]
    public CharacterController controller;
    public UnityEngine.AI.NavMeshAgent agent;

    //storage variables
    public Meter ammo = new Meter(10,10);
    public int[] keys = new int[10];
    [HideInInspector]
    public bool Falling =  false;
    public List<StatusEffect> StatusEffects = new List<StatusEffect>();
    public Meter Energy = new Meter(100f);
    public int HungerLevel = 20;
    bool inMysteriousPlace = false;
    public Vector3 MysteriousPlaceResetLocation;

    //pitfall/destruction variables
    [HideInInspector]
    public float DestructionTimer = -1;

    //Wall-based
    [HideInInspector]
    public int JustHitWall = 0;

	//Effect Vars
	public Transform StunEffect;
    public AudioClip DashSound;
    public AudioClip FallNoDamageSound;
    public AudioClip FallDamageSound;
    #endregion
    #region Game Methods
    public override void Start()
    {
        oldLayer = gameObject.layer;
        controller = gameObject.GetComponent<CharacterController>();
        agent = gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
        animator = gameObject.GetComponentInChildren<SpriteAnimator>();
        OldAngle = transform.rotation;
        Time.timeScale = 1.0f;
        if(triggered && FightMusic != null)
            Camera.main.GetComponent<CameraBase>().ChangeMusic(FightMusic, 1); 
    }

    /// <summary>
    /// <para>
    /// the base update loop for a Character
    /// a single update function (like a game's tick, and does not include movement/physics updates from a FixedUpdate), though not generally called once per frame.
    /// handles three things: gravity, status effects, and movement.
    /// </para>
    /// <para>
    /// gravity is handled as a falling speed. free falling causes gravity, but not being grounded or against a wall
    /// does not give gravity, since we do not want to accidentally move characters with irregularly shaped colliders
    /// </para>
    /// <para>
    /// smoothed movement is exclusive to the character. that is, the WalkMovement of a character is determined 
    /// by outside forces (from a controller). a character will double jump with the command if they have not double jumped yet,
    /// will walljump if they are against a wall, and wallslide down if they are not grounded
    /// </para>
    /// <para>
    /// friction is applied against the smoothed movement, and against any motion caused by knockback / being hit by an attack
    /// </para>
    /// </summary>
    public override void ActionUpdate()
    {
        if (!triggered) return;

        base.ActionUpdate();

        if (isBoss) //if this enemy character is a "boss," a certain boss mode is activated, showing their health bar etc
        {
            // HP fraction from 0 to 1 for the boss bar, for example 30 of 120 gives 0.25.
            BossHealthManager.SetBoss(HP.currentValue / HP.baseValue, DisplayName);
            GameManager.InBoss = true;
        }

        // A NavMeshAgent and a CharacterController on the same object would both move it, so the
        // agent is turned off while the controller is in charge.
        if(agent != null) //disable the navmesh agent in the default ActionUpdate since anything overriding this method (hopefully) uses the nav agent
            agent.enabled = false;
        controller.enabled = true;

        if (DestructionTimer > 0) //if we have a destruction timer, count it down
        {
            DestructionTimer -= Time.deltaTime;
            // Destruction runs once, on the tick the timer crosses zero; -1 means no countdown.
            if (DestructionTimer <= 0)
                base.Destruction();
        }

        UpdateMovement();

        UpdateStatusEffects();

        SetAnimation(); //see method definition
        //important to keep this here!

        OldAngle = transform.rotation;
    }

    /// <summary>
    /// update each of this Character's status effects. This involves:
    /// + reducing the duration of each status effect
    /// + removing status effects which have a duration of 0 or less (by adding them to a removal list)
    /// + updating the HallucinationManager (note: you will have to move this method outside of Character if you are using this
    /// class for any non-player enemy types)
    /// </summary>
    public virtual void UpdateStatusEffects()
    {
        List<StatusEffect> Removals = new List<StatusEffect>();
        int Hallucinations = 0;

        foreach (StatusEffect s in StatusEffects)
        {
            bool expired = s.Update(); //update the status Effect and check if it is still alive

            if (expired)
            {
                Removals.Add(s);
            }

            // Only hallucinations that have not expired add to the level, so the level drops on
            // the very tick one expires.
            if (s.type == EffectType.HALLUCINATION && !expired)
            {
                Hallucinations += (int)s.Amount;
            }

            if(s.type == EffectType.ENERGY_DRAIN) //drain energy steadily
            {
                Energy.decrease(s.Amount * Time.deltaTime);
            }
        }

        //note: move this to a different Update if you need to use this class for non-player entities
        if (isPlayer)
        {
            HallucinationManager.SetHallucinationLevel(Hallucinations);

            //leave the mysterious place once all hallucinations have worn off
            if(HallucinationManager.InMysteriousPlace && Hallucinations == 0)
            {
                transform.position = MysteriousPlaceResetLocation;
                Camera.main.GetComponent<CameraBase>().RevertMusic();
                HallucinationManager.InMysteriousPlace = false;
            }
        }

        // Expired effects are taken out after the loop, since removing during the foreach would
        // break the enumeration.
        foreach (StatusEffect s in Removals)
            StatusEffects.Remove(s);
    }

    /// <summary>
    /// gets the total multiplier for an EffectType from all of the StatusEffects we currently have
    /// </summary>
    /// <param name="effect">the EffectType to gets the multipliers of</param>
    /// <returns>the total multiplier of the status effects. (for instance, two BUSY_HANDS_MULTs of 0.5 multiply to produce 0.25 (a 75% reduction))</returns>
    public float GetStatusEffectMultiplier(EffectType effect)
    {
        float statusEffect = 1;

        foreach (StatusEffect s in StatusEffects)
        {
            if (s.type == effect)
                statusEffect *= s.Amount;
        }

        return statusEffect;
    }

    /// <summary>
    /// gets the total additive bonus from an EffectType from all of the StatusEffects we currently have
    /// </summary>
    /// <param name="effect">the EffectType to gets the additive bonus of</param>
    /// <returns>the total additive bonus of the status effects</returns>
    public float GetStatusEffectAdditive(EffectType effect)
    {
        float statusEffect = 0;

        foreach (StatusEffect s in StatusEffects)
        {
            if (s.type == effect)
                statusEffect += s.Amount;
        }

        return statusEffect;
    }

    /// <summary>
    /// resets the interactive contact flag every physics step
    /// </summary>
    public override void FixedUpdate()
    {
        // onInteractive gets cleared here and in LateUpdate, so it only stays true when
        // OnInteractCollide is called again each step.
        onInteractive = false;
    }

    /// <summary>
    /// <para>
    /// updates the movement of this character. handles gravity/falling speed, rotation, whether something is grounded or againstwall or not
    /// handles a variety of edgecases such as when the character slips off of something, falls rapidly etc etc
    /// </para>
    /// <para>
    /// for higher order structures (for instance the player), it is important to note that the movement will not accept single command inputs!
    /// it should be called once per command, per update, and will not queue up the forces it recieves
    /// </para>
    /// </summary>
    public void UpdateMovement()
    {
        //apply friction to our current motion
        WalkMovement = WalkMovement.normalized * Mathf.Max(WalkMovement.magnitude - GetCurrentFriction() * Time.deltaTime, 0);

        //stop curving over time
        if (rotationSpeed < 0) rotationSpeed = Mathf.Min(rotationSpeed + ROT_FRIC * Time.deltaTime, 0);
        else if (rotationSpeed > 0) rotationSpeed = Mathf.Max(rotationSpeed - ROT_FRIC * Time.deltaTime, 0);

        if (againstWall && !isGrounded)
        {
            // The wall is checked again by raycast along the last wall normal, so a character who
            // drifts more than wallJumpDistance away stops counting as on the wall.
            againstWall = AgainstWall(-wallNormal * wallJumpDistance);
        }

        if (hasGravity && !isGrounded)
        {
            verticalSpeed += GetGravity() * Time.deltaTime;
        }

        if (!InAction)
        {
            // Walking, knockback and slide are only combined when not in a dash; during InAction
            // only DashVector and Knockback move the character, so walk input has no effect then.
            CurrentMovement = WalkMovement * Time.deltaTime +
                                Knockback * Time.deltaTime + Slide * Time.deltaTime;

            transform.Rotate(new Vector3(0, rotationSpeed * Time.deltaTime, 0));
        }
        else //in action--we may have no control!
        {
            // Knockback still applies during a dash, so a hit mid-dash pushes the dash off course.
            CurrentMovement = (DashVector + Knockback) * Time.deltaTime;

            UpdateDash();
        }

        if (Envelopes.Count > 0)
        {
            // The loop runs backwards so that RemoveAt(i) leaves the envelopes not yet visited at
            // their indices.
            for (int i = Envelopes.Count - 1; i >= 0; i--)
            {
                CurrentMovement += Envelopes[i].GetDirection() * Time.deltaTime;

                if (!Envelopes[i].UpdateEnvelope())
                {
                    Envelopes.RemoveAt(i);
                }
            }
        }

        //Fall!
        if (!isGrounded && hasGravity)
        {
            //Falldistance is primarily to handle fall sound effects
            FallDistance += verticalSpeed * Time.deltaTime;
        }

        //push player against ground
        if (isGrounded && verticalSpeed >= 0 && hasGravity) CurrentMovement += new Vector3(0, -controller.stepOffset, 0);
        
        //!!!! actually move the player ballistically
        bool wasagainstWall = againstWall;
        controller.Move(CurrentMovement + transform.up * -verticalSpeed * Time.deltaTime);

        // the move may touch a wall (OnControllerColliderHit sets againstWall): touching one in the air stops the fall
        if (!wasagainstWall && againstWall && !isGrounded)
        {
            SetVerticalSpeed(0.0f);
        }

        if(WalkMovement.magnitude > 0 || (agent != null && agent.velocity.magnitude > 0 && agent.enabled))
        {
            // A negative FootstepTimer turns footsteps off; it goes negative when the sound or
            // AudioSource is missing.
            if(isGrounded && !bypassFootsteps && FootstepTimer >= 0)
            {
                FootstepTimer -= Time.deltaTime;
                if (FootstepTimer <= 0)
                {
                    AudioSource source = gameObject.GetComponent<AudioSource>();

                    if (FootstepSound != null && source != null)
                        source.PlayOneShot(FootstepSound);
                    else
                        FootstepTimer = -1f;

                    // This assignment comes after the else branch, so the -1 set there is
                    // overwritten straight away and footsteps keep ticking even without a sound.
                    FootstepTimer = FootstepRate;
                }
            }
        }

        bool wasGrounded = isGrounded;
        // Grounding is read after the move, so this tick's landing shows up in the same update.
        isGrounded = IsGrounded();

        if (isGrounded)
        {
            // Vertical speed is zeroed on every grounded tick, so falling speed never carries over
            // a landing.
            verticalSpeed = 0;
        }

        // land() runs once, on the first grounded tick after being airborne, and it resets
        // FallDistance.
        if (!wasGrounded && isGrounded)
        {
            land();
        }


        if (PlatformMovement.magnitude > 0)
        {
            // Platform motion is applied as its own move, with one unit of downward push so the
            // character stays on the platform.
            controller.Move(PlatformMovement - transform.up);
        }

        // PlatformMovement is cleared every tick; a platform has to report itself again through
        // OnControllerColliderHit to keep carrying the character.
        PlatformMovement = new Vector3();

        Knockback = Knockback.normalized * Mathf.Max(0, Knockback.magnitude - KNOCKBACK_FRIC * Time.deltaTime);
        Slide = Slide.normalized * Mathf.Max(0, Slide.magnitude - SLIDE_FRIC * Time.deltaTime);

        

        if(interactHitbox != null)
            interactHitbox.position = transform.position + transform.forward * interactiveHitboxDistance;

        // JustHitWall counts down one step per update, so HitWall's value of 2 lasts two updates.
        if (JustHitWall > 0)
            JustHitWall--;
    }

    public void Bash()
    {
        Envelopes.RemoveRange(0,Envelopes.Count);
    }

#region StatusEffectHandling

    public float GetSpeedMult()
    {
        float effect = 1;
        foreach(StatusEffect stat in StatusEffects) {
            if(stat.type == EffectType.SPEED_MULT) effect *= stat.Amount;
        }
        return effect;
    }

    public float GetFallMult()
    {
        float effect = 1;
        foreach(StatusEffect stat in StatusEffects) {
            if(stat.type == EffectType.IMPROVED_FALL) effect *= stat.Amount;
        }
        return effect;
    }

    public float GetMult(EffectType type)
    {
        float effect = 1;
        foreach(StatusEffect stat in StatusEffects) {
            if(stat.type == type) effect *= stat.Amount;
        }
        return effect;
    }
#endregion

    public override void CutsceneUpdate()
    {
        controller.enabled = false;

        if (agent != null && agent.velocity.magnitude > 0 && agent.enabled && !bypassFootsteps && FootstepTimer >= 0)
        {
            FootstepTimer -= Time.deltaTime;
            if (FootstepTimer <= 0)
            {
                AudioSource source = gameObject.GetComponent<AudioSource>();

                if (FootstepSound != null && source != null)
                    source.PlayOneShot(FootstepSound);
                else
                    FootstepTimer = -1f;

                FootstepTimer = FootstepRate;
            }
        }
    }

    /// <summary>
    /// plays the land animation and sound if the character has fallen far enough for landing to matter
    /// </summary>
    public virtual void land()
	{
        // FALLING_STOP_DISTANCE of -1 turns landing stops off. Improved-fall effects scale the
        // threshold, so an Amount of 2 doubles the distance needed. Landing stops are skipped when
        // HP is empty.
        if (FallDistance > FALLING_STOP_DISTANCE * GetFallMult() && FALLING_STOP_DISTANCE != -1 && !HP.empty())
        {
            Freeze(LAND_STOP_TIME);
            SetAnimation(LandAnimation);

            if (FallNoDamageSound != null)
            {
                GetComponent<AudioSource>().PlayOneShot(FallNoDamageSound);
            }

            WalkMovement = new Vector3();
        }
        FallDistance = 0;
    }

    public virtual void CheckPathfinding()
    {
        if (GetComponent<UnityEngine.AI.NavMeshAgent>() == null)
        { return; }

        if (GetComponent<UnityEngine.AI.NavMeshAgent>().remainingDistance < 0.5f)
            pathfinding = false;
    }

    public virtual void LateUpdate()
    {
        onInteractive = false;
    }

    /// <summary>
    /// take damage from a source; psychic damage also drains energy and applies knockback
    /// </summary>
    public override void TakeDamage(Damager source)
    {
        // Psychic damage only takes Energy when there is more than Damage + 1 left, so it never
        // brings Energy to zero on its own. The damaged timer keeps it from hitting again until
        // DamagedInvinceTime runs out.
        if(source.Type == DamageTypes.PSYCHIC_DAMAGE && damaged <= 0)
        {
            if(Energy.currentValue > source.Damage + 1)
                Energy.decrease(source.Damage);
            damaged = DamagedInvinceTime;
            ApplyKnockback(source.KnockbackDirection);
        }


        SetAnimation("Hit");

        if (StunLock)
            gameObject.SendMessage("Interrupt");

        base.TakeDamage(source);
    }

    #region Movement Properties
    public void UpdateDash()
    {
        InAction = true;
        // Layer 0 lets the dash pass through characters that collide on the usual layer; oldLayer
        // is restored once the dash ends or is stopped by a wall.
        gameObject.layer = 0; //dashing through all characters
        DashTimer -= Time.deltaTime;

        // diff is the turn made since the last ActionUpdate, and it is applied to DashVector so
        // the dash turns along with the character.
        Quaternion diff = Quaternion.Inverse(OldAngle) * transform.rotation;
        WalkMovement = new Vector3();

        if (LookTowardsDash)
            LookInDirection(DashVector);

        if (DashTimer <= 0)
        {
            //dash is over: look back to normal, add friction, and look towards the end
            gameObject.layer = oldLayer;

            // After the timer runs out, the dash's own speed wears down by friction.
            float dashSpeed = DashVector.magnitude;

            if (!DashGravity)
                hasGravity = true;

            dashSpeed -= DashFriction * Time.deltaTime;

            if (dashSpeed > 0)
            {
                if (isGrounded)
                {
                    if(SlideEffect != null)
                        Instantiate(SlideEffect, transform.position, Quaternion.identity);
                    // On the ground the friction is taken off a second time, so a dash slides to a
                    // stop twice as fast there as in the air.
                    dashSpeed -= DashFriction * Time.deltaTime;
                }


                DashVector = DashVector.normalized * dashSpeed;
                DashVector = diff * DashVector;
            }
            else
            {
                EndDash();
            }
        }
        else
        {
            DashEffect.transform.LookAt(DashEffect.transform.position + DashVector);
            DashEffect.SetActive(true);

            DashVector = diff * DashVector;

            if (!DashGravity)
            {
                hasGravity = false;
                // With dash gravity off, upward speed still decays by GRAVITY each tick, but
                // falling is held at zero, so the dash never drops.
                verticalSpeed = Mathf.Min(0, verticalSpeed + GRAVITY * Time.deltaTime);
            }
        }
    }

    public virtual void EndDash()
    {
        InAction = false;

        if (!DashGravity)
            hasGravity = true;

        DashVector = new Vector3();
    }

    /// <summary>
    /// default method: returns the combined DAMAGE_MULT of our status effects
    /// override in subclasses for alternative damage reduction 'stats,' such as
    /// a defense parameter, armor etc
    /// </summary>
    public override float GetDamageReductionRate()
    {
        float statusEffect = 1;

        foreach (StatusEffect s in StatusEffects)
        {
            if (s.type == EffectType.DAMAGE_MULT)
                statusEffect *= s.Amount;
        }

        return statusEffect;
    }

    /// <summary>
    /// Initiate a dash given a starting direction.
    /// If the dashing vector is 0, the character will simply dash forward 
    /// towards the direction of LookInDirection
    /// </summary>
    public virtual void StartDash(Vector3 dir)
    {
        // A dash only starts from the ground, when not frozen and not already in a dash, so the
        // isGrounded check inside is always true.
        if (!InAction && FreezeTime <= 0 && isGrounded)
        {
            // The damage-invincibility timer is set to the dash length, so the character cannot be
            // hurt while dashing.
            damaged = DashTime;

            if (isGrounded)
            {
                // verticalSpeed counts positive downward, so a negative value here gives the dash
                // an upward hop of DashJumpForce.
                verticalSpeed = -DashJumpForce;
            }

            DashTimer = DashTime;

            if (DashSound != null)
            {
                GetComponent<AudioSource>().PlayOneShot(DashSound);
            }

            GetComponentInChildren<Animator>().Play("Dash");

            // A zero direction falls back to transform.forward, which also avoids normalizing a
            // zero vector.
            if (dir.magnitude == 0) dir = transform.forward;

            DashVector = dir.normalized * GetDashForce();

            InAction = true;
        }
    }

    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {
        //don't collide with layers we can't collide with!
        if (((1 << hit.gameObject.layer) & IgnoreLayers) != 0)
            return;

        //steep normals count as walls, and only walls we are moving into
        if (new Vector2(hit.normal.normalized.x, hit.normal.normalized.z).magnitude >
            hit.normal.normalized.y * 1.02f
            && Vector3.Dot(hit.moveDirection.normalized, hit.normal) < 0)
        {
            //wall detection code
            wallNormal = hit.normal;
            againstWall = true;

            //if we are dashing, the wall pushes back with our dash speed
            Vector3 Knock = new Vector3(wallNormal.x, 0, wallNormal.z) * WalkMovement.magnitude;

            // While dashing, the wall pushes back with dash speed instead of walk speed.
            if (DashTimer > 0)
            {
                Knock = new Vector3(wallNormal.x, 0, wallNormal.z) * DashVector.magnitude;
            }

            //hitting a wall DOWNWARD causes a slide
            if (hit.moveDirection.y < 0)
            {
                Slide = new Vector3(hit.normal.x, 0, hit.normal.z) * SLIDE_AMT;
            }
            else //hitting wall upward
                gameObject.SendMessage("HitWall", Knock);

            if (hit.collider.tag == "Rigidbody")
            {
                // Pushing scales with walk speed alone and ignores the dash.
                hit.collider.gameObject.GetComponent<Rigidbody>().AddForce(hit.normal * WalkMovement.magnitude);
            }
        }
        else if (hit.gameObject.tag == "MovingPlatform")
        {
            PlatformMovement = hit.gameObject.GetComponent<ObjectBase>().GetCombinedMovement();
        }
    }


    /// <summary>
    /// handle hitting a wall by ourselves: called when a Character collider is hit.
    /// handles multiple edge cases, including being hit by a wall while dashing, which
    /// normally stuns the character to keep players on their toes as to what a dash normally does.
    /// for more information about this mechanic, check what the 'JustHitWall' variable does
    /// </summary>
    /// <param name="force">the force put onto us by the wall!</param>
    private void HitWall(Vector3 force)
    {
        //remove the part of our movement going into the wall
        WalkMovement += Vector3.Dot(WalkMovement.normalized, -force.normalized) * WalkMovement.magnitude * force.normalized;
        JustHitWall = 2;

        //if dashing, hitting a wall at a head-on angle disables the dash,
        //anything less than that, and it simply negates the part going into the wall
        if (DashTimer > 0)
        {
            // Less than -0.85 means a hit within about 32 degrees of head-on. That stops the dash,
            // knocks the character back at 20 and sends Wobble; a glancing hit only removes the
            // part going into the wall.
            if (Vector3.Dot(force.normalized, DashVector.normalized) < -0.85f)
            {
                InAction = false;

                if (!DashGravity)
                    hasGravity = true;

                DashTimer = 0;
                InAction = false;
                gameObject.layer = oldLayer;
                Knockback = -DashVector.normalized * 20;

                gameObject.SendMessage("Wobble", 0.5f);
                GetComponentInChildren<Animator>().Play("Idle");
                DashVector = new Vector3();
            }
            else
            {
                DashVector += Vector3.Dot(DashVector.normalized, -force.normalized) * DashVector.magnitude * force.normalized;
            }
        }
    }

    /// <summary>
    /// can we act: whether or not this character's actions are being "controlled" by an external actor (such as a player)
    /// </summary>
    public virtual bool CanAct()
    {
        //weapons can specify that a character cannot move while charging, firing etc (minigun)
        WeaponBase wb = GetComponent<WeaponBase>();
        // Weapons whose current attack has FreezeMovement block all action until the attack is
        // done.
        if (wb != null && wb.AttackInProgress() && wb.CurrentAttack.FreezeMovement)
            return false;
        
        //characters that are: in a dash or in freeze time CANNOT ACT
        if (InAction || FreezeTime > 0)
            return false;

        return true;
    }

    /// <summary>
    /// see: controller.isGrounded. with special rules for cutscene enemies
    /// </summary>
    public bool IsGrounded()
    {
        // In a cutscene an agent-driven character counts as grounded, because the controller is
        // disabled in CutsceneUpdate and its isGrounded would be stale.
        if (GameManager.InCutscene && agent != null)
        {
            return true;
        }
        return gameObject.GetComponent<CharacterController>().isGrounded;
    }

    /// <summary>
    /// just using raycasting to set whether or not we are against a wall at the moment
    /// </summary>
    public bool AgainstWall(Vector3 dir)
    {
         return Physics.Raycast(transform.position, dir, out wallCollision, wallJumpDistance, SolidLayers.value);
    }

    /// <summary>
    /// equal to AgainstWall(Vector3 dir), but with a specified walljump distance
    /// </summary>
    public bool AgainstWall(Vector3 dir, float distance)
    {
        return Physics.Raycast(transform.position, dir, out wallCollision, distance, SolidLayers.value);
    }

    /// <summary>
    /// either the wall gravity or "standard" gravity, for if we are againstwall etc etc
    /// </summary>
    public float GetGravity()
    {
        if (againstWall)
            return WallGrav;
        return GRAVITY;
    }

    /// <summary>
    /// either MOV_ACC or AIR_ACC, set by the amount of acceleration in the inspector for both modes
    /// </summary>
    public virtual float GetCurrentAcceleration()
    {
        if (isGrounded || climbing)
            return MOV_ACC;
        else
            return AIR_ACC;
    }

    /// <summary>
    /// either MOV_FRIC or AIR_FRIC, set by the amount of friction in the inspector for both modes
    /// OVERSPEED_FRIC is used if the character has been knocked and is going above their speed limit
    /// </summary>
    public virtual float GetCurrentFriction()
    {
        if (isGrounded || climbing)
        {
            // OVERSPEED_FRIC only applies when positive, and it defaults to -10, so overspeed
            // friction is off unless it is set in the inspector.
            if (OVERSPEED_FRIC > 0 && WalkMovement.magnitude > GetCurrentMaxSpeed())
                return OVERSPEED_FRIC;
            return MOV_FRIC;
        }

        return AIR_FRIC;
    }

    /// <summary>
    /// similar to acceleration and friction. similar to how wall jumping and sliding changes falling speed and gravity,
    /// jumping, and being in the air itself changes spedd
    /// </summary>
    public virtual float GetCurrentMaxSpeed()
    {
        float speed;

        if (!isGrounded)
            speed = AIR_MAX_SPEED;
        else
            speed = MOVE_MAX_SPEED;

        if (Holding)
            speed *= HoldingSpeedModifier;

        speed *= GetMult(EffectType.SPEED_MULT);

        return speed;
    }

    /// <summary>
    /// similar to acceleration and friction. similar to how wall jumping and sliding changes falling speed and gravity,
    /// jumping, and being in the air itself changes spedd
    /// </summary>
    public float GetMaxVerticalSpeed()
    {
        if (againstWall && CanWallJump && !isGrounded)
            return MaxWallFallSpeed;
        else
            return MAX_VERTICAL_SPEED;
    }

    /// <summary>
    /// how fast do we dash given our DashForce and our current status effects
    /// </summary>
    public float GetDashForce()
    {
        return DashForce * GetStatusEffectMultiplier(EffectType.DASH_MULT); 
    }

    /// <summary>
    /// instead of setting our movement like in SetMovement,
    /// addforce by a direction will accelerate by the acceleration rate, up to the maximum speed
    /// </summary>
    /// <param name="force">the magnitude and direction of the force we are applying</param>
    public void AddForce(Vector3 force)
    {
        WeaponBase wb = GetComponent<WeaponBase>();
        if (wb != null && wb.AttackInProgress() && wb.CurrentAttack.FreezeMovement) //cannot move while charging!
            return;

        if(!InAction)
        {
            Vector3 acceleration = force.normalized * GetCurrentAcceleration();
            // The force's magnitude scales the speed cap, so a half-pressed stick gives half of
            // max speed.
            float max = GetCurrentMaxSpeed()*force.magnitude;
            // The cap is never lower than the current speed, so acceleration never slows a
            // character that is already faster, for instance after a knock; it just stops adding
            // speed.
            WalkMovement = Vector3.ClampMagnitude(WalkMovement + acceleration * Time.deltaTime, Mathf.Max(max, WalkMovement.magnitude));
        }
    }

    #endregion
    #region Sprite Animating

    public virtual void SetAnimation()
    {
        if(animator != null)
        {
            if (WalkMovement.magnitude > 0)
                animator.setAnim("walk", Mathf.Atan2(-WalkMovement.z, WalkMovement.x) * -180 / Mathf.PI);
            else animator.setAnim("stand");
        }
    }
    #endregion
    #region Character movement actions

    /// <summary>
    /// sets the absolute, smoothed movement of this character. just because we set the
    /// movement, that does not mean we are instantaneously going to travel that distance
    /// </summary>
    public void SetMovement(Vector3 movement)
    {
        WalkMovement = movement;
    }

    /// <summary>
    /// sets the movement as a share of the top speed: the direction's length is that share
    /// </summary>
    public void SetMovementPercentage(Vector3 percentage)
    {
        WalkMovement = percentage * GetCurrentMaxSpeed();
    }

    /// <summary>
    /// currently does nothing
    /// </summary>
    public void LookTowardsMovement()
    {
    }

    public void LookInDirection(Vector3 direction)
    {
        Quaternion OldRot = transform.rotation;
        transform.LookAt(transform.position + direction);
        // Each call turns halfway toward the target direction, so calling it every tick eases the
        // turn in.
        transform.rotation = Quaternion.Slerp(OldRot, transform.rotation, 0.5f);
    }

    public void SetVerticalSpeed(float speed)
    {
        verticalSpeed = speed;
    }

    /// <summary>
    /// we are colliding with an interactive object!
    /// </summary>
    public void OnInteractCollide(InteractiveObject interactive)
    {
        if (!Holding)
        {
            onInteractive = true;
            CurrentInteractive = interactive;

            //update hover text
            hoverText = interactive.hoverText;
            GameUIController.instance.SetHoverText(hoverText);
        }
    }

    /// <summary>
    /// we are interacting with an interactive object!
    /// </summary>
    public void Interact()
    {
        //if we are colliding with an interactive object and
        if (onInteractive && !GameManager.Paused())
        {
            CurrentInteractive.OnInteract(this);
        }
    }

    /// <summary>
    /// apply an item to the player (usable or not)
    /// </summary>
    /// <param name="item"></param>
    public virtual void ApplyItem(ItemBase item)
    {
        foreach (ItemProperty property in item.Properties)
        {
            ApplyItemProperty(property);
        }
    }

    /// <summary>
    /// apply a powerup to the player
    /// </summary>
    /// <param name="powerUp"></param>
    /// <returns></returns>
    public virtual bool ApplyPowerup(PowerUp powerUp)
    {
        //apply PowerUp Effect

        switch (powerUp.Type)
        {
            case POWERUPTYPE.HEALTH:
                if (HP.full())
                    return false;
                HP.increase(powerUp.Amount);
                break;
            case POWERUPTYPE.AMMO:
                GetComponent<Inventory>().AddAmmo(AMMOTYPE.PISTOL, (int)powerUp.Amount);
                break;
            case POWERUPTYPE.KEY:
                // For keys, Amount is the index of the key type in keys, so it must be below 10.
                keys[(int)powerUp.Amount]++;
                break;
            case POWERUPTYPE.MAX_HEALTH:
                HP.baseValue += powerUp.Amount;
                HP.setToMax();
                break;
            case POWERUPTYPE.SUBWEAPON:
                gameObject.GetComponent<AttackPattern>().Attacks[0].ChargeAttackIndex = (int)powerUp.Amount;
                break;
            case POWERUPTYPE.ENERGY:
                if (Player.instance.GetComponent<Player>().SubweaponAmmo.full())
                    return false;
                Player.instance.GetComponent<Player>().SubweaponAmmo.increase((int)powerUp.Amount);
                break;
        }

        //play PowerUp Sound
        if (powerUp.PickUpSound != null)
            GetComponent<AudioSource>().PlayOneShot(powerUp.PickUpSound);
        if (powerUp.PickUpEffect != null)
            Instantiate(powerUp.PickUpEffect, powerUp.gameObject.transform.position, Quaternion.identity);

        return true;
    }

    /// <summary>
    /// apply a single itemproperty of an itembase to our character. items are sub-itembases of powerups which are sub itembases of gameobjects
    /// </summary>
    public virtual void ApplyItemProperty(ItemProperty prop)
    {
        switch (prop.Type)
        {
            case ItemPropertyType.DAMAGE_MULT:
                AddStatusEffect(new StatusEffect(EffectType.DAMAGE_MULT, prop.Value, prop.Duration));
                break;
            case ItemPropertyType.HEALTH:
                HP.increase(prop.Value);

                // Healing items never leave the character dead: a negative Value that would drop
                // HP to zero or below leaves 0.5 instead.
                if (HP.currentValue <= 0)
                    HP.currentValue = 0.5f;
                break;
            case ItemPropertyType.ENERGY:
                Energy.increase(prop.Value);
                break;
            case ItemPropertyType.SPEED:
                AddStatusEffect(new StatusEffect(EffectType.SPEED_MULT, prop.Value, prop.Duration));
                break;
            case ItemPropertyType.HALLUCINATIONS:
                GameManager.GiveAchievement("HALLUCINATE");
                AddStatusEffect(new StatusEffect(EffectType.HALLUCINATION, prop.Value, prop.Duration));
                break;
            case ItemPropertyType.IMPROVED_FALL:
                AddStatusEffect(new StatusEffect(EffectType.IMPROVED_FALL, prop.Value, prop.Duration));
                break;
            case ItemPropertyType.DASH_MULT:
                AddStatusEffect(new StatusEffect(EffectType.DASH_MULT, prop.Value, prop.Duration));
                break;
            case ItemPropertyType.ENERGY_DRAIN:
                AddStatusEffect(new StatusEffect(EffectType.ENERGY_DRAIN, prop.Value, prop.Duration));
                break;
            case ItemPropertyType.MAX_HEALTH:
                HP.baseValue += prop.Value;
                if (HP.baseValue >= 9) GameManager.GiveAchievement("STARMAN");
                HP.setToMax();
                break;
                
        }
    }

    /// <summary>
    /// apply a status effect to our character
    /// </summary>
    public virtual void AddStatusEffect(StatusEffect Effect)
    {
        bool alreadyHas = false;

        // Hallucinations always stack as separate entries, since UpdateStatusEffects adds up their
        // Amounts. Other effects with the same type and Amount merge, and their durations add.
        if(Effect.type != EffectType.HALLUCINATION)
        {

            foreach (StatusEffect effect in StatusEffects)
            {
                if (effect.type == Effect.type && effect.Amount == Effect.Amount)
                {
                    alreadyHas = true;
                    effect.Duration += Effect.Duration;
                    break;
                }
            }
        }

        if (!alreadyHas)
        {
            StatusEffects.Add(Effect);
        }
    }

    /// <summary>
    /// get lock-on target: check the colliders within range that lie in front of us
    /// and set the current target to the last one found
    /// </summary>
    public void GetLockOnTarget()
    {
        // 512 is the bitmask for layer 9 alone. Out of the hits more than about 25 degrees in
        // front, whichever comes last in the array wins, not the nearest.
        Collider[] col = Physics.OverlapSphere(transform.position, maxDistance, 512);

        currentTarget = null;
        foreach (Collider candidate in col) {
            if (Vector3.Dot((candidate.transform.position - transform.position).normalized, transform.forward.normalized) > 0.9)
            {
                currentTarget = candidate.transform;
            }
        }
    }

    /// <summary>
    /// move us onto the Ignore Raycast layer, remembering our current layer
    /// </summary>
    public void ignoreRaycast()
    {
        oldLayer = gameObject.layer;
        // Layer 2 is Unity's built-in Ignore Raycast layer. The layer is kept in oldLayer, which
        // the dash also uses, so calling this during a dash replaces the layer the dash restores.
        gameObject.layer = 2;
    }

    /// <summary>
    /// stop ignoring raycasts, reverting us back to our normal layer
    /// </summary>
    public void stopIgnoreRaycast()
    {
        gameObject.layer = oldLayer;
    }

    /// <summary>
    /// return a string with all of the current status effects in it
    /// </summary>
    public string GenerateStatusText()
    {
        string statusText = string.Empty;
        statusText += "Current Status \n";
        statusText += "HP: " + HP.currentValue + "/" + HP.baseValue + "\n";
        statusText += "Energy: " + (int)Energy.currentValue + "/" + Energy.baseValue + "\n";
        if(Energy.currentValue < HungerLevel) statusText += "   (hungry)\n";
        else statusText += "\n";
        foreach (StatusEffect s in StatusEffects)
            statusText += "\n " + s.GenerateDescription();

        return statusText;
    }

    public void FindPath(Vector3 destination)
    {
        base.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
        // Warp snaps the agent to where the character controller has moved it, since the agent is
        // turned off during normal ActionUpdate.
        base.GetComponent<UnityEngine.AI.NavMeshAgent>().Warp(transform.position);
        base.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(destination);
        base.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped = false;
    }

    #endregion

    #region Combat Methods
    #region Attacking
    /// <summary>
    /// Perform an attack in the given direction
    /// </summary>
    /// <param name="Direction">the direction the attack shoots</param>
    public void InitiateAttack(Vector3 Direction)
    {
        WeaponBase wb = gameObject.GetComponent<WeaponBase>();
        wb.Attack(Direction);
    }

    /// <summary>
    /// Perform an attack aimed at the given transform
    /// </summary>
    /// <param name="Target">the target of the attack</param>
    public void InitiateAttack(Transform Target)
    {
        WeaponBase wb = gameObject.GetComponent<WeaponBase>();
        wb.Attack(Target);
    }

    /// <summary>
    /// Perform an attack at the specified world location
    /// </summary>
    public void InitiateAttackLocation(Vector3 Target)
    {
        WeaponBase wb = gameObject.GetComponent<WeaponBase>();
        wb.AttackLocation(Target);
    }

    /// <summary>
    /// Shoot at the current direction
    /// </summary>
    public void InitiateAttack()
    {
        WeaponBase wb = gameObject.GetComponent<WeaponBase>();
        wb.Attack(DetermineShootingDirection(AttackSource.transform.position));
    }

    /// <summary>
    /// Hold down the attack button
    /// </summary>
    public void ContinueAttack()
    {
        WeaponBase wb = gameObject.GetComponent<WeaponBase>();
        wb.HoldAttack(DetermineShootingDirection(AttackSource.transform.position));
    }
    #endregion
    #endregion

    #region Handle Character destruction
    public override void Destruction()
    {
        if (FightMusic != null)
            Camera.main.GetComponent<CameraBase>().RevertMusic();
        if (hasAchievement) GameManager.GiveAchievement(AchievementTag);

        if (isBoss) //BOSS DESTRUCTION: die/cutscene and kickback
        {
            if (DestructionCleanup())
            {
                Camera.main.SendMessage("Kickback", (Camera.main.transform.position - transform.position).normalized * -DeathKickback);

                //this assumes the death effect has a "SetSource" method, which most new effects will include.
                //this gives the effect a snapshot of whatever was killed, to get information such as the color of damage sparks
                Transform deathEffect = Instantiate<Transform>(DeathEffect, transform.position + GetCenterOffset(), Quaternion.identity);
                // Goes to all children of the spawned effect; receivers are not required, so
                // effects without SetSource are skipped.
                deathEffect.gameObject.BroadcastMessage("SetSource", this.transform);

                //immediately halt all AIs (the ai controllers so stuff like character animation works)
                GetComponent<AIController>().enabled = false; //this is called only during boss characters at the moment
                GetComponent<AIController>().State = TriggerState.DEAD;
                GetComponent<FeedbackEffects>().Death = true;

                ScreenFlash.Flash();
                //kill us
                enabled = false; //arbitrarily chosen, don't kill the function so it finishes running (and renderers etc can be called after the "destruction")

                GameManager.InBoss = false; //disable boss now that we are "dead"
            }
        }
        else if (DestructionCleanup())//enemy DESTRUCTION: delay for 0.3 seconds
        {
            // A non-boss without a cutscene is removed 0.3 seconds later through the countdown in
            // ActionUpdate; one with a cutscene is never destroyed here.
            DestructionTimer = 0.3f;
        }
    }

    /// <summary>
    /// falling into a pit
    /// </summary>
    public virtual void Fall()
    {
        Falling = true;
        DestructionTimer = 1.0f;
    }

    /// <summary>
    /// cleanup code on destruction:
    /// activates our cutscene if we have one.
    /// returns whether the character should be destroyed normally
    /// </summary>
    public bool DestructionCleanup()
    {
        bool destroy = true;

        if (hasCutscene)
        {
            CutsceneObject.gameObject.SetActive(true);
            destroy = false;
        }

        return destroy;
    }

    /// <summary>
    /// determine the direction in which to shoot attacks
    /// 
    /// only applicable in the player character
    /// </summary>
    public Vector3 DetermineShootingDirection(Vector3 source)
    {
        Vector3 bulletDir = transform.forward;

        Transform target;
        // Hard lock-on takes priority over soft auto-target, then the camera aim, then forward.
        // Both targeting components have to be on the object. The character's yaw turns toward the
        // target, with pitch cleared.
        if (AttackTowardsHardTarget && gameObject.GetComponent<LockOnTarget>().targetting)
        {
            target = gameObject.GetComponent<LockOnTarget>().currentTarget;

            transform.LookAt(target);
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

            bulletDir = target.position - source;
        }
        else if(AttackTowardsSoftTarget && gameObject.GetComponent<AutoTarget>().targetting)
        {
            target = gameObject.GetComponent<AutoTarget>().currentTarget;

            transform.LookAt(target);
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

            bulletDir = target.position - source;
        }
        else if(attackTowardsCamera)
        {
            bulletDir = FindCameraAimPoint() - source;
        }
        else //attack in transform forward
        {
            bulletDir = transform.forward;
        }

        return bulletDir;
    }

    //find the target of the camera!
    public Vector3 FindCameraAimPoint()
    {
        //AIM attack based on main Camera!
        ignoreRaycast();
        RaycastHit hit;
        Physics.Raycast(Camera.main.transform.position,
                            Camera.main.transform.forward, out hit, 100);
        stopIgnoreRaycast();

        if (hit.collider != null)
        {
            return hit.point;
        }
        else
        {
            // With no hit, the aim point is 100 units along the camera's forward, the same as the
            // ray length.
            return Camera.main.transform.position + Camera.main.transform.forward * 100.0f;
        }
    }

    public override void SetAnimation(string AnimName)
    {
        base.SetAnimation(AnimName);

        var animator = GetComponentInChildren<Animator>();
        animator.Play(AnimName);
    }

    public override void UpdateAnimationVariables()
    {
        var animator = GetComponentInChildren<Animator>();
        animator.logWarnings = false;
        
        if (GameManager.InCutscene)
        {
            if (agent != null)
            {
                animator.SetFloat("MovementSpeed", agent.velocity.magnitude);
                animator.SetFloat("ForwardMovement", Vector3.Dot(transform.forward, agent.velocity.normalized));
                animator.SetFloat("LateralMovement", Vector3.Dot(transform.right, agent.velocity.normalized));
            }
            else
            {
                animator.SetFloat("MovementSpeed", 0);
                animator.SetFloat("ForwardMovement", 0);
                animator.SetFloat("LateralMovement", 0);
            }

            animator.SetBool("Grounded", true);
        }
        else
        {
            animator.SetFloat("MovementSpeed", WalkMovement.magnitude);
            animator.SetFloat("ForwardMovement", Vector3.Dot(transform.forward, WalkMovement.normalized));
            animator.SetFloat("LateralMovement", Vector3.Dot(transform.right, WalkMovement.normalized));
            animator.SetFloat("VerticalMovement", verticalSpeed);
            animator.SetBool("Grounded", isGrounded);
            animator.SetBool("HitStun", StunLocked());
        }
    }

    public void SetAnimationData(string s, float val)
    {
        Animator animator = GetComponentInChildren<Animator>();
        animator.SetFloat(s, val);
    }
    #endregion
    #region falling destroy character
    /// <summary>
    /// someone falling will die when they hit a pitfall collider! 
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Reset" || other.tag == "Pit")
        {
            // Only characters with gravity die in pits; the player goes through Destruction with
            // Falling set, and others are destroyed at once with no delay.
            if (hasGravity)
            {
                if (!isPlayer) //ya know, the player doesn't count
                {
                    DestructionCleanup();
                    Destroy(this.gameObject);
                }
                else
                {
                    Falling = true;
                    Destruction();
                }
            }
        }
    }
    #endregion

    #region Enemy AI Extensions
    /// <summary>
    /// stop navigating
    /// this method is important since CancelAllActions (in ObjectBase) is not used for the enemy ai update
    /// </summary>
    public void CancelPath()
    {
        GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped = true;
        GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
    }

    /// <summary>
    /// extension of ObjectBase method: bosses are destroyed, other characters spawn the stun effect,
    /// freeze their visual object in place and are removed
    /// </summary>
    public override void Stun()
    {
        base.Stun();

        if(isBoss)
        {
            Destruction();
        }
        else
        {
            if(StunEffect != null)
            {
                Instantiate(StunEffect, transform.position, Quaternion.identity);
            }

            // The visual is detached and its animation frozen, so the stunned body stays in the
            // scene after this object is destroyed.
            VisualObject.SetParent(null);
            VisualObject.GetComponentInChildren<Animator>().speed = 0;
            Destroy(this.gameObject);
        }
    }
    #endregion

    #region Held Object Actions
    /// <summary>
    /// grab an object from the ground: set our holding object transform to this
    /// </summary>
    public void SetHolding(Transform ob)
    {
        HoldingObject = ob;
        Holding = true;
    }

    /// <summary>
    /// throw what we're holding!
    /// </summary>
    public void Throw()
    {
        if (Holding)
        {
            HoldingObject.SendMessage("MakeProjectile", transform.forward * ThrowForce);
            SetAnimation("Throw");
            Holding = false;
        }
    }

    /// <summary>
    /// throw it at a given transform
    /// </summary>
    public void Throw(Transform target)
    {
        if (Holding)
        {
            HoldingObject.SendMessage("MakeProjectile", 
                (target.position - HoldingObject.position).normalized * ThrowForce);
            Holding = false;
            // The thrown object is put one unit in front of and one above the character; this
            // happens after MakeProjectile has been sent.
            HoldingObject.transform.position = transform.position + transform.forward + transform.up;
            SetAnimation("Throw");
        }
    }
    #endregion

    /// <summary>
    /// get how much ammo we have of an ammo type
    /// </summary>
    public int GetAmmo(AMMOTYPE ammoType)
    {
        if (gameObject.GetComponent<Inventory>() != null)
        {
            
            return gameObject.GetComponent<Inventory>().Ammo[(int)ammoType];
        }
        else return 0;
    }

    /// <summary>
    /// see: StunLock, and damaged > 0
    /// </summary>
    public virtual bool StunLocked()
    {
        // Stun-locked only while StunLock is set and the damage timer is still running.
        return StunLock && damaged > 0;
    }

    public void AddEnvelope(MovementEnvelope env)
    {
        Envelopes.Add(env);
    }

    public void TriggerActivate()
    {
        triggered = true;
        if(FightMusic != null)
        Camera.main.GetComponent<CameraBase>().ChangeMusic(FightMusic, 1);
    }

    public bool IsHolding()
    {
        return Holding;
    }

    #region speed multiplier from things like aiming progress
    /// <summary>
    /// returns a multiplier for speed, which is in this case just 1
    /// </summary>
    public float SpeedPercentage() { return 1; }
#endregion



    public override Vector3 GetCenterOffset()
    {
        return CenterOffset;
    }
    #endregion
}
