using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

/// <summary>
/// Scene pieces that only the tests build, played as the engine's scene loader the way Scenes does for the
/// start program: plain scene building, no test framework.
/// </summary>
public static class TestScenes
{
	/// <summary>
	/// The player armed for close combat: no gun; the fire button (AttackForwardSimple) works its
	/// AttackPattern. Attack 0 is a swing of the hand's hitbox that, held with sub-weapon charge left,
	/// charges into the sub-weapon, attack 1: a throwing knife that flies straight at enemies.
	/// </summary>
	public static Player BuildFighter (Vector3 position)
	{
		Player player = BuildPlayer (position);
		Object.DestroyImmediate (player.GetComponent<ShootForward> ());
		Object.DestroyImmediate (player.GetComponent<WeaponSwitcher> ());
		Transform hand = player.transform.Find ("GunAttachPoint");
		GameObject hitbox = Make ("SwingHitbox", hand, new Vector3 (0f, 0f, 0.5f));
		Add<BoxCollider> (hitbox, b => { b.isTrigger = true; b.size = new Vector3 (1.5f, 1f, 1.5f); });
		Add<DamageHitbox> (hitbox, d => { d.damageLayers = 1 << EnemyLayer; d.melee = true; });
		hitbox.SetActive (false);
		GameObject knife = Engine.Prefab (Make ("Knife"));
		Add<Projectile> (knife, k => { k.damageLayers = 1 << EnemyLayer; k.destroyLayers = 1 << SolidLayer; k.Thickness = 0.2f; });

		AttackPattern weapon = player.GetComponent<AttackPattern> ();
		AttackInfo swing = weapon.Attacks[0];
		swing.name = "Swing";
		swing.TelegraphTimer = 0.1f;
		swing.AttackRate = 0.3f;
		swing.HasDamageHitbox = true;
		swing.DamageHitbox = new[] { hitbox.transform };
		swing.HitboxTime = 0.2f;
		swing.CanCharge = true;
		swing.ChargeTime = 0.5f;
		swing.ChargeAnimation = "Charge";
		swing.ChargeAttackIndex = 1;
		swing.ShotPatterns = new ShotPattern[0];
		AttackInfo thrown = NewAttack ("KnifeThrow");
		thrown.AttackRate = 0.3f;
		thrown.AttackAnimation = "Throw";
		thrown.ShotPatterns = new[] { new ShotPattern { ProjectileType = knife.transform, Source = new[] { hand }, AttackDirections = new[] { Vector3.zero }, ProjectileSpeed = 30f, ProjectileLifetime = 30f } };
		weapon.Attacks = new[] { swing, thrown };
		Add<AttackForwardSimple> (player.gameObject, a => a.ShootButton = "Shoot");
		return player;
	}

	/// <summary>An attack as the inspector leaves a new entry of an attack list: nothing unset.</summary>
	public static AttackInfo NewAttack (string name)
	{
		return new AttackInfo {
			name = name, DamageHitbox = new Transform[0], NextAttack = new int[0], ChargeSoundRate = new Meter (0f),
			ChargeRevertAnimation = "", TelegraphAnimation = "", AttackAnimation = "", ChargeAnimation = "",
			AttackMovement = new MovementEnvelope (0f, 0f, 0f), TelegraphMovement = new MovementEnvelope (0f, 0f, 0f),
		};
	}

	/// <summary>The sub-weapon charge: a bar that shrinks as charges are spent, and its count.</summary>
	public static SubweaponBar BuildSubweaponBar (Transform ui)
	{
		GameObject frame = Ui ("SubweaponFrame", ui);
		return Add<SubweaponBar> (Ui ("SubweaponBar", frame.transform), s => s.txt = Label ("SubweaponCount", frame.transform));
	}

	/// <summary>A power-up lying in the level, taken by walking into it.</summary>
	public static PowerUp BuildPowerUp (POWERUPTYPE type, float amount, Vector3 position)
	{
		GameObject go = Box (type + "PowerUp", position, Vector3.one * 0.5f, 0, trigger: true);
		go.tag = "PowerUp";
		return Add<PowerUp> (go, p => { p.Type = type; p.Amount = amount; p.PickUpSound = new AudioClip { name = "PowerUp" }; });
	}

	/// <summary>A shopkeeper: the speaker of its dialogue, whose inventory is the shop's goods (a count of -1
	/// never runs out).</summary>
	public static Inventory BuildShopkeeper (string name, Vector3 position, params ItemInstance[] goods)
	{
		GameObject go = Make (name, null, position);
		return Add<Inventory> (go, i => { i.StartingInventory = goods; i.MaxSize = -1; });
	}

