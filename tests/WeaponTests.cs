using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The player's gun in the first level: firing (J29), switching and ammo (J30), energy to ammo (J31).</summary>
public class WeaponTests : LevelTest
{
	Inventory Pack { get { return player.GetComponent<Inventory> (); } }

	/// <summary>An enemy that stands still: the level's enemy with no behaviour.</summary>
	static Character Dummy (Vector3 at)
	{
		Character dummy = null;
		Engine.Build (() => dummy = Scenes.BuildEnemy<AIController> (at).character);
		return dummy;
	}

	[Fact]
	public void J29_FireThePlayersGunAtTheLockOnTargetOrTheAimedPoint ()
	{
		Object.Destroy (Object.FindObjectOfType<EnemySoldier> ().gameObject);
		Character dummy = Dummy (new Vector3 (3f, 0f, 10f));
		player.transform.rotation = Quaternion.LookRotation (dummy.transform.position);
		Press ("LockOn");
		Assert.Same (dummy.transform, player.GetComponent<LockOnTarget> ().currentTarget);
		player.transform.rotation = Quaternion.identity; // the shot still goes to the locked target

		Press ("Shoot");
		Projectile bullet = Object.FindObjectOfType<Projectile> ();
		Assert.NotNull (bullet);
		Assert.Same (player.gameObject, bullet.Source);
		Engine.Step (20);
		Assert.Equal (2f, dummy.HP.currentValue);
		Assert.Null (Object.FindObjectOfType<Projectile> ()); // spent on the hit

		// Not locked and nothing in front: the shot flies to the point the camera looks at.
		Press ("LockOn");
		Object.Destroy (dummy.gameObject);
		Engine.Step (15); // the cooldown of the last shot runs out
		Vector3 aim = player.GetComponent<ShootForward> ().FindTargetPoint ();
		Press ("Shoot");
		bullet = Object.FindObjectOfType<Projectile> ();
		Assert.True (Vector3.Angle (aim - player.transform.position, bullet.Trajectory) < 0.1f);
		Assert.Equal (40f, bullet.Trajectory.magnitude, 3);
	}

	[Fact]
	public void J30_SwitchWeaponsAndTheAmmoDisplayFollows ()
	{
		WeaponSwitcher weapons = player.GetComponent<WeaponSwitcher> ();
		Text display = AmmoUI.Instance.AmmoText;
		Assert.Equal ("20", display.text);
		Press ("Shoot");
		Assert.Equal (19, Pack.Ammo[0]);
		Assert.Equal ("19", display.text);
		Assert.NotEqual (Vector3.one, display.transform.localScale); // the count wobbles

		Engine.Build (() => Scenes.Add<SwitchWeapons> (player.gameObject, s => s.WeaponSwitchAxis = "Switch Weapon"));
		GunData knife = ScriptableObject.CreateInstance<GunData> ();
		knife.Name = "Knife";
		knife.AmmoType = AMMOTYPE.NONE;
		weapons.AddWeapon (knife);
		Engine.Step ();
		Assert.Equal ("", display.text); // a weapon without ammo shows none

		input.SetAction ("Switch Weapon", 1f); Engine.Step (); input.SetAction ("Switch Weapon", 0f); Engine.Step ();
		Assert.Same (ItemDB.instance.list[0], weapons.CurrentGun); // wrapped round to the pistol
		Assert.Equal ("19", display.text);
		Assert.Equal ("PistolModel(Clone)", weapons.GunAttachPoint.GetChild (weapons.GunAttachPoint.childCount - 1).name);
		input.SetAction ("Switch Weapon", -1f); Engine.Step (); input.SetAction ("Switch Weapon", 0f); Engine.Step ();
		Assert.Same (knife, weapons.CurrentGun);
		input.SetAction ("Switch Weapon", -1f); Engine.Step (); input.SetAction ("Switch Weapon", 0f); Engine.Step ();
		Assert.Same (ItemDB.instance.list[0], weapons.CurrentGun);

		// The last round fires; then the empty gun stays silent.
		Pack.Ammo[0] = 1;
		Engine.Step (15);
		Press ("Shoot");
		Assert.Equal (0, Pack.Ammo[0]);
		Engine.Step (60); // the shot is spent
		Press ("Shoot");
		Assert.Null (GameObject.Find ("Bullet(Clone)"));
		Assert.Equal ("0", display.text);

		// A gun added while another is in hand takes its place there.
		GunData second = null;
		Engine.Build (() => second = Scenes.Pistol ());
		weapons.AddWeapon (second);
		Engine.Step ();
		Assert.Equal (1, weapons.GunAttachPoint.childCount);
	}

	[Fact]
	public void J31_TurnEnergyIntoAmmo ()
	{
		Engine.Build (() => Scenes.Add<ConvertEnergyToAmmo> (player.gameObject, c => c.ChargeButton = "Convert"));
		RectTransform bar = EnergyBar.instance.GetComponent<RectTransform> ();
		Vector3 frame = bar.parent.localPosition;
		input.SetButton ("Convert", true);
		Engine.Step (65); // 0.2 s to start, then one round every 0.5 s
		Assert.Equal (22, Pack.Ammo[0]);
		Assert.True (player.FreezeTime > 0f); // the player stands still while converting
		Assert.True (player.GetComponentInChildren<Animator> ().GetBool ("Charging"));
		Assert.NotEqual (frame, bar.parent.localPosition); // the energy bar shakes
		Engine.Step ();
		Assert.Equal (player.Energy.getRatio (), bar.anchorMax.x, 4);
		Assert.Equal (99f, player.Energy.currentValue, 1); // 1 spent on ammo; no hunger while frozen

		input.SetButton ("Convert", false);
		Engine.Step (50);
		Assert.Equal (22, Pack.Ammo[0]);
		Assert.False (player.GetComponentInChildren<Animator> ().GetBool ("Charging"));
	}
}
