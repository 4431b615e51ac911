/*
 * Extends Character with hunger, a scoring combo, checkpoint loading, death handling and
 * push-block interaction. Energy drains on every action update. Below HungerLevel the player moves
 * slower, gets tired after dashes and plays a hunger sound, and at empty the player dies of
 * hunger. Score and the combo multiplier are static and reset when the player takes a Damager hit
 * or the combo timer runs out. Awake loads checkpoint stats when GameManager marks a checkpoint
 * active, and Rest sets that flag before saving and reloading the level.
 */
using UnityEngine;

public class Player : Character {

    /// <summary>
    /// Set to the latest Player's transform in Awake, giving a static handle to the player.
    /// </summary>
    public static Transform instance;
    public static int Score;
    public static float Multiplier = 1;
    public static float ComboTime = 10;
    public static float ComboTimer;
    public Transform PushBlock;
    public bool Dying;
    public Meter SubweaponAmmo;
    public int CurrentSubweapon;
    
    /// <summary>
    /// Marks a hungry dash that ended in the air, so the tired pause is applied on landing instead.
    /// </summary>
    bool JustDashed;

    public AudioClip HungerSound;
    public float HungerSoundRate;
    private float HungerSoundCounter;
    public float EnergyLossRate = 0.5f;

	// variables for telling X where to be when on a moving platform
	public Vector3 LastGroundedPosition;
	public Vector3 NewGroundedPosition;
	public float GroundedPositionTimer;

	// Use this for initialization
	public override void Awake () {
        base.Awake();

        Dying = false;
		instance = transform;

		// LoadPlayerStats clears the flag, so the checkpoint data is applied only once per
		// activation.
		if (GameManager.CheckpointActive) {
			LoadPlayerStats();
		}
		controller = gameObject.GetComponent<CharacterController>();
		animator = gameObject.GetComponentInChildren<SpriteAnimator> ();
		if (pathfinding) {
		}
	}

	// Update is called once per frame
	public override void Update () {
        base.Update();
        // PointingGun mirrors whether ShootForward fired recently.
        if (GetComponent<ShootForward>() != null)
        {
            if(GetComponent<ShootForward>().RecentlyShot > 0)
            {
                GetComponentInChildren<Animator>().SetBool("PointingGun", true);
            }
            else
            {
                GetComponentInChildren<Animator>().SetBool("PointingGun", false);
            }
        }
    }

    public override void StartDash(Vector3 dir)
    {
        base.StartDash(dir);
    }

    public override void ActionUpdate()
    {
        base.ActionUpdate();
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        // Energy drains by EnergyLossRate per second. At the default of 0.5, 10 energy lasts 20
        // seconds.
        Energy.decrease(EnergyLossRate * Time.deltaTime);
        if (Energy.empty())
        {
           
            // Hunger death disables this component and adds a GameOverTimer directly, without
            // going through Destruction.
            SetAnimation("DeathHunger");

            enabled = false;

            gameObject.AddComponent<GameOverTimer>();
        }
        if (Multiplier > 1)
        {
            // The multiplier holds only while ComboTimer runs. Once the timer reaches zero, the
            // multiplier drops back to 1.
            ComboTimer -= Time.deltaTime;
            if (ComboTimer <= 0)
            {
                Multiplier = 1;
            }
        }
        if (IsHungry() && HungerSound != null)
        {
            HungerSoundCounter -= Time.deltaTime;
            if (HungerSoundCounter <= 0)
            {
                GetComponent<AudioSource>().PlayOneShot(HungerSound);
                // Adding the rate instead of resetting the counter keeps the sound on a steady
                // interval even when a frame overshoots.
                HungerSoundCounter += HungerSoundRate;
            }
        }

        if (Falling)
        {
            Debug.Log("Falling");
            // While Falling, the player is pushed down its local up axis at 20 units per second.
            transform.position += transform.up * -20 * Time.deltaTime;
        }
    }

