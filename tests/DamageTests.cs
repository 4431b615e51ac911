using UnityEngine;
using Xunit;

/// <summary>J35: what the player's shots do to what they hit: hit feedback, death, drops and what is left behind.</summary>
public class DamageTests : LevelTest
{
	public DamageTests ()
	{
		Object.Destroy (Object.FindObjectOfType<EnemySoldier> ().gameObject);
		Engine.Step ();
	}

	/// <summary>Locks on to what is in front and fires one shot, then waits for it to land.</summary>
	void Shoot ()
	{
		if (!player.GetComponent<LockOnTarget> ().targetting) Press ("LockOn");
		Press ("Shoot");
		Engine.Step (15);
	}

	[Fact]
	public void J35_AnEnemyHitThroughItsArmourFlinchesThenDiesAndDropsItsLoot ()
	{
		Character enemy = null; Transform heart = null;
		Engine.Build (() => {
			enemy = Scenes.BuildEnemy<AIController> (new Vector3 (0f, 0f, 8f)).character;
			GameObject plate = Scenes.Box ("ArmourPlate", new Vector3 (0f, 1f, 7.3f), new Vector3 (1.2f, 1.2f, 0.2f), Scenes.EnemyLayer);
			plate.transform.SetParent (enemy.transform, true);
			Scenes.Add<DamageReciever> (plate); // passes hits on to its parent
			heart = Engine.Prefab (Scenes.Make ("Heart")).transform;
			Scenes.Add<DropOnDeath> (enemy.gameObject, d => d.Table = new SpawnTable { Items = new[] { heart }, Chances = new[] { 1f } });
			Scenes.Add<DestroyOnAnimEnd> (enemy.DeathEffect.gameObject, d => d.animationTime = 0.5f);
		});
		enemy.MAX_KNOCKBACK = 0f; // it stands its ground
		FeedbackEffects feedback = enemy.GetComponent<FeedbackEffects> ();
		feedback.HitShakeRate = 0.5f; feedback.HitWobbleRate = 0.3f; feedback.HitCameraFreezeRate = 3f; feedback.ParticleAmt = 10;
		MeshRenderer body = enemy.GetComponentInChildren<MeshRenderer> ();
		Material skin = body.materials[0];

		Press ("LockOn"); // on its armour plate
		Press ("Shoot");
		for (int i = 0; i < 20 && enemy.HP.currentValue == 3f; i++) Engine.Step ();
		Assert.Equal (0f, Time.timeScale); // the hit freezes the game for three frames
		Engine.Step (4);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (2f, enemy.HP.currentValue);
		Assert.NotEqual (Vector3.zero, enemy.VisualObject.localPosition); // it shakes
		Assert.NotEqual (Vector3.one, enemy.VisualObject.localScale); // and wobbles
		Assert.Equal ("HitMaterial", body.materials[0].name); // and flashes
		Assert.Equal (10, GlobalParticleEmitter.instance.GetComponent<ParticleSystem> ().particleCount);
		Engine.Step (40);
		Assert.Equal (Vector3.zero, enemy.VisualObject.localPosition); // settled
		Assert.Same (skin, body.materials[0]); // the flash is over

		Shoot ();
		Shoot ();
		Assert.Equal (0f, enemy.HP.currentValue);
		Assert.NotNull (GameObject.Find ("Heart(Clone)"));
		Assert.Equal (enemy.transform.position + Vector3.up, GameObject.Find ("Heart(Clone)").transform.position);
		Engine.Step (20);
		Assert.False (enemy); // gone after its short death
		GameObject remains = GameObject.Find ("EnemyDeath(Clone)");
		Assert.NotNull (remains);
		Engine.Step (30);
		Assert.Null (GameObject.Find ("EnemyDeath(Clone)")); // the death effect plays out and goes

		// A roll past the chances drops nothing.
		DropOnDeath crate = null;
		Engine.Build (() => crate = Scenes.Add<DropOnDeath> (Scenes.Make ("Crate"), d => d.Table = new SpawnTable { Items = new[] { heart }, Chances = new[] { 0.5f } }));
		Random.InitState (2); // its first roll is 0.77
		crate.SendMessage ("Destruction");
		Assert.Single (System.Array.FindAll (Object.FindObjectsOfType<Transform> (), t => t.name == "Heart(Clone)"));
	}

