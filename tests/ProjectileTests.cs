using System;
using Object = UnityEngine.Object;
using UnityEngine;
using Xunit;

/// <summary>J34: each projectile kind, fired by an enemy's weapon at the player, moves as its class says and deals its damage.</summary>
public class ProjectileTests : GameTest
{
	Player player;
	Character shooter;
	ShotPattern pattern;
	float HP { get { return player.HP.currentValue; } }

	public ProjectileTests ()
	{
		Engine.Build (() => {
			Scenes.Box ("Ground", new Vector3 (0f, -0.5f, 0f), new Vector3 (200f, 1f, 200f), Scenes.SolidLayer);
			player = Scenes.BuildPlayer (Vector3.zero);
			Scenes.BuildCamera (player.transform);
			shooter = Scenes.BuildEnemy<AIController> (new Vector3 (0f, 0f, 12f), armed: true).character;
			shooter.transform.rotation = Quaternion.Euler (0f, 180f, 0f); // facing the player
		});
		player.HP = new Meter (20f);
		player.MAX_KNOCKBACK = 0f; // hits do not push it about
		pattern = shooter.GetComponent<AttackPattern> ().Attacks[0].ShotPatterns[0];
		Engine.Step ();
	}

	// ---- prefabs: a body that moves, with a child hitbox that hurts the player ---------------------------

	static GameObject Effect (string name) { return Engine.Prefab (Scenes.Make (name)); }
	static DamageHitbox Hitbox (Transform parent, float size = 1f)
	{
		GameObject hitbox = Scenes.Make ("Hitbox", parent);
		Scenes.Add<BoxCollider> (hitbox, b => { b.isTrigger = true; b.size = Vector3.one * size; });
		return Scenes.Add<DamageHitbox> (hitbox, d => d.damageLayers = 1 << Scenes.PlayerLayer);
	}
	/// <summary>A projectile prefab: its body T, a visual (animated) and, given a size, a hitbox that hurts the player.</summary>
	static GameObject Prefab<T> (Action<T> fill, float hitbox = 0f) where T : Component
	{
		GameObject go = null;
		Engine.Build (() => {
			go = Engine.Prefab (Scenes.Make (typeof (T).Name));
			Transform visual = Scenes.Make ("Visual", go.transform).transform;
			Scenes.Add<Animator> (visual.gameObject);
			if (hitbox > 0f) Hitbox (go.transform, hitbox);
			T body = Scenes.Add<T> (go);
			if (body is ObjectBase o) { o.VisualObject = visual; o.DeathEffect = Effect ("Smoke").transform; }
			fill (body);
		});
		return go;
	}
	/// <summary>A blast that hurts what is near for a moment.</summary>
	static Transform Explosion ()
	{
		GameObject blast = Effect ("Blast");
		Hitbox (blast.transform, 4f);
		Scenes.Add<Temporary> (blast, t => t.time = 0.3f);
		return blast.transform;
	}

	/// <summary>The enemy's weapon fires the prefab at the player, angled by yaw degrees; the shot once it is out.</summary>
	T Fire<T> (GameObject prefab, float yaw = 0f, float speed = 20f, float pitch = 0f) where T : Component
	{
		pattern.ProjectileType = prefab.transform;
		pattern.AttackDirections = new[] { new Vector3 (yaw, pitch, 0f) };
		pattern.ProjectileSpeed = speed;
		shooter.InitiateAttack (player.transform);
		Engine.Step (2);
		return Object.FindObjectOfType<T> ();
	}
	bool StepUntil (Func<bool> done, int frames = 200)
	{
		for (int i = 0; i < frames; i++) { Engine.Step (); if (done ()) return true; }
		return false;
	}

