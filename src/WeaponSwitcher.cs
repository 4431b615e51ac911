/*
 * Extends Gun with a list of GunData, one of which is current. Switching or adding a weapon
 * replaces the model under GunAttachPoint, rewires shot sources and hitboxes to this object, and
 * sets CurrentGun. Attack spends one ammo from the character's Inventory and passes the primary or
 * secondary AttackInfo to SetCurrentAttack. Update runs the base state machine, then the reload
 * countdown. PopulateWeapons and GetItemIDList convert the list to and from item IDs.
 */
using UnityEngine;
using System.Collections.Generic;
public class WeaponSwitcher : Gun {
	public GunData[] Weapons;
	public int CurrentWeapon;
	public Transform GunAttachPoint;
	public Transform GunObject;
	public Transform DamageHitbox;
	/// <summary>
	/// PopulateWeapons sets this so that Start does not also append the inspector Weapons array.
	/// </summary>
	public bool WeaponsSetup = false;

	public List<GunData> WeaponList = new List<GunData>();
	// Use this for initialization
	public override void Start () {
		base.Start ();
		if (!WeaponsSetup) {
			foreach (GunData t in Weapons) {
				WeaponList.Add (t);
				if (t.Attack.HasDamageHitbox) {
					t.Attack.DamageHitbox = new Transform[] {DamageHitbox};
				}
			}
		}
		// WeaponList must already contain index CurrentWeapon, or this lookup throws.
		SwitchWeapons (CurrentWeapon);
	}
	public override void Update () 
	{
		base.Update ();

		//Reloading

		if (!GameManager.Paused ()) {
			// Reload counts down only outside the attack phase. Crossing zero refills the clip and
			// plays reloadSfx, and leftover negative values are clamped to 0.
			if (!InAttack) {
				if (WeaponList [CurrentWeapon].reloadTime.currentValue > 0) {
					WeaponList [CurrentWeapon].reloadTime.currentValue -= Time.deltaTime;
					if (WeaponList [CurrentWeapon].reloadTime.currentValue <= 0) {
						WeaponList [CurrentWeapon].clip.setToMax ();
						reloadSfx.Play ();
					}
				} else {
					WeaponList [CurrentWeapon].reloadTime.currentValue = 0;
				}
			}
		}

	}

