/*
 * Snapshots a character's vitals, status effects, inventory, ammo, money and weapon state so they
 * can be carried onto another character object. Record reads these from the character and its
 * Inventory, AttackPattern and WeaponSwitcher components, and Apply writes the same values back.
 * Both assume the character is a Player with Inventory and AttackPattern components. The
 * WeaponSwitcher is optional.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class CharacterData
{
    public Meter HP;
    public Meter Energy;
    public List <StatusEffect> StatusEffects = new List<StatusEffect>();
    public List<ItemInstance> ItemList = new List<ItemInstance>();
    public int[] Ammo = new int[1];
    public int Money;
    public int CurrentWeapon;
    public int CurrentSubweapon;
    public int CurrentSubweaponCharge;



    List<GunData> WeaponList = new List<GunData>();

    public void Record(Character c)
    {
        HP = c.HP;
        Energy = c.Energy;
        // The lists and the ammo array are assigned by reference. The snapshot and the character
        // therefore share the same objects until one side replaces them.
        StatusEffects = c.StatusEffects;
        Inventory inv = c.gameObject.GetComponent<Inventory>();
        ItemList = inv.ItemList;
        Ammo = inv.Ammo;
        Money = inv.Money;

        WeaponSwitcher w = c.gameObject.GetComponent<WeaponSwitcher>();
        // The subweapon is stored as the charge attack index of the first attack in the pattern.
        // The subweapon charge is truncated to an int.
        CurrentSubweapon = c.gameObject.GetComponent<AttackPattern>().Attacks[0].ChargeAttackIndex;
        CurrentSubweaponCharge = (int)(c as Player).SubweaponAmmo.currentValue;

        if (w != null)
            CurrentWeapon = w.CurrentWeapon;

        if (w != null)
            WeaponList = w.WeaponList;
    }

    public void Apply(Character c)
    {
        c.HP = HP;
        c.Energy = Energy; 
        c.StatusEffects = StatusEffects;
        Inventory inv = c.gameObject.GetComponent<Inventory>();
        inv.ItemList = ItemList;
        inv.Ammo = Ammo;
        inv.Money = Money;
        (c as Player).SubweaponAmmo.currentValue = CurrentSubweaponCharge;
        c.gameObject.GetComponent<AttackPattern>().Attacks[0].ChargeAttackIndex = CurrentSubweapon;

        WeaponSwitcher w = c.gameObject.GetComponent<WeaponSwitcher>();
        if (w != null)
        {
            // Each saved gun is added first, and only then is the saved CurrentWeapon selected and
            // WeaponsSetup marked.
            foreach(GunData gd in WeaponList)
            {
                w.AddWeapon(gd);
            }
            w.SwitchWeapons(CurrentWeapon);
            w.WeaponsSetup = true;
        }
    }
    
}