	[Fact]
	public void J34_StraightShotsFlyStraightAndGuidedOnesHomeOnThePlayer ()
	{
		// Straight: the same step each frame, along the line it was fired on.
		GameObject shell = Prefab<StraightProjectile> (s => s.explosion = Effect ("Blast").transform, 1f);
		StraightProjectile straight = Fire<StraightProjectile> (shell);
		Vector3 a = straight.transform.position; Engine.Step ();
		Vector3 b = straight.transform.position; Engine.Step ();
		Assert.Equal (20f * 0.02f, (b - a).magnitude, 3);
		Assert.True ((straight.transform.position - b - (b - a)).magnitude < 1e-4f);
		Assert.True (StepUntil (() => HP < 20f));
		Assert.True (StepUntil (() => !straight, 100)); // its hitbox's life ends and takes it along
		Assert.NotNull (GameObject.Find ("Blast(Clone)"));

		// Rocket: fired 15° wide, it drifts sideways back onto the player.
		GameObject rocketPrefab = Prefab<RocketGuidance> (r => r.explosion = Effect ("Blast").transform, 1.5f);
		RocketGuidance rocket = Fire<RocketGuidance> (rocketPrefab, 15f, 8f);
		float hp = HP;
		Assert.True (StepUntil (() => HP < hp));
		Assert.True (rocket.lateralMovement != 0f && Mathf.Abs (rocket.transform.position.x) < 1f); // its heading would pass 2.5 m wide

		// Missile: slows, turns to the player, then speeds at it.
		GameObject missilePrefab = Prefab<MissileGuidance> (m => m.explosion = Effect ("Blast").transform, 1.5f);
		MissileGuidance missile = Fire<MissileGuidance> (missilePrefab, 45f, 2f);
		Engine.Step (80);
		Assert.True (missile.movement.magnitude < 0.5f); // slowed almost to a stop
		Assert.True (Vector3.Angle (missile.transform.forward, -missile.transform.position) < 10f); // facing the player
		hp = HP;
		Assert.True (StepUntil (() => HP < hp, 50));

		// Bee: fired off the world axes, it loops the loop about its own right axis first, then homes while it
		// is beyond the player.
		GameObject beePrefab = Prefab<BeeGuidance> (b => { b.explosion = Effect ("Blast").transform; b.LOOP_TIME = 1.9f; }, 1.5f);
		pattern.ProjectileLifetime = 100f;
		BeeGuidance bee = Fire<BeeGuidance> (beePrefab, 30f, 10f);
		Engine.Step (20);
		Assert.True (bee.transform.forward.y < -0.9f); // looping the loop, nose first
		Assert.Equal (0f, bee.transform.right.y, 3); // pitching only, no roll
		hp = HP;
		Assert.True (StepUntil (() => HP < hp, 150));
	}

	[Fact]
	public void J34_BoomerangsComeBackBombsBurstAndLogsRoll ()
	{
		// Boomerang: out at the player, then back to the thrower, where it is caught.
		GameObject boomerangPrefab = Prefab<Boomerang> (b => { b.currentAcc = 1f; b.MaxSpeed = 15f; }, 1.5f);
		Boomerang boomerang = Fire<Boomerang> (boomerangPrefab, 0f, 15f);
		Assert.True (StepUntil (() => HP < 20f));
		Assert.True (StepUntil (() => Vector3.Dot (boomerang.transform.forward, shooter.transform.position - boomerang.transform.position) > 0f));
		Assert.True (StepUntil (() => !boomerang));
		Assert.Equal (19f, HP);

		// Bomb: lobbed, it lands, its fuse burns, and the blast hurts what is near.
		GameObject bombPrefab = Prefab<EnemyBomb> (b => {
			Scenes.Add<Rigidbody> (b.gameObject);
			Scenes.Add<SphereCollider> (b.gameObject, c => c.radius = 0.3f);
			b.explosion = Explosion ();
			b.VisualObject = b.transform.GetChild (0);
		});
		EnemyBomb bomb = Fire<EnemyBomb> (bombPrefab, 0f, 600f, -30f); // its launch is a force
		Engine.Step (10);
		Assert.True (bomb.transform.position.y > 1.5f); // in the air
		Assert.True (StepUntil (() => bomb.destructionTimer > 0f));
		Assert.Equal (19f, HP);
		Assert.True (StepUntil (() => !bomb, 40));
		Engine.Step ();
		Assert.Equal (18f, HP);
		Assert.NotNull (GameObject.Find ("Blast(Clone)"));
		Engine.Step (20);
		Assert.Null (GameObject.Find ("Blast(Clone)")); // the blast is short-lived

		// Log: rolls along the ground at the speed it was thrown, into the player.
		GameObject logPrefab = Prefab<LogProjectile> (l => {
			Scenes.Add<Rigidbody> (l.gameObject);
			Scenes.Add<BoxCollider> (l.gameObject, c => c.size = new Vector3 (1.5f, 0.6f, 0.6f));
			l.VisualObject = l.transform.GetChild (0);
		}, 1.5f);
		LogProjectile log = Fire<LogProjectile> (logPrefab, 0f, 15f);
		Assert.True (StepUntil (() => log.destructionTimer > 0f)); // touched the ground
		Vector3 a = log.transform.position; Engine.Step ();
		Assert.Equal (15f * 0.02f, (log.transform.position - a).z * -1f, 3);
		Assert.True (StepUntil (() => HP < 18f));
		Assert.True (StepUntil (() => !log, 40));

		// Hitboxes with no source: spikes under the player flash their effect; a boulder that hurts once is
		// not spent on the ground it rolls along.
		Engine.Build (() => {
			GameObject spikes = Scenes.Box ("Spikes", new Vector3 (2f, 0.5f, 0f), Vector3.one, 0, true);
			Scenes.Add<DamageHitbox> (spikes, d => { d.damageLayers = 1 << Scenes.PlayerLayer; d.HitEffect = Effect ("Spark").transform; });
			GameObject boulder = Scenes.Box ("Boulder", new Vector3 (-2f, 0.5f, 6f), Vector3.one, 0);
			Scenes.Add<Rigidbody> (boulder, r => r.velocity = new Vector3 (0f, 0f, -10f));
			Scenes.Add<DamageHitbox> (boulder, d => { d.damageLayers = 1 << Scenes.PlayerLayer; d.DeactivateOnHit = true; });
		});
		float hp = HP;
		player.transform.position = new Vector3 (2f, 0f, 0f);
		Assert.True (StepUntil (() => HP < hp, 5));
		Assert.NotNull (GameObject.Find ("Spark(Clone)"));
		Engine.Step (20);
		hp = HP;
		player.transform.position = new Vector3 (-2f, 0f, 0f);
		Assert.True (StepUntil (() => HP < hp, 60));
	}

