using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// An enemy as a saved scene holds it: on the enemy layer with a character controller, a Character
	/// with its health and movement values, the brain T aimed at the player (its sight ends at a solid
	/// wall or at the player, its moves at solid walls), an animated visual, an audio source and hit
	/// feedback. An armed enemy also carries an AttackPattern, the enemies' weapon, whose one attack
	/// fires a bullet from its muzzle that hurts the player and carries 20 m. A flyer has no gravity.
	/// Call it while a scene is being built; fill sets the fields of the brain's own kind.
	/// </summary>
	public static T BuildEnemy<T> (Vector3 position, bool armed = false, bool flying = false, Action<T> fill = null) where T : AIController
	{
		GameObject go = Make (typeof (T).Name, null, position);
		go.tag = "Enemy";
		go.layer = EnemyLayer;
		Add<CharacterController> (go, c => { c.center = new Vector3 (0f, 1f, 0f); c.height = 2f; c.radius = 0.5f; });
		Add<AudioSource> (go);
		GameObject visual = Make ("Visual", go.transform);
		Add<MeshRenderer> (visual);
		Add<Animator> (visual);
		Character character = Add<Character> (go, c => {
			c.DisplayName = typeof (T).Name;
			c.HP = new Meter (3);
			c.VisualObject = visual.transform;
			c.CenterOffset = new Vector3 (0f, 1f, 0f);
			c.HasAnimation = true;
			c.hasGravity = !flying;
			c.MOVE_MAX_SPEED = 6f; c.AIR_MAX_SPEED = 6f; c.MOV_ACC = 40f; c.MOV_FRIC = 30f; c.AIR_ACC = 40f; c.AIR_FRIC = 30f;
			c.ROT_ACC = 720f; c.ROT_FRIC = 720f; c.ROT_MAX_SPEED = 360f;
			c.SolidLayers = 1 << SolidLayer;
			c.KNOCKBACK_FRIC = 60f; c.MAX_KNOCKBACK = 30f;
			c.DeathEffect = Engine.Prefab (Make ("EnemyDeath")).transform;
		});
		Add<FeedbackEffects> (go, f => f.VisualObject = visual.transform);
		if (armed)
		{
			Transform muzzle = Make ("Muzzle", go.transform, new Vector3 (0f, 1f, 0.8f)).transform;
			GameObject bullet = Engine.Prefab (Make ("EnemyBullet"));
			Add<Projectile> (bullet, b => { b.damageLayers = 1 << PlayerLayer; b.destroyLayers = 1 << SolidLayer; b.Thickness = 0.2f; });
			Add<AttackPattern> (go, a => {
				a.BlockingLayers = 1 << SolidLayer;
				AttackInfo shot = a.Attacks[0];
				shot.name = "Shot";
				shot.AttackRate = 0.5f;
				ShotPattern pattern = shot.ShotPatterns[0];
				pattern.ProjectileType = bullet.transform;
				pattern.Source = new[] { muzzle };
				pattern.AttackDirections = new[] { Vector3.zero };
				pattern.ProjectileSpeed = 20f;
				pattern.ProjectileLifetime = 20f;
			});
		}
		Player player = UnityEngine.Object.FindObjectOfType<Player> ();
		return Add<T> (go, ai => {
			ai.character = character;
			ai.target = player;
			ai.MovementBlockers = 1 << SolidLayer;
			ai.SightBlockers = (1 << SolidLayer) | (1 << PlayerLayer);
			ai.RandomizeDelay = false;
			ai.StartDelay = 0f;
			if (fill != null) fill (ai);
		});
	}
}