	/// <summary>
	/// A single-entry list counts as having no gun.
	/// </summary>
	public bool HasGun()
	{
		if (WeaponList.Count > 1) {
			return true;
		} else {
			return false;
		}
	}
	/// <summary>
	/// Shot sources and the hitbox are rewired only when the new weapon has a model. Source[0] of
	/// every pattern is overwritten on the shared GunData.
	/// </summary>
	public void SwitchWeapons(int NewWeapon)
	{
		if (GunObject != null) {
			Destroy(GunObject.gameObject);
		}
		CurrentWeapon = NewWeapon;

		CurrentGun = WeaponList [CurrentWeapon];
		if (WeaponList [CurrentWeapon].GunObject != null) {
			GunObject = Instantiate (WeaponList [CurrentWeapon].GunObject, GunAttachPoint.transform.position, GunAttachPoint.rotation);
			GunObject.parent = GunAttachPoint;

			if (WeaponList [CurrentWeapon].Attack.HasDamageHitbox) {
				WeaponList [CurrentWeapon].Attack.DamageHitbox = new Transform[] {this.DamageHitbox};
			}

			foreach (ShotPattern shot in WeaponList [CurrentWeapon].Attack.ShotPatterns) {
				shot.Source [0] = GunObject;
			}
		}
	}
	/// <summary>
	/// AutoFire weapons retry Attack every frame the button is held, and Attack's own gates limit
	/// the rate.
	/// </summary>
	public override void HoldAttack (Vector3 direction)
	{
		base.HoldAttack (direction);
		if (WeaponList [CurrentWeapon].AutoFire) {
			Attack (direction);
		}
	}
	/// <summary>
	/// The new weapon becomes current immediately. Only Source[0] of its first pattern is rewired,
	/// and the hitbox is assigned even if it has no damage hitbox.
	/// </summary>
	public void AddWeapon(GunData wpn)
	{
		WeaponList.Add (wpn);
		if (wpn.GunObject != null) {
			// The old gun object is destroyed here, as in SwitchWeapons.
			if (GunObject != null) {
				Destroy(GunObject.gameObject);
			}
			GunObject = Instantiate (wpn.GunObject, GunAttachPoint.transform.position, GunAttachPoint.transform.rotation);
			GunObject.parent = GunAttachPoint;
			wpn.Attack.ShotPatterns [0].Source [0] = GunObject.transform;
		}
		wpn.Attack.DamageHitbox = new Transform[] {this.DamageHitbox};
		CurrentWeapon = WeaponList.Count - 1;
		CurrentGun = WeaponList [CurrentWeapon];
	}
	/// <summary>
	/// Only the sign of d matters, and the index wraps. With 3 weapons at index 2, d=1 selects 0,
	/// and d=0 does nothing.
	/// </summary>
	public void CycleWeapons(int d)
	{
		int index = CurrentWeapon;
		if (d > 0) {
			index++;
			if (index >= WeaponList.Count) {
				index = 0;
			}
			SwitchWeapons (index);
		} else if (d < 0) {
			index--;
			if (index < 0) {
				index = WeaponList.Count - 1;
			}
			SwitchWeapons (index);
		}
	}
	/// <summary>
	/// -1 signals an ammo-free weapon. Otherwise the Inventory ammo array is indexed by the
	/// AMMOTYPE value.
	/// </summary>
	public int GetCurrentAmmo()
	{
		if (WeaponList [CurrentWeapon].AmmoType == AMMOTYPE.NONE) {
			return -1;
		} else {
			return character.GetComponent<Inventory>().Ammo[(int)WeaponList[CurrentWeapon].AmmoType];
		}
	}
	public Sprite GetWeaponIcon()
	{
		return WeaponList [CurrentWeapon].Icon;
	}
	/// <summary>
	/// The list is rebuilt from scratch, and since AddWeapon selects each new entry, the last ID
	/// ends up current.
	/// </summary>
	public void PopulateWeapons(List<int> itemIDs)
	{
		WeaponList = new List<GunData> ();
		for (int i = 0; i < itemIDs.Count; i++) {
			AddWeapon (ItemDB.instance.list [itemIDs [i] ] as GunData);
		}
		WeaponsSetup = true;
	}
	public List<int> GetItemIDList()
	{
		List<int> t = new List<int> ();
		foreach (GunData wpn in WeaponList) {
			t.Add (wpn.ItemID);
		}
		return t;
	}
	/// <summary>
	/// Aim is stored before the gates are checked. One ammo is spent per started attack, not per
	/// projectile. Index 0 starts the primary attack, index 1 the secondary, and other values start
	/// neither.
	/// </summary>
	public override void Attack (Vector3 direction, int AttackIndex)
	{
		attackDirection = direction.normalized;
		attackTowardsTarget = false;
		if (canFire () && WeaponList [CurrentWeapon].Attack.AttackTimer <= 0 && !AttackInProgress ()) {
			if (WeaponList [CurrentWeapon].AmmoType != AMMOTYPE.NONE) {
				character.GetComponent<Inventory> ().UseAmmo (WeaponList [CurrentWeapon].AmmoType, 1);
			}
			if (AttackIndex == 0) {
				SetCurrentAttack (WeaponList [CurrentWeapon].Attack);
			}
			if (AttackIndex == 1) {
				SetCurrentAttack (WeaponList [CurrentWeapon].SecondaryAttack);
			}
		}

	}
	/// <summary>
	/// Ammo-free weapons skip the base check entirely. A weapon with ammo defers to the base check
	/// only while its count is above zero.
	/// </summary>
	public override bool canFire ()
	{
		if (WeaponList[CurrentWeapon].AmmoType == AMMOTYPE.NONE)
			return true;
		if (character.GetAmmo(WeaponList[CurrentWeapon].AmmoType) <= 0)
			return false;
		return base.canFire ();
	}
	public override void Attack (Transform target, int AttackIndex)
	{
		this.target = target;
		attackTowardsTarget = true;
		if (canFire () && WeaponList [CurrentWeapon].Attack.AttackTimer <= 0 && !AttackInProgress ()) {
			if (WeaponList [CurrentWeapon].AmmoType != AMMOTYPE.NONE) {
				character.GetComponent<Inventory> ().UseAmmo (WeaponList [CurrentWeapon].AmmoType, 1);
			}
			if (AttackIndex == 0) {
				SetCurrentAttack (WeaponList [CurrentWeapon].Attack);
			}
			if (AttackIndex == 1) {
				SetCurrentAttack (WeaponList [CurrentWeapon].SecondaryAttack);
			}
		}
	}
}