	[Fact]
	public void DamageReactions_ImmuneShrugsItOffUnlistedTypesHurtStunKnocksOut ()
	{
		Character enemy = null;
		Engine.Build (() => enemy = Scenes.BuildEnemy<AIController> (new Vector3 (0f, 0f, 8f)).character);
		enemy.DamageReactions = new[] { new DamageReaction { type = DamageTypes.NORMAL_DAMAGE, reaction = DamageReactionType.IMMUNE } };
		Shoot ();
		Assert.Equal (3f, enemy.HP.currentValue);
		Assert.Equal (new Vector3 (0f, 0f, 8f), enemy.transform.position); // no knockback either
		Assert.False (enemy.isDamaged ());

		enemy.MAX_KNOCKBACK = 0f; // from here on it stands its ground
		enemy.DamageReactions = new[] { new DamageReaction { type = DamageTypes.PSYCHIC_DAMAGE, reaction = DamageReactionType.IMMUNE } };
		Shoot ();
		Assert.Equal (2f, enemy.HP.currentValue);

		enemy.DamageReactions = new[] { new DamageReaction { type = DamageTypes.NORMAL_DAMAGE, reaction = DamageReactionType.STUN } };
		Transform body = enemy.VisualObject;
		Shoot ();
		Assert.False (enemy); // knocked out at once
		Assert.True (body); // its body stays, frozen
		Assert.Null (body.parent);
		Assert.Equal (0f, body.GetComponent<Animator> ().speed);
	}

	[Fact]
	public void J35_ACrateShakesWhenShotThenBreaksIntoPlanks ()
	{
		CreateOnDestroy crate = null; Transform visual = null;
		Engine.Build (() => {
			GameObject box = Scenes.Box ("Crate", new Vector3 (0f, 0.5f, 6f), Vector3.one, Scenes.EnemyLayer);
			visual = Scenes.Make ("Visual", box.transform).transform;
			Scenes.Add<MeshRenderer> (visual.gameObject);
			GameObject planks = Engine.Prefab (Scenes.Make ("Planks"));
			Scenes.Add<Temporary> (planks, t => t.time = 0.5f);
			crate = Scenes.Add<CreateOnDestroy> (box, c => {
				c.HP = new Meter (2f); c.VisualObject = visual; c.prefab = planks.transform;
				c.DeathEffect = Engine.Prefab (Scenes.Make ("Dust")).transform;
			});
			Scenes.Add<ObjectEffects> (box, e => { e.VisualObject = visual; e.HitShakeRate = 0.5f; e.HitWobbleRate = 0.3f; });
		});
		Engine.Step ();
		Assert.Equal (Vector3.zero, visual.localPosition);

		Press ("LockOn");
		Press ("Shoot");
		for (int i = 0; i < 20 && crate.HP.currentValue == 2f; i++) Engine.Step ();
		Engine.Step ();
		Assert.Equal (1f, crate.HP.currentValue);
		Assert.NotEqual (Vector3.zero, visual.localPosition); // it shakes
		Assert.NotEqual (Vector3.one, visual.localScale); // and wobbles
		Engine.Step (20);
		Assert.Equal (Vector3.zero, visual.localPosition);
		Assert.Equal (Vector3.one, visual.localScale);

		Shoot ();
		Assert.False (crate);
		Assert.NotNull (GameObject.Find ("Dust(Clone)"));
		Assert.NotNull (GameObject.Find ("Planks(Clone)"));
		Engine.Step (30);
		Assert.Null (GameObject.Find ("Planks(Clone)")); // the planks last a moment

		// A barrel with no death effect set breaks all the same.
		ObjectBase barrel = null;
		Engine.Build (() => barrel = Scenes.Add<ObjectBase> (Scenes.Box ("Barrel", new Vector3 (0f, 0.5f, 6f), Vector3.one, Scenes.EnemyLayer), b => b.HP = new Meter (1f)));
		Shoot ();
		Assert.False (barrel);
	}
}