    public override void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PowerUp")
        {
            // The pickup is destroyed only when ApplyPowerup accepts it, but the subweapon index
            // is read again either way.
            if (ApplyPowerup(other.GetComponent<PowerUp>()))
            {
                Destroy(other.gameObject);
            }
            CurrentSubweapon = GetComponent<AttackPattern>().Attacks[0].ChargeAttackIndex;
        }
        if(other.tag=="Indoors")
        {
            // Entering an Indoors trigger pulls the camera in to distance 16, and leaving it
            // resets the distance.
            Camera.main.SendMessage("SetDistance", 16f);
        }
        base.OnTriggerEnter(other);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Indoors")
        {
            Camera.main.SendMessage("ResetDistance");
        }
    }

    public static void AddScore(int s)
    {
        
        // Points are multiplied and then floored, and each award raises the multiplier by 0.1 up
        // to 9.9. For example, 25 points at 1.5 gives 37 and leaves the multiplier at 1.6.
        Score += (int)Mathf.Floor(s*Multiplier);
        Multiplier = Mathf.Min(Multiplier+0.1f, 9.9f);
        ComboTimer = ComboTime;

    }

    public override void TakeDamage(Damager source)
    {
        base.TakeDamage(source);
        // Any Damager hit ends the combo.
        Multiplier = 1;
        ComboTimer = 0;
    }
	/// <summary>
	/// The empty override means the base LateUpdate does not run for the player.
	/// </summary>
	public override void LateUpdate () {

	}

    public override void OnControllerColliderHit(ControllerColliderHit hit)
    {
        base.OnControllerColliderHit(hit);
        if (hit.gameObject.tag == "Push" && isGrounded)
        {
            
            Rigidbody body = hit.collider.attachedRigidbody;  

            // Contacts while moving noticeably downward, such as landing on the block, are
            // ignored.
            if (hit.moveDirection.y < -0.3F)
            {
                return;
            }

            // Grabbing needs the move direction to point into the surface (dot above 0.8). The
            // player is then lined up with the block's centre along that face: for an X-facing
            // face, the Z coordinates are made to match.
            if (Vector3.Dot(hit.moveDirection, -hit.normal) > 0.8f)
            {
                if (Mathf.Abs(hit.normal.x) > Mathf.Abs(hit.normal.z))
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, hit.gameObject.transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(hit.gameObject.transform.position.x, transform.position.y, transform.position.z);
                }

                WalkMovement = Vector3.zero;
                // The controller is turned off and the player is parented to the block. The block
                // becomes non-kinematic and receives the player's local position. ControlSwitcher
                // hands control elsewhere, and the player turns to face the block.
                transform.GetComponent<CharacterController>().enabled = false;
                transform.SetParent(hit.gameObject.transform);
                hit.gameObject.SendMessage("SetPlayerPosition", transform.localPosition);
                hit.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                hit.gameObject.GetComponent<PushBlock>().player = transform;
                gameObject.GetComponent<ControlSwitcher>().OutsideControl = true;
                gameObject.GetComponent<ControlSwitcher>().DeactivateAll();
                transform.LookAt(transform.position - hit.normal);
            }
            else
            {
                // A glancing contact detaches the block's collider transform from its parent.
                hit.collider.transform.SetParent(null);

            }
        }

    }
    public void LoadPlayerStats() {
		// Copies keys, HP, energy, inventory IDs, weapons and position from the checkpoint data.
		keys = GameManager.CheckpointData.keys;
		HP.baseValue = GameManager.CheckpointData.MaxHP;
		HP.currentValue = GameManager.CheckpointData.CurrentHP;
		Energy.currentValue = GameManager.CheckpointData.CurrentEnergy;
		if (GetComponent<Inventory> () != null) {
			GetComponent<Inventory> ().PopulateInventory (GameManager.CheckpointData.PlayerInventory);
		}
		if (GetComponent<WeaponSwitcher> () != null) {
			GetComponent<WeaponSwitcher> ().PopulateWeapons (GameManager.CheckpointData.PlayerWeapons);
		}
		transform.position = GameManager.CheckpointLocation;

		GameManager.CheckpointActive = false;
	}

    public override void UpdateAnimationVariables()
    {
        base.UpdateAnimationVariables();

        Animator animator = GetComponentInChildren<Animator>();
        animator.SetBool("Holding", Holding);
    }
    public void Rest()
    {
        HP.setToMax();
        Energy.setToMax();

        // Eat all perishable food
        foreach (ItemInstance i in GetComponent<Inventory>().ItemList)
        {
            // Perishable items are replaced in place by ItemDB entry 10, keeping their slots and
            // counts.
            if (i.Item.HasProperty(ItemPropertyType.PERISHABLE))
            {
                i.Item = ItemDB.instance.list[10];
            }
        }
        // The checkpoint flag is set before saving and resetting, so the reloaded player runs
        // LoadPlayerStats in Awake.
        GameManager.CheckpointActive = true;
        GameManager.Save();
        GameManager.ResetLevel();
    }

    public bool IsHungry ()
    {
        return Energy.currentValue < HungerLevel;
    }
    public override void Destruction()
    {
        
        // Runs in two phases. While DestructionTimer is not positive, it plays the death or fall
        // animation and disables the player. Once the timer is positive, it ends the run.
        if (DestructionTimer > 0)
        {
            if (GameManager.SurvivalMode)
            {
                // In survival mode, the slot's save data is marked empty and written back with
                // BinaryFormatter before the GameOver scene loads.
                GameData Data = GameManager.LoadGameData();
                Data.Empty = true;
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                System.IO.FileStream sfile = System.IO.File.OpenWrite(GameManager.GetSaveFileName(GameManager.SaveSlot));
                bf.Serialize(sfile, Data);
                sfile.Close();
                GameManager.GoToLevel("GameOver");
            }
            else
            {
                GameManager.ResetLevel();
            }
        }
        else
        {
            if (Falling)
            {
                SetAnimation("Fall");
            }
            else
            {
                SetAnimation("Death");
            }
            
            enabled = false;
            GetComponent<WeaponBase>().enabled = false;
            
            gameObject.AddComponent<GameOverTimer>();
            Dying = true;
        }

    }
    public void SetInMysteriousPlace(Vector3 ResetLocation)
    {
        MysteriousPlaceResetLocation = ResetLocation;
        HallucinationManager.InMysteriousPlace = true;
    }

    public void SetOutMysteriousPlace()
    {
        HallucinationManager.InMysteriousPlace = false;
    }

    public override void land()
    {
        base.land();
        // A hungry dash that ended in the air triggers the one-second tired pause here.
        if(JustDashed && IsHungry())
        {
            SetAnimation("Tired");
            Freeze(1);
            WalkMovement = default(Vector3);
            JustDashed = false;
        }
    }
    public override void EndDash()
    {
        base.EndDash();
        // A hungry dash that ends on the ground pauses for 1.3 seconds at once, while one that
        // ends in the air defers the pause to land.
        if(IsHungry())
        {
            if(isGrounded)
            {
                SetAnimation("Tired");
                Freeze(1.3f);
                WalkMovement = default(Vector3);
            }
            else
            {
                JustDashed = true;
            }
        }
    }

    public override float GetCurrentMaxSpeed()
    {
        float speed = base.GetCurrentMaxSpeed();
        if(IsHungry())
        {
            // Hunger cuts top speed to 60 percent, so 10 becomes 6.
            return speed*0.6f;
        }
        return speed;
    }
}
