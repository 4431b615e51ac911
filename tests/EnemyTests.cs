/*
 * Tests each enemy behaviour by spawning it alone on flat ground in front of the player and
 * stepping frames until it acts as it should. The second half tests the behaviour tree pieces
 * directly. Spawn builds the arena and the enemy in one Engine.Build, and StepUntil polls a
 * condition once per frame up to a limit. Small helpers read distance, bullets, damage and
 * animator history. Probe steps with scripted results and the Never condition drive
 * Routine.Execute by hand, and TreeEnemy lets a test plant its own tree in a live controller.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The enemy AI: each behaviour built as the level builds it and played until it acts (J42), and
/// the routines, conditions and trigger states its trees rest on (J41).</summary>
public class EnemyTests : GameTest
{
	// ---- the arena: open ground, the player at the origin facing +z, one enemy --------------------------

	static T Spawn<T> (Vector3 at, bool armed = false, bool flying = false, Action<T> fill = null) where T : AIController
	{
		// Set inside the build callback, so it holds the enemy only after Engine.Build returns.
		T enemy = null;
		UnityEngine.Random.InitState (1); // strafes pick their side at random: the same each run
		Engine.Build (() => {
			// The arena is a 200 by 200 slab whose top is at y 0, with the player at the origin, a
			// camera following the player, and one enemy of type T at the given point; armed,
			// flying and fill pass straight to Scenes.BuildEnemy.
			Scenes.Box ("Ground", new Vector3 (0f, -0.5f, 0f), new Vector3 (200f, 1f, 200f), Scenes.SolidLayer);
			Scenes.BuildCamera (Scenes.BuildPlayer (Vector3.zero).transform);
			enemy = Scenes.BuildEnemy (at, armed, flying, fill);
		});
		return enemy;
	}
	/// <summary>
	/// Ground enemies stand on the z axis, z units in front of the player, who faces +z.
	/// </summary>
	static T Spawn<T> (float z, bool armed = false, Action<T> fill = null) where T : AIController
	{
		return Spawn (new Vector3 (0f, 0f, z), armed, false, fill);
	}
	static T Flyer<T> (float z, bool armed = false, Action<T> fill = null) where T : AIController
	{
		return Spawn (new Vector3 (0f, 0f, z), armed, true, fill);
	}

	/// <summary>
	/// Steps one frame at a time and checks after each, returning true on the first frame the
	/// condition holds and false once the frames run out, so a test fails instead of hanging when
	/// the behaviour never shows.
	/// </summary>
	static bool StepUntil (Func<bool> shown, int frames = 500)
	{
		for (int i = 0; i < frames; i++)
		{
			Engine.Step ();
			if (shown ()) return true;
		}
		return false;
	}
	/// <summary>
	/// Measures distance on the ground plane only, dropping y, so a flyer's height does not count.
	/// </summary>
	static float Distance (Component enemy)
	{
		Vector3 d = enemy.transform.position - Player.instance.position;
		return new Vector2 (d.x, d.z).magnitude;
	}
	/// <summary>
	/// Any enemy bullet in the scene counts; bullets are found by the name Unity gives a prefab
	/// instance, with the Clone suffix.
	/// </summary>
	static bool Fired () { return GameObject.Find ("EnemyBullet(Clone)") != null; }
	/// <summary>
	/// Anything below 5 HP means a hit has landed.
	/// </summary>
	static bool PlayerHit () { return Player.instance.GetComponent<Player> ().HP.currentValue < 5f; }
	/// <summary>
	/// Reads the animator's history rather than its current state, so a state the enemy has already
	/// left still counts.
	/// </summary>
	static bool Playing (Component enemy, string state) { return enemy.GetComponentInChildren<Animator> ().History.Contains (state); }
	/// <summary>
	/// Builds a solid wall 20 wide, 4 high and 1 deep across the z axis at the given z, standing
	/// between anything in front of it and anything behind it.
	/// </summary>
	static GameObject Wall (float z) { return Scenes.Box ("Wall", new Vector3 (0f, 2f, z), new Vector3 (20f, 4f, 1f), Scenes.SolidLayer); }

	// ---- J42: one behaviour each ---------------------------------------------------------------------------

	[Fact]
	public void AirChaseRisesThenDivesAtThePlayer ()
	{
		AirChase imp = Flyer<AirChase> (20f);
		// By the time it is triggered, the flyer has risen to a height between 15 and 30.
		Assert.True (StepUntil (() => imp.State == TriggerState.TRIGGERED));
		Assert.InRange (imp.transform.position.y, 15f, 30f);
		float height = imp.transform.position.y;
		// The dive must take it at least 3 below that height and within 17 of the player, who
		// began 20 away, inside 200 frames.
		Assert.True (StepUntil (() => imp.transform.position.y < height - 3f && Distance (imp) < 17f, 200));
	}

	[Fact]
	public void AirStraferHoversAboveThePlayerAndShoots ()
	{
		AirStrafer drone = Flyer<AirStrafer> (20f, true);
		Assert.True (StepUntil (Fired));
		Assert.InRange (drone.transform.position.y, 15f, 30f);
	}

	[Fact]
	public void ArcherBehaviorTurnsAndShootsThePlayer ()
	{
		ArcherBehavior archer = Spawn<ArcherBehavior> (10f, true);
		Assert.True (StepUntil (PlayerHit));
		// Standing on +z and facing back toward the origin is a yaw of 180.
		Assert.Equal (180f, archer.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void AttackPodRisesAndOpensFire ()
	{
		AttackPodBehavior pod = Flyer<AttackPodBehavior> (60f, true); // beyond the distance it shoots from
		Assert.True (StepUntil (Fired));
		Assert.Equal (TriggerState.TRIGGERED, pod.State);
		Assert.InRange (pod.transform.position.y, 15f, 30f);
		// Getting from 60 to under 50 away shows that it closed in before firing.
		Assert.True (Distance (pod) < 50f); // it came closer first
	}

	[Fact]
	public void BearBehaviorShootsThenLeapsAtThePlayer ()
	{
		BearBehavior bear = Spawn<BearBehavior> (10f, true);
		// By the time Leap appears, a shot fired before it has already hit the player.
		Assert.True (StepUntil (() => Playing (bear, "Leap")));
		Assert.True (PlayerHit ());
		float before = Distance (bear);
		// The leap must close at least 2 units within 50 frames.
		Assert.True (StepUntil (() => Distance (bear) < before - 2f, 50));
	}

	[Fact]
	public void BossHandWaitsThenChargesThePlayer ()
	{
		BossHand hand = Spawn<BossHand> (10f);
		// For 40 frames the hand stays untriggered and within 2 of its spawn point; then it must
		// close to under 7 within 100 more.
		Engine.Step (40);
		Assert.Equal (TriggerState.UNTRIGGERED, hand.State);
		Assert.Equal (10f, Distance (hand), 2);
		Assert.True (StepUntil (() => Distance (hand) < 7f, 100));
		Assert.Equal (TriggerState.TRIGGERED, hand.State);
	}

	[Fact]
	public void BossMothDriftsAtThePlayerFiring ()
	{
		BossMoth moth = Spawn<BossMoth> (20f, true);
		Assert.True (StepUntil (Fired));
		Assert.True (StepUntil (() => Distance (moth) < 19f));
	}

	[Fact]
	public void BounceTowardsPlayerHopsCloserAndShoots ()
	{
		BounceTowardsPlayer hopper = Spawn<BounceTowardsPlayer> (10f, true);
		// Getting under 9.9 from a start of 10 shows that the hop moved it closer before the shot.
		Assert.True (StepUntil (() => Playing (hopper, "Jump")));
		Assert.True (StepUntil (Fired));
		Assert.True (Distance (hopper) < 9.9f);
	}

	[Fact]
	public void ChargeAndAttackChargesThenFires ()
	{
		ChargeAndAttack brute = Spawn<ChargeAndAttack> (10f, true);
		Assert.True (StepUntil (() => Playing (brute, "Stop")));
		Assert.True (Distance (brute) < 9f);
		Assert.True (StepUntil (PlayerHit));
	}

	[Fact]
	public void ChargeAtPlayerClosesInAndLeaps ()
	{
		ChargeAtPlayer beast = Spawn<ChargeAtPlayer> (10f);
		Assert.True (StepUntil (() => Playing (beast, "Jump")));
		float before = Distance (beast);
		Assert.True (before < 10f);
		Assert.True (StepUntil (() => Distance (beast) < before - 0.5f, 50));
	}

	[Fact]
	public void ChargeBeastTelegraphsThenCharges ()
	{
		ChargeBeast beast = Spawn<ChargeBeast> (10f);
		Assert.True (StepUntil (() => Playing (beast, "RunTelegraph")));
		// While telegraphing it has not moved, staying within 1 of the starting 10.
		Assert.Equal (10f, Distance (beast), 1);
		Assert.True (StepUntil (() => Distance (beast) < 3f, 200));
	}

	[Fact]
	public void ChasePlayerClosesOnThePlayer ()
	{
		ChasePlayer chaser = Spawn<ChasePlayer> (10f);
		Assert.True (StepUntil (() => Distance (chaser) < 3f, 200));
		// Facing back toward the origin is a yaw of 180.
		Assert.Equal (180f, chaser.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void ColossusWakesOnSightAndShoots ()
	{
		Colossus colossus = Spawn<Colossus> (10f, true);
		// One frame is enough for an enemy that wakes on sight, because the player stands in plain
		// view.
		Engine.Step ();
		Assert.Equal (TriggerState.TRIGGERED, colossus.State);
		Assert.True (StepUntil (Fired));
		Assert.True (StepUntil (() => Playing (colossus, "Rush")));
	}

	[Fact]
	public void EnemySoldierStrafesAndShoots ()
	{
		EnemySoldier soldier = Spawn<EnemySoldier> (10f, true);
		// The strafe must take it more than 2 off the z axis to either side; the side comes from
		// the seeded random pick.
		Assert.True (StepUntil (() => Mathf.Abs (soldier.transform.position.x) > 2f, 100));
		Assert.True (StepUntil (PlayerHit));
	}

	[Fact]
	public void FlyAndChargeRisesThenCharges ()
	{
		FlyAndCharge flyer = Flyer<FlyAndCharge> (20f);
		Assert.True (StepUntil (() => flyer.State == TriggerState.TRIGGERED));
		Assert.InRange (flyer.transform.position.y, 15f, 30f);
		Assert.True (StepUntil (() => Playing (flyer, "Charge") && Distance (flyer) < 17f));
	}

	[Fact]
	public void FlyingImpRisesThenCharges ()
	{
		FlyingImp imp = Flyer<FlyingImp> (20f);
		Assert.True (StepUntil (() => imp.State == TriggerState.TRIGGERED));
		Assert.InRange (imp.transform.position.y, 15f, 30f);
		Assert.True (StepUntil (() => Distance (imp) < 15f, 200));
	}

	[Fact]
	public void GroundlerEmergesVulnerableAndShoots ()
	{
		GroundlerBehavior groundler = Spawn<GroundlerBehavior> (10f, true);
		// It is made invulnerable first, so the test sees emerging make it vulnerable rather than
		// it simply starting that way.
		groundler.character.Invulnerable = true;
		Assert.True (StepUntil (() => groundler.State == TriggerState.TRIGGERED));
		Assert.True (Playing (groundler, "Emerge"));
		Assert.False (groundler.character.Invulnerable);
		Assert.True (StepUntil (PlayerHit));
	}

	[Fact]
	public void HideAndShootIsVulnerableOnlyWhenPoppedOut ()
	{
		HideAndShoot turret = Spawn<HideAndShoot> (10f, true);
		// While hidden it is invulnerable and has not fired; once it fires it must be vulnerable.
		Assert.True (StepUntil (() => Playing (turret, "Hide")));
		Assert.True (turret.character.Invulnerable);
		Assert.False (Fired ());
		Assert.True (StepUntil (Fired));
		Assert.False (turret.character.Invulnerable);
	}

	[Fact]
	public void ImpFlyingRisesThenShootsAndCharges ()
	{
		ImpFlying imp = Flyer<ImpFlying> (20f, true);
		Assert.True (StepUntil (() => imp.State == TriggerState.TRIGGERED));
		Assert.InRange (imp.transform.position.y, 15f, 30f);
		Assert.True (StepUntil (Fired));
		Assert.True (StepUntil (() => Playing (imp, "Charge") && Distance (imp) < 18f, 100));
	}

	[Fact]
	public void MothSwoopsLowAtThePlayerInItsSights ()
	{
		// The moth starts 10 up, and its TargetLayer is a bit mask with only the player's layer
		// set.
		MothBehavior moth = Spawn<MothBehavior> (new Vector3 (0f, 10f, 20f), false, true, m => m.TargetLayer = 1 << Scenes.PlayerLayer);
		Assert.True (StepUntil (() => moth.transform.position.y < 2f));
		Assert.True (Distance (moth) < 18f);
	}

	[Fact]
	public void PacMovementTurnsAtAWall ()
	{
		PacMovement pac = Spawn<PacMovement> (10f);
		// The pac starts at z 10 heading for +z, and the wall at z 16 makes it turn to a yaw of 90
		// and then travel along +x without reaching z 15.
		Engine.Build (() => Wall (16f));
		Assert.True (StepUntil (() => pac.transform.eulerAngles.y > 1f));
		Assert.Equal (90f, pac.transform.eulerAngles.y, 1);
		Assert.True (StepUntil (() => pac.transform.position.x > 3f, 100));
		Assert.True (pac.transform.position.z < 15f);
	}

	[Fact]
	public void SensesTestWobblesWhenThePlayerIsInView ()
	{
		// The watcher does not see the player at first; turning it to a yaw of 180, toward the
		// origin, brings the player into view, and its visual starts to scale.
		SensesTest watcher = Spawn<SensesTest> (10f, false, s => s.TargetLayers = 1 << Scenes.PlayerLayer);
		Transform visual = watcher.character.VisualObject;
		Engine.Step (10);
		Assert.Equal (Vector3.one, visual.localScale);
		watcher.transform.eulerAngles = new Vector3 (0f, 180f, 0f);
		Assert.True (StepUntil (() => visual.localScale != Vector3.one, 10));
	}

	[Fact]
	public void SideToSideShooterHoversAndShoots ()
	{
		// A StrafeTime of 0.5 keeps the wait for the first shot short.
		SideToSideShooter shooter = Flyer<SideToSideShooter> (20f, true, s => s.StrafeTime = 0.5f);
		Assert.True (StepUntil (Fired));
		Assert.InRange (shooter.transform.position.y, 15f, 30f);
	}

	[Fact]
	public void SimpleSoldierClosesInAndShoots ()
	{
		SimpleSoldierBehavior soldier = Spawn<SimpleSoldierBehavior> (10f, true);
		Assert.True (StepUntil (Fired));
		Assert.True (Distance (soldier) < 9f);
	}

	[Fact]
	public void SpearmenWakeOnSightAndRush ()
	{
		Spearmen spearman = Spawn<Spearmen> (10f);
		Engine.Step ();
		Assert.Equal (TriggerState.TRIGGERED, spearman.State);
		Assert.True (StepUntil (() => Playing (spearman, "SpearAttack")));
		float before = Distance (spearman);
		Assert.True (StepUntil (() => Distance (spearman) < before - 1f, 60));
	}

	[Fact]
	public void SpiderWakesOnSightAndLeaps ()
	{
		SpiderBehavior spider = Spawn<SpiderBehavior> (10f);
		Engine.Step ();
		Assert.Equal (TriggerState.TRIGGERED, spider.State);
		Assert.True (StepUntil (() => Playing (spider, "Jump")));
		Assert.True (Distance (spider) < 9f);
	}

	[Fact]
	public void SpitterJumpsAsideThenSpits ()
	{
		SpitterBehavior spitter = Spawn<SpitterBehavior> (10f, true);
		Assert.True (StepUntil (() => Playing (spitter, "Land")));
		Assert.True (Mathf.Abs (spitter.transform.position.x) > 0.1f);
		Assert.True (StepUntil (Fired));
	}

	[Fact]
	public void StaticShooterFiresEveryPauseWithoutMoving ()
	{
		// With a Pause of 0.5 there is no shot in the first 20 frames; after that the player must
		// be hit while the shooter stays exactly on its spawn point.
		StaticShooter shooter = Spawn<StaticShooter> (10f, true, s => s.Pause = 0.5f);
		Engine.Step (20);
		Assert.False (Fired ());
		Assert.True (StepUntil (PlayerHit));
		Assert.Equal (new Vector3 (0f, 0f, 10f), shooter.transform.position);
	}

	[Fact]
	public void StrafeAndShootSidestepsThenFires ()
	{
		StrafeAndShoot shooter = Spawn<StrafeAndShoot> (10f, true, s => s.StrafeTime = 0.5f);
		Assert.True (StepUntil (Fired));
		// With the fixed seed the sidestep goes toward -x.
		Assert.True (shooter.transform.position.x < -0.5f);
	}

	[Fact]
	public void StraferWakesOnSightMovesAndShoots ()
	{
		Strafer strafer = Spawn<Strafer> (10f, true);
		Engine.Step ();
		Assert.Equal (TriggerState.TRIGGERED, strafer.State);
		Assert.True (StepUntil (PlayerHit));
		Assert.NotEqual (new Vector3 (0f, 0f, 10f), strafer.transform.position);
	}

	[Fact]
	public void TempleBotChargesThenFires ()
	{
		TempleBot bot = Spawn<TempleBot> (10f, true);
		Assert.True (StepUntil (() => Distance (bot) < 5f));
		Assert.True (StepUntil (Fired));
	}

	[Fact]
	public void TurretEmergesAimsItsGunAndShoots ()
	{
		Transform gun = null;
		// fill gives the turret a Gun child 1 unit up and keeps hold of it; a dot product above
		// 0.99 means the gun points within about 8 degrees of the player.
		TurretBehavior turret = Spawn<TurretBehavior> (10f, true, t => gun = t.GunObject = Scenes.Make ("Gun", t.transform, new Vector3 (0f, 1f, 0f)).transform);
		Assert.True (StepUntil (() => turret.State == TriggerState.TRIGGERED));
		Assert.True (StepUntil (Fired));
		Assert.True (Vector3.Dot (gun.forward, (Player.instance.position - gun.position).normalized) > 0.99f);
	}

	// ---- J41: routines, conditions, trigger states --------------------------------------------------------

	/// <summary>A step that answers with the given results in turn, the last one for ever, counting its runs.</summary>
	class Probe : Action
	{
		readonly AIResult[] results;
		public int Runs;
		public Probe (params AIResult[] results) { this.results = results; }
		/// <summary>
		/// Runs both counts the calls and picks the answer, so once the list runs out the last
		/// result repeats; Probe (P, F) answers P, then F for ever.
		/// </summary>
		protected override AIResult Run () { return results[Math.Min (Runs++, results.Length - 1)]; }
	}
	/// <summary>
	/// A condition that always fails, used to show that a gated child is skipped without ever
	/// running.
	/// </summary>
	class Never : Condition { public override bool Check () { return false; } }

	/// <summary>An enemy whose tree the test writes.</summary>
	class TreeEnemy : AIController
	{
		public Action<Routine> Tree;
		/// <summary>
		/// When the controller builds its tree, it hands the root to the test's delegate.
		/// </summary>
		public override void BuildBehaviorTree (Routine root) { Tree (root); }
	}

	/// <summary>
	/// Short names keep the expected results readable.
	/// </summary>
	const AIResult S = AIResult.SUCCESS, F = AIResult.FAILURE, P = AIResult.INPROGRESS;

	/// <summary>
	/// Builds a routine of the given type with the children added in order and no conditions.
	/// </summary>
	static Routine Tree (RoutineType type, params AIComponent[] children)
	{
		Routine routine = new Routine (type);
		foreach (AIComponent c in children) routine.Add (c);
		return routine;
	}

	[Fact]
	public void SequenceStopsAtAFailureAndSelectorAtASuccess ()
	{
		Probe a = new Probe (S), b = new Probe (P, F), c = new Probe (S);
		Routine sequence = Tree (RoutineType.SEQUENCE, a, b, c);
		// a succeeds and b is still running, so the sequence reports P and resumes at b on the
		// next call.
		Assert.Equal (P, sequence.Execute ());
		Assert.Equal (F, sequence.Execute ()); // resumes at b, which fails: c never runs
		Assert.Equal ((1, 2, 0), (a.Runs, b.Runs, c.Runs));
		sequence.Execute ();
		Assert.Equal (2, a.Runs); // a failed run starts over

		Probe gated = new Probe (S), x = new Probe (F), y = new Probe (S), z = new Probe (S);
		Routine selector = new Routine (RoutineType.SELECTOR);
		// Adding a child with a condition gates it, and Never keeps gated from running at all.
		selector.Add (gated, new Never ());
		selector.Add (x); selector.Add (y); selector.Add (z);
		// The selector skips gated, sees x fail and stops at y's success, so z never runs.
		Assert.Equal (S, selector.Execute ());
		Assert.Equal ((0, 1, 1, 0), (gated.Runs, x.Runs, y.Runs, z.Runs));
	}

	[Fact]
	public void IteratorRunsEveryStepInTurnPastFailures ()
	{
		Probe a = new Probe (F), b = new Probe (P, S), c = new Probe (S);
		Routine iterator = Tree (RoutineType.ITERATOR, a, b, c);
		// a fails but the iterator goes on to b, which is running, so it reports P; on the next
		// call b succeeds and c runs, giving S.
		Assert.Equal (P, iterator.Execute ());
		Assert.Equal (S, iterator.Execute ());
		Assert.Equal ((1, 2, 1), (a.Runs, b.Runs, c.Runs));
		iterator.Execute ();
		// Once a pass is finished, the next call starts again at a.
		Assert.Equal (2, a.Runs);
	}

	[Fact]
	public void ParallelTicksEveryChildEachFrameAndNeverEnds ()
	{
		Probe done = new Probe (S), running = new Probe (P), gated = new Probe (S);
		Routine parallel = Tree (RoutineType.PARALELL, done, running);
		parallel.Add (gated, new Never ());
		// Every child whose conditions pass runs on each call, and the result stays P even after a
		// child has succeeded.
		Assert.Equal (P, parallel.Execute ());
		Assert.Equal (P, parallel.Execute ());
		Assert.Equal ((2, 2, 0), (done.Runs, running.Runs, gated.Runs));
	}

	[Fact]
	public void PriorityRunsTheFirstChildWhoseConditionsPass ()
	{
		Probe gated = new Probe (S), first = new Probe (P), second = new Probe (S);
		Routine priority = new Routine (RoutineType.PRIORITY);
		priority.Add (gated, new Never ());
		priority.Add (first); priority.Add (second);
		// Priority picks first because gated's condition fails, and it keeps returning first's P
		// without ever reaching second.
		Assert.Equal (P, priority.Execute ());
		Assert.Equal (P, priority.Execute ());
		Assert.Equal ((0, 2, 0), (gated.Runs, first.Runs, second.Runs));
	}

	[Fact]
	public void TurnTowardsFacesTheTransformItIsGivenNotTheTarget ()
	{
		AIController enemy = Spawn<TreeEnemy> (10f, false, e => {
			// The post at (10, 0, 10) lies due east of the enemy at (0, 0, 10), so facing it is a
			// yaw of 90.
			Transform post = Scenes.Make ("Post", null, new Vector3 (10f, 0f, 10f)).transform;
			e.Tree = root => root.Add (new TurnTowards (post, 0.5f, 360f));
		});
		Engine.Step (30);
		Assert.Equal (90f, enemy.transform.eulerAngles.y, 1); // to the post, its back still to the player
	}

	[Fact]
	public void CheckDistanceKeepsToItsBandWithOpenEnds ()
	{
		AIController enemy = Spawn<AIController> (10f);
		Engine.Step ();
		// Each call builds a fresh condition aimed at the spawned enemy, which is 10 from the
		// player; a negative bound leaves that end open, so (-1, 8) fails only on its max and (-1,
		// -1) sets no bound at all.
		Func<float, float, bool> within = (min, max) => new CheckDistance (min, max) { controller = enemy }.Check ();
		Assert.True (within (5f, 20f));
		Assert.False (within (12f, 20f));
		Assert.False (within (-1f, 8f));
		Assert.True (within (-1f, -1f));
	}

	[Fact]
	public void TimerConditionLapsesThenRefillsForTheNextPass ()
	{
		Probe timed = new Probe (P), after = new Probe (S);
		Spawn<TreeEnemy> (10f, false, e => e.Tree = root => {
			Routine cycle = new Routine (RoutineType.ITERATOR);
			root.Add (cycle);
			// The timer gates timed for 0.2 s; once it lapses, the iterator moves on to after, and
			// on the next pass the timer runs again.
			cycle.Add (timed, new TimerCondition (0.2f));
			cycle.Add (after);
		});
		Assert.True (StepUntil (() => after.Runs == 1, 20));
		int first = timed.Runs;
		Assert.True (StepUntil (() => after.Runs == 2, 20));
		Assert.InRange (first, 2, 10);
		// The second pass runs timed as many times as the first, which shows the timer refilled
		// rather than staying lapsed.
		Assert.Equal (first, timed.Runs - first);
	}

	[Fact]
	public void EnemyBehindAWallWakesOnlyOnceItSeesThePlayer ()
	{
		Strafer strafer = Spawn<Strafer> (10f);
		GameObject wall = null;
		// A wall at z 5 stands between the enemy at z 10 and the player at the origin.
		Engine.Build (() => wall = Wall (5f));
		Engine.Step (30);
		Assert.Equal (TriggerState.UNTRIGGERED, strafer.State);
		Assert.Equal (new Vector3 (0f, 0f, 10f), strafer.transform.position);
		Assert.Equal (Scenes.EnemyLayer, strafer.gameObject.layer); // back on its layer after each look
		// Once the wall is gone, two frames are enough for the enemy to see the player and
		// trigger.
		UnityEngine.Object.Destroy (wall);
		Engine.Step (2);
		Assert.Equal (TriggerState.TRIGGERED, strafer.State);
	}

	[Fact]
	public void WaitingEnemyHoldsUntilThePlayerEntersItsTrigger ()
	{
		ChasePlayer chaser = Spawn<ChasePlayer> (10f, false, c => c.WaitUntilTriggered = true);
		Engine.Build (() => {
			// A zone at z -10, behind the player, lists the chaser among the enemies it wakes.
			GameObject zone = Scenes.Box ("EnemyTrigger", new Vector3 (0f, 1f, -10f), new Vector3 (4f, 2f, 4f), 0, true);
			Scenes.Add<TriggerEnemies> (zone, t => t.Enemies = new[] { chaser.transform });
		});
		Engine.Step (30);
		Assert.Equal (TriggerState.UNTRIGGERED, chaser.State);
		Assert.Equal (10f, Distance (chaser), 3);
		// Moving the player into the zone switches the chaser to TRIGGERING on the next frame.
		Player.instance.position = new Vector3 (0f, 0f, -10f);
		Engine.Step ();
		Assert.Equal (TriggerState.TRIGGERING, chaser.State); // a chaser has a trigger behaviour to play
		Assert.True (StepUntil (() => Distance (chaser) < 15f, 100));
	}

	[Fact]
	public void GroundlerHidesAgainWhenThePlayerLeaves ()
	{
		GroundlerBehavior groundler = Spawn<GroundlerBehavior> (10f, true);
		Assert.True (StepUntil (() => groundler.State == TriggerState.TRIGGERED));
		// Moving the player 50 back takes it out of range, and the groundler passes through
		// UNTRIGGERING to UNTRIGGERED, hiding and turning invulnerable.
		Player.instance.position = new Vector3 (0f, 0f, -50f);
		Assert.True (StepUntil (() => groundler.State == TriggerState.UNTRIGGERING));
		Assert.True (StepUntil (() => groundler.State == TriggerState.UNTRIGGERED));
		Assert.True (Playing (groundler, "Hide"));
		Assert.True (groundler.character.Invulnerable);
		Engine.Step (30);
		Assert.Equal (TriggerState.UNTRIGGERED, groundler.State); // out of range: it stays down
	}
}
