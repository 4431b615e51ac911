using UnityEngine;
using Xunit;

/// <summary>Close combat: the charged swing and the sub-weapon (J32), combos and simple forward attacks (J33).</summary>
public class MeleeTests : GameTest
{
	Player fighter;
	Character dummy;
	SubweaponBar bar;

	void Arena ()
	{
		Engine.Build (() => {
			Scenes.Box ("Ground", new Vector3 (0f, -0.5f, 0f), new Vector3 (60f, 1f, 60f), Scenes.SolidLayer);
			fighter = TestScenes.BuildFighter (Vector3.zero);
			Scenes.BuildCamera (fighter.transform);
			bar = TestScenes.BuildSubweaponBar (Scenes.Canvas ().transform);
			dummy = Scenes.BuildEnemy<AIController> (new Vector3 (0f, 0f, 1.8f)).character;
		});
		dummy.MAX_KNOCKBACK = 0f; // it stands its ground
		Engine.Step ();
	}

	[Fact]
	public void J32_ATapSwingsAndAHeldChargeThrowsTheSubweapon ()
	{
		Arena ();
		AttackPattern weapon = fighter.GetComponent<AttackPattern> ();
		weapon.Attacks[0].ChargeFinishSound = new AudioClip { name = "Ready" }; // a cue, with no telegraph object
		input.SetButton ("Shoot", true); Engine.Step (); input.SetButton ("Shoot", false);
		Engine.Step (10);
		Assert.Equal (2f, dummy.HP.currentValue); // the swing's hitbox struck
		Assert.Equal (3f, fighter.SubweaponAmmo.currentValue);
		Assert.Null (Object.FindObjectOfType<Projectile> ());

		Engine.Step (30);
		input.SetButton ("Shoot", true);
		Engine.Step (10);
		Assert.True (weapon.InTelegraph); // held: charging
		Assert.Equal ("Charge", fighter.GetComponentInChildren<Animator> ().CurrentState);
		Engine.Step (30);
		Assert.Equal (1f, dummy.HP.currentValue); // the thrown knife struck
		Assert.Equal (2f, fighter.SubweaponAmmo.currentValue);
		Assert.Equal ("-2/3-", bar.txt.text);
		Assert.Equal (2f / 3f, bar.GetComponent<RectTransform> ().anchorMax.x, 4);
	}

	[Fact]
	public void ChargeRules_WithoutSubweaponChargeAHeldSwingStillLands ()
	{
		Arena ();
		fighter.SubweaponAmmo.currentValue = 0f;
		input.SetButton ("Shoot", true);
		Engine.Step (12);
		Assert.Equal (2f, dummy.HP.currentValue); // swung when the wind-up ended, held or not
		Engine.Step (40);
		Assert.Equal (0f, fighter.SubweaponAmmo.currentValue);
		Assert.Equal (-1f, fighter.GetComponent<AttackPattern> ().ChargeTimer); // never charged
		Assert.DoesNotContain ("Charge", fighter.GetComponentInChildren<Animator> ().History);
		Assert.Equal (2f, dummy.HP.currentValue); // no knife was thrown

		// A fighter drawn without an animator (nor the control switcher that poses one) charges all the same.
		input.SetButton ("Shoot", false);
		Engine.Step (20);
		Object.DestroyImmediate (fighter.GetComponent<ControlSwitcher> ());
		Object.DestroyImmediate (fighter.GetComponentInChildren<Animator> ());
		fighter.SubweaponAmmo.currentValue = 3f;
		input.SetButton ("Shoot", true);
		Engine.Step (40);
		Assert.Equal (2f, fighter.SubweaponAmmo.currentValue);
	}

	/// <summary>A punch: a short-lived hitbox in front of the hand, one per volley.</summary>
	static AttackInfo Punches (string name, Transform punch, Transform hand, int volleys)
	{
		AttackInfo attack = TestScenes.NewAttack (name);
		attack.AttackRate = 0.4f; // the combo window runs in this cooldown
		attack.ShotPatterns = new[] { new ShotPattern {
			ProjectileType = punch, Source = new[] { hand }, AttackDirections = new[] { Vector3.zero },
			RestrictDirectionCharacter = true, ProjectileLifetime = 6f, VolleyAmt = volleys, VolleyRate = 0.25f } };
		return attack;
	}
	static void Punch () { Input.SetButton ("Punch", true); Engine.Step (); Input.SetButton ("Punch", false); }

	[Fact]
	public void J33_AJabChainsIntoAHookInsideItsComboWindow ()
	{
		Arena ();
		dummy.HP = new Meter (10f);
		Engine.Build (() => {
			GameObject punch = Engine.Prefab (Scenes.Make ("Punch"));
			Scenes.Add<BoxCollider> (punch, b => { b.isTrigger = true; b.size = new Vector3 (1.5f, 1f, 2.5f); });
			Scenes.Add<DamageHitbox> (punch, d => d.damageLayers = 1 << Scenes.EnemyLayer);
			Transform hand = fighter.transform.Find ("GunAttachPoint");
			AttackInfo jab = Punches ("Jab", punch.transform, hand, 1), hook = Punches ("Hook", punch.transform, hand, 2);
			jab.ComboBranches.Add (Scenes.Add<ComboWindow> (Scenes.Make ("JabToHook", fighter.transform), w => {
				w.WindowStart = 0.1f; w.WindowEnd = 0.3f; w.InputButton = "Punch"; w.NextAttack = hook;
			}));
			ComboStarter starter = Scenes.Add<ComboStarter> (Scenes.Make ("Jab", fighter.transform), s => { s.InputButton = "Punch"; s.Attack = jab; });
			Scenes.Add<ComboSystem> (fighter.gameObject, c => c.Starters = new System.Collections.Generic.List<ComboStarter> { starter });
		});
		ComboSystem combo = fighter.GetComponent<ComboSystem> ();
		Engine.Step (5); // idle

		Punch ();
		Engine.Step (3);
		Assert.Equal (9f, dummy.HP.currentValue);
		Assert.Equal ("Jab", combo.CurrentAttack.name);
		Engine.Step (9); // the jab's hit leaves the dummy unhurtable for a moment
		Punch (); // inside the window
		Engine.Step (20);
		Assert.Equal ("Hook", combo.CurrentAttack.name);
		Assert.Equal (7f, dummy.HP.currentValue); // the hook's two volleys

		Engine.Step (30); // the hook's cooldown ends; the jab starts afresh
		Punch ();
		Engine.Step (25);
		Punch (); // too late for the window
		Engine.Step (10);
		Assert.Equal ("Jab", combo.CurrentAttack.name);
		Assert.Equal (5f, dummy.HP.currentValue);

		// A knife throw starts after its wind-up and flies the way the fighter faces.
		AttackInfo knifeThrow = fighter.GetComponent<AttackPattern> ().Attacks[1];
		knifeThrow.TelegraphTimer = 0.2f;
		Engine.Build (() => combo.Starters.Add (Scenes.Add<ComboStarter> (Scenes.Make ("Throw", fighter.transform), s => { s.InputButton = "Throw"; s.Attack = knifeThrow; })));
		Engine.Step (30);
		Input.SetButton ("Throw", true); Engine.Step (); Input.SetButton ("Throw", false);
		Engine.Step (5);
		Assert.Equal (5f, dummy.HP.currentValue); // still winding up
		Engine.Step (20);
		Assert.Equal (4f, dummy.HP.currentValue);
	}
}