	/// <summary>The shop screen the camera opens (its Shop prefab): the shopkeeper's goods and the player's
	/// in item slots with an info box, a tab for each, the trade button, the count traded and its cost, the
	/// player's money and stats.</summary>
	public static Transform BuildShopScreen ()
	{
		GameObject shop = Engine.Prefab (Ui ("ShopScreen", null));
		PanelManager manager = Add<PanelManager> (shop);
		GameObject slot = Engine.Prefab (Ui ("ShopSlot", null));
		Button click = Add<Button> (slot);
		Add<ItemButton> (slot, b => { b.Icon = Add<Image> (Ui ("Icon", slot.transform)); b.Count = Label ("Count", slot.transform); click.onClick.AddListener (b.SendInfo); });
		Text info = Label ("InfoBox", shop.transform);
		Add<InfoBox> (info.gameObject);
		Transform buy = ShopGrid ("BuyPanel", shop.transform, manager, slot, info.transform), sell = ShopGrid ("SellPanel", shop.transform, manager, slot, info.transform);
		manager.CurrentPanel = buy.GetComponent<MenuNavigation> ();
		Add<StatsPanel> (shop, s => s.StatusText = Label ("Stats", shop.transform));
		ShopScreen screen = Add<ShopScreen> (shop, s => {
			s.BuyPanel = buy; s.SellPanel = sell; s.PanelOrder = (RectTransform)shop.transform;
			s.MoneyText = Label ("Money", shop.transform); s.CountText = Label ("Count", shop.transform); s.CostText = Label ("Cost", shop.transform);
		});
		screen.TransactionButton = Click ("Trade", shop.transform, "Buy", screen.TrasnactionButton);
		Click ("BuyTab", shop.transform, "Buy", screen.SwitchToBuy);
		Click ("SellTab", shop.transform, "Sell", screen.SwitchToSell);
		Click ("Exit", shop.transform, "Exit", screen.Exit);
		return shop.transform;
	}

	static Transform ShopGrid (string name, Transform shop, PanelManager manager, GameObject slot, Transform info)
	{
		GameObject grid = Ui (name, shop);
		Add<GridLayoutGroup> (grid);
		Add<MenuNavigation> (grid, m => { m.Manager = manager; m.Rows = 2; m.Collumns = 4; });
		Add<InventoryPanel> (grid, p => { p.itemButton = (RectTransform)slot.transform; p.infoPanel = info; p.FixedButtonCount = 8; });
		return grid.transform;
	}

	/// <summary>A gate that stays shut while any enemy is about, and stays open once opened.</summary>
	public static EnemyGate BuildEnemyGate (Vector3 position, int id)
	{
		GameObject go = InteractiveBlock ("EnemyGate", position, new Vector3 (3f, 3f, 1f));
		Add<PersistantObject> (go, p => p.ID = id);
		return Add<EnemyGate> (go, g => g.OpenSound = new AudioClip { name = "GateOpen" });
	}

	/// <summary>A gate that stays shut while its boss lives.</summary>
	public static BossGate BuildBossGate (Vector3 position, AIController boss)
	{
		GameObject go = InteractiveBlock ("BossGate", position, new Vector3 (3f, 3f, 1f));
		return Add<BossGate> (go, g => { g.Target = boss; g.OpenSound = new AudioClip { name = "GateOpen" }; });
	}

	/// <summary>A plate on the floor that uses target when something steps on it.</summary>
	public static PressureButton BuildPressurePlate (Vector3 position, InteractiveObject target)
	{
		GameObject go = Box ("PressurePlate", position, new Vector3 (2f, 0.2f, 2f), 0, trigger: true);
		Add<Animator> (go);
		return Add<PressureButton> (go, b => b.target = target);
	}

	/// <summary>A target on the enemy layer, so the player's shots hit it; the first hit uses target and
	/// turns it green.</summary>
	public static ShootButton BuildShootButton (Vector3 position, InteractiveObject target)
	{
		GameObject go = Box ("ShootButton", position, Vector3.one, EnemyLayer);
		Add<MeshRenderer> (go, r => r.sharedMaterial = new Material ());
		return Add<ShootButton> (go, b => { b.target = target; b.VisualObject = go.transform; b.ChangeColor = Color.green; b.HP = new Meter (1); });
	}

	/// <summary>A solid platform that loops through its waypoints at speed units a second; riders go with it.</summary>
	public static MovingPlatform BuildMovingPlatform (Vector3 position, int speed, params Vector3[] waypoints)
	{
		GameObject go = Box ("MovingPlatform", position, new Vector3 (3f, 1f, 3f), SolidLayer);
		go.tag = "MovingPlatform";
		Add<WaypointSystem> (go, w => {
			w.WaypointPositions = new List<Vector3> ();
			foreach (Vector3 p in waypoints) w.Waypoints.Add (Make ("Waypoint", null, p).transform);
		});
		return Add<MovingPlatform> (go, m => { m.Speed = speed; m.HP = new Meter (1); m.DamageReactions = new DamageReaction[0]; });
	}

