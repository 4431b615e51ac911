using UnityEngine;

/// <summary>
/// A gun as an item: its attacks, ammo and model.
/// </summary>
public class GunData : ItemBase
{
    public AttackInfo Attack;
    public AttackInfo SecondaryAttack;
    public bool AutoFire;
    public bool PointGun;
    public AMMOTYPE AmmoType;
    public Transform GunObject;
    public Meter clip;
    public Meter reloadTime;
}