	[Fact]
	public void J34_LinesStrikeAtOnceAndBeamsBurnWhileTheyLast ()
	{
		shooter.transform.position = new Vector3 (0f, 0f, 8f); // a line reaches 10 m
		GameObject linePrefab = Prefab<DamageLine> (d => {
			Scenes.Add<LineRenderer> (d.gameObject);
			d.damageLayers = 1 << Scenes.PlayerLayer; d.destroyLayers = 1 << Scenes.SolidLayer; d.HitAnimation = Effect ("Spark").transform;
		});
		LineRenderer line = Fire<LineRenderer> (linePrefab);
		Assert.Equal (19f, HP);
		Assert.Null (line.GetComponent<DamageLine> ()); // it struck once and is done
		Assert.Equal (shooter.transform.Find ("Muzzle").position, line.GetPosition (0));
		Assert.True (Vector3.Distance (line.GetPosition (1), Vector3.zero) < 1f); // drawn to the player
		Assert.NotNull (GameObject.Find ("Spark(Clone)"));
		Assert.Equal (Scenes.EnemyLayer, shooter.gameObject.layer); // the shooter is seen by rays again

		GameObject beamPrefab = Prefab<DamageBeam> (d => {
			Scenes.Add<LineRenderer> (d.gameObject);
			d.damageLayers = 1 << Scenes.PlayerLayer; d.destroyLayers = 1 << Scenes.SolidLayer; d.Range = 20f; d.TelegraphTime = 0.2f;
			d.startSphere = Scenes.Make ("Start", d.transform).transform; d.endSphere = Scenes.Make ("End", d.transform).transform;
			d.ParticleEffect = Effect ("Sparks").transform;
		});
		DamageBeam beam = Fire<DamageBeam> (beamPrefab);
		LineRenderer ray = beam.GetComponent<LineRenderer> ();
		Assert.Equal (0.1f, ray.startWidth, 3); // a thin warning first, harmless
		Assert.Equal (19f, HP);
		Assert.True (StepUntil (() => HP < 19f, 15));
		Assert.Equal (1f, ray.startWidth, 3);
		Assert.True (Vector3.Distance (beam.endSphere.position, Vector3.up) < 1f); // it ends on the player
		Assert.True (StepUntil (() => !beam, 50)); // its life ends
		Assert.InRange (HP, 15f, 17f); // it burned again and again

		// A beam that keeps to the line it was fired on, fired wide of the player: drawn out along that line.
		beamPrefab.GetComponent<DamageBeam> ().UseTrajectory = true;
		beamPrefab.GetComponent<DamageBeam> ().Range = 10f; // short of the ground
		beam = Fire<DamageBeam> (beamPrefab, 30f);
		Assert.True (Vector3.Distance (beam.endSphere.position, beam.locationSource.position + beam.Trajectory.normalized * 10f) < 0.01f);
	}
}
