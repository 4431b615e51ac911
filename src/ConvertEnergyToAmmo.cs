/*
 * Turns energy into pistol ammo one round at a time while the charge button is held, the player
 * has more than MinEnergy energy and fewer than MaxAmmo pistol rounds, and the equipped gun uses
 * pistol ammo; during that time it freezes the player and plays the charge animation. Start caches
 * the sibling Player, Inventory and WeaponSwitcher and removes this component if either of the
 * first two is missing, and Update does the rest. ChargeTimer delays the start of each new charge,
 * and EnergyResevoir carries charging time between frames.
 */
using UnityEngine;
using Rewired;

public class ConvertEnergyToAmmo : MonoBehaviour
{
    public string ChargeButton;

    public Player player;
    public Inventory inv;
    public WeaponSwitcher ws;

    public float EnergyResevoir;

    public float ChargeTimer = 0.2f;
    public float ConversionRate = 0.5f;
    public float MinEnergy = 30.0f;
    public float MaxAmmo = 64;
    public float SoundRate = 0.3f;

    public Transform Effect;
    Animator anim;

    public AudioClip ChargeSound;


    protected Rewired.Player p;
    private float SoundTimer;

    void Awake()
    {
        p = ReInput.players.GetPlayer(0);
    }

    // Use this for initialization
    void Start()
    {
        player = gameObject.GetComponent<Player>();
        inv = gameObject.GetComponent<Inventory>();
        ws = gameObject.GetComponent<WeaponSwitcher>();

        if(player == null || inv == null)
        {
            Destroy(this);
        }

        anim = GetComponentInChildren<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (p.GetButton(ChargeButton) && player.Energy.currentValue > MinEnergy && inv.Ammo[(int)AMMOTYPE.PISTOL] < MaxAmmo && ws.CurrentGun.AmmoType == AMMOTYPE.PISTOL && player.enabled == true)
        {
            //Keep Charging
            if (ChargeTimer > 0)
            {
                ChargeTimer -= Time.deltaTime;
            }
            else
            {
                // This accumulates seconds held, not energy, and it is not cleared on release, so
                // partial progress carries into the next charge.
                EnergyResevoir += Time.deltaTime;

                //Charge Sound
                SoundTimer -= Time.deltaTime;
                if(SoundTimer <= 0)
                {
                    SoundTimer = SoundRate;
                    GetComponent<AudioSource>().PlayOneShot(ChargeSound);
                }

                //Effect
                if (Effect != null)
                {
                    Instantiate(Effect, transform.position, Quaternion.identity);
                }


                //Add 1 whole ticket every Conversion Rate. A Conversion Rate of 0.5 adds 2 ammo per second, 0.25 for 4, 1 for 1, etc.     
                if (EnergyResevoir > ConversionRate)
                {
                    // Subtracting instead of zeroing keeps the overshoot, and each round costs
                    // ConversionRate energy, so the default of 0.5 spends 0.5 energy per round.
                    EnergyResevoir -= ConversionRate;

                    EnergyBar.instance.transform.parent.gameObject.SendMessage("Shake", 0.3f);

                    //Take Away Energy
                    player.Energy.decrease(ConversionRate);

                    //Add Ammo
                    inv.AddAmmo(AMMOTYPE.PISTOL, 1);
                }
            }

            //Freeze The Player
            player.Freeze(0.1f);

            //Animation stuff
            anim.SetBool("Charging", true);


            anim.Play("ChargeWeapon");
        }
        else
        {
            //Animation stuff
            anim.SetBool("Charging", false);
            // Restores a fixed 0.2 s delay, whatever value the field was given in the Inspector.
            ChargeTimer = 0.2f; //Make it a small delay before charging resumes
        }
    }
}