	/// <summary>A platform that cracks in four steps under a grounded character, drops it, and comes back
	/// four seconds later; its solid top is its visual.</summary>
	public static CollapsingPlatform BuildCollapsingPlatform (Vector3 position)
	{
		GameObject go = Make ("CollapsingPlatform", null, position);
		Add<BoxCollider> (go, b => { b.isTrigger = true; b.center = new Vector3 (0f, 1f, 0f); b.size = new Vector3 (3f, 1f, 3f); });
		GameObject top = Box ("Top", Vector3.zero, new Vector3 (3f, 1f, 3f), SolidLayer);
		top.transform.SetParent (go.transform, false);
		MeshRenderer look = Add<MeshRenderer> (top, r => r.sharedMaterial = new Material ());
		Add<Animator> (go);
		Add<FeedbackEffects> (go, f => f.VisualObject = top.transform);
		return Add<CollapsingPlatform> (go, c => {
			c.VisualObject = top.transform; c.MainRenderer = look;
			c.TexturePositions = new[] { Vector2.zero, new Vector2 (0.25f, 0f), new Vector2 (0.5f, 0f), new Vector2 (0.75f, 0f) };
			c.DeathEffect = Engine.Prefab (Make ("Rubble")).transform;
			c.HP = new Meter (1); c.DamageReactions = new DamageReaction[0];
		});
	}

	/// <summary>A cutscene as a scene holds it: switched off until something starts it, with a sound source
	/// for its effects, and remembered once played.</summary>
	public static Cutscene BuildCutscene (int id, Transform[] actors, params CutsceneShot[] shots)
	{
		GameObject go = Make ("Cutscene");
		Add<AudioSource> (go);
		Add<PersistantObject> (go, p => p.ID = id);
		return Add<Cutscene> (go, c => {
			foreach (Transform a in actors) c.references.Add (new CutsceneObjectReference { tag = a.name, target = a });
			c.Shots = new List<CutsceneShot> (shots);
		});
	}

	/// <summary>A zone that starts its cutscene when the player walks in, once.</summary>
	public static CutsceneTrigger BuildCutsceneTrigger (Vector3 position, Vector3 size, Cutscene cutscene, int id)
	{
		GameObject go = Box ("CutsceneTrigger", position, size, 0, trigger: true);
		Add<PersistantObject> (go, p => p.ID = id);
		return Add<CutsceneTrigger> (go, t => t.CutsceneObject = cutscene.transform);
	}

	/// <summary>The HUD countdown, hidden until something counts down.</summary>
	public static TimerDisplay BuildTimerDisplay (Transform ui)
	{
		return Add<TimerDisplay> (Label ("Timer", ui).gameObject);
	}

	/// <summary>
	/// A level played with another control scheme: T takes the place of the player's free
	/// controller (the control switcher's first), asking the camera for the given mode.
	/// </summary>
	public static T Controls<T> (Player p, CameraMode mode = CameraMode.FOLLOW) where T : MovementBase
	{
		ControlSwitcher switcher = p.GetComponent<ControlSwitcher> ();
		switcher.controllers[0].enabled = false;
		T m = Add<T> (p.gameObject, c => { c.JumpButton = "Jump"; c.cameraMode = mode; });
		m.enabled = false;
		switcher.controllers[0] = m;
		return m;
	}

	/// <summary>
	/// A level watched by the camera rig T in place of the multi-mode camera: the rig is the main
	/// camera, follows target, plays the level music and sits in parent when given (a first-person
	/// camera sits in the player). The level's own camera is put away.
	/// </summary>
	public static T BuildRig<T> (Transform target, Vector3 position, Transform parent = null) where T : CameraBase
	{
		Camera.main.gameObject.SetActive (false);
		GameObject go = Make ("Main Camera", parent, position);
		go.tag = "MainCamera";
		Add<Camera> (go);
		Add<AudioSource> (go, a => { a.clip = new AudioClip { name = "LevelMusic" }; a.loop = true; });
		return Add<T> (go, c => c.Target = target);
	}

	/// <summary>An arena's enemy spawner: walking into the zone starts it, and it sends out count chasing
	/// soldiers, one a second. Call it while a scene is being built.</summary>
	public static Spawner BuildSpawner (Vector3 zone, Vector3 position, int count)
	{
		GameObject enemy = Engine.Prefab (BuildEnemy<ChasePlayer> (Vector3.zero).gameObject);
		Spawner spawner = Add<Spawner> (Make ("Spawner", null, position), s => { s.Enemy = enemy.transform; s.Count = count; });
		Add<TriggerEnemies> (Box ("SpawnZone", zone, new Vector3 (4f, 2f, 4f), 0, trigger: true), t => t.Enemies = new[] { spawner.transform });
		return spawner;
	}
}
