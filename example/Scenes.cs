/*
 * Registers the game's scenes with the engine and builds each of them in code. Register names
 * three physics layers and appends every scene builder in build order. Each builder creates
 * objects through the small helpers, and Add runs an optional fill on a new component so its
 * fields are set in the same call. Level is the largest builder: it calls BuildPlayer,
 * BuildPickup, BuildCamera and BuildUi, and BuildUi in turn calls BuildInventoryScreen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The engine's scene loader, played by the host: builds each scene of the build list from the game's
/// own components, with their fields filled as the saved scene would fill them.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Layer 8 is Unity's first user layer. The masks below use 1 &lt;&lt; layer, so SolidLayer
	/// gives 256, EnemyLayer 512 and PlayerLayer 1024.
	/// </summary>
	public const int SolidLayer = 8, EnemyLayer = 9, PlayerLayer = 10;

	/// <summary>The build list, in build order.</summary>
	public static void Register ()
	{
		LayerMask.SetLayerName (SolidLayer, "Solid");
		LayerMask.SetLayerName (EnemyLayer, "Enemy");
		LayerMask.SetLayerName (PlayerLayer, "Player");
		// Each call appends, so the call order fixes the build indices: StartScreen is 0,
		// LoadingScreen 2, Room2 6 and Dungeon 11.
		Engine.AddScene ("StartScreen", StartScreen);
		Engine.AddScene ("Level1", Level); // levels start at build index 1 (GameManager.StartLevel)
		Engine.AddScene ("LoadingScreen", LoadingScreen);
		Engine.AddScene ("StoryScreen", StoryScreen);
		Engine.AddScene ("GameOver", GameOver);
		Engine.AddScene ("CreditsNoEnd", CreditsNoEnd);
		Engine.AddScene ("Room2", Room2);
		Engine.AddScene ("Survival", SurvivalMenu);
		Engine.AddScene ("Options", OptionsScreen);
		Engine.AddScene ("LevelSelect", LevelSelectScreen);
		Engine.AddScene ("HighScores", HighScores);
		Engine.AddScene ("Dungeon", Dungeon);
	}

	// ---- small builders ------------------------------------------------------------------------------

	public static GameObject Make (string name, Transform parent = null, Vector3 position = default (Vector3))
	{
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.SetParent (parent, false);
		// The position is set after parenting with worldPositionStays false, so it is relative to
		// the parent; with no parent it is a world position.
		go.transform.localPosition = position;
		return go;
	}
	public static T Add<T> (GameObject go, Action<T> fill = null) where T : Component
	{
		T c = go.AddComponent<T> ();
		// The fill runs right after AddComponent and before the component is returned, so callers
		// can wire fields that refer to it.
		if (fill != null) fill (c);
		return c;
	}
	public static GameObject Box (string name, Vector3 position, Vector3 size, int layer, bool trigger = false)
	{
		// Boxes are always root objects, so the position is in world space.
		GameObject go = Make (name, null, position);
		go.layer = layer;
		BoxCollider box = go.AddComponent<BoxCollider> ();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}
	public static GameObject Ui (string name, Transform parent)
	{
		// The RectTransform is created together with the object, so UI layout code finds one from
		// the start.
		GameObject go = new GameObject (name, typeof (RectTransform));
		if (parent != null) go.transform.SetParent (parent, false);
		return go;
	}
	public static Text Label (string name, Transform parent, string text = "")
	{
		return Add<Text> (Ui (name, parent), t => t.text = text);
	}
	public static Button Click (string name, Transform parent, string text, UnityEngine.Events.UnityAction onClick = null)
	{
		Button b = Add<Button> (Ui (name, parent));
		// Every button gets a child Text named Text. GetComponentInChildren<Text> relies on it
		// later to reach a button's label.
		Label ("Text", b.transform, text);
		if (onClick != null) b.onClick.AddListener (onClick);
		return b;
	}
	public static Canvas Canvas ()
	{
		Canvas canvas = Add<Canvas> (Ui ("Canvas", null));
		Add<EventSystem> (Make ("EventSystem"));
		return canvas;
	}

	// ---- scenes --------------------------------------------------------------------------------------

	/// <summary>The title screen: new game, continue, and one save slot with new, load and erase.</summary>
	public static void StartScreen ()
	{
		Transform ui = Canvas ().transform;
		NavigationMenu menu = Add<NavigationMenu> (ui.gameObject);
		Click ("NewGame", ui, "New Game", menu.StartNew);
		Click ("Continue", ui, "Continue", menu.Continue);
		Click ("Quit", ui, "Quit", menu.Quit);
		// Each of these names is one registered in Register; Survival is the scene that
		// SurvivalMenu builds.
		foreach (string scene in new[] { "Survival", "Options", "LevelSelect", "HighScores", "Dungeon" })
			Click ("GoTo" + scene, ui, scene, () => menu.GoToScene (scene));
		GameObject slot = Ui ("Slot0", ui);
		Add<SaveSlot> (slot, s => {
			// The panels are set before they are used as parents, so InfoPanel must come before
			// FileInfoBox and LoadButton, and EmptyPanel before NewButton.
			s.FirstSlot = true;
			s.EmptyPanel = (RectTransform)Ui ("Empty", slot.transform).transform;
			s.InfoPanel = (RectTransform)Ui ("Info", slot.transform).transform;
			s.FileInfoBox = Label ("FileInfo", s.InfoPanel);
			s.NewButton = Click ("SlotNew", s.EmptyPanel, "New", s.StartNew);
			s.LoadButton = Click ("SlotLoad", s.InfoPanel, "Load", s.Load);
			Click ("SlotErase", s.InfoPanel, "Erase", s.Erase);
		});
	}

	public static void LoadingScreen ()
	{
		Transform ui = Canvas ().transform;
		Add<LoadingScreen> (ui.gameObject, l => { l.LoadingTxt = Label ("Loading", ui, "Loading"); l.TipBox = Label ("Tip", ui); });
	}

	/// <summary>The story text scrolls by, then the first level starts.</summary>
	public static void StoryScreen ()
	{
		Transform ui = Canvas ().transform;
		GameObject story = Ui ("Story", ui);
		Add<Text> (story, t => t.text = "The story so far.");
		// CreditsScreen is reused to scroll the story. The next scene is given by its name, so it
		// must match the Level1 name registered in Register.
		Add<CreditsScreen> (story, c => { c.rect = (RectTransform)story.transform; c.Scene = "Level1"; c.ScrollTime = 2f; c.EndTimer = 1f; });
	}

	/// <summary>The first level: ground and walls, the player, the camera and the game's UI.</summary>
	public static void Level ()
	{
		Add<GameManager> (Make ("GameManager"));
		Add<LevelManager> (Make ("LevelManager"));
		// Items supplies the list, so an item's index here matches its place in that list.
		ItemDB db = Add<ItemDB> (Make ("ItemDB"), d => d.list = Items ());

		// The box is centered at y -0.5 and is 1 high, so it spans y -1 to 0, and the player
		// placed at y 0 stands on its top.
		Box ("Ground", new Vector3 (0f, -0.5f, 0f), new Vector3 (60f, 1f, 60f), SolidLayer);
		// The wall spans y 0 to 4 and z 29.5 to 30.5, which is the north edge of the 60-wide
		// ground.
		Box ("WallNorth", new Vector3 (0f, 2f, 30f), new Vector3 (60f, 4f, 1f), SolidLayer);

		// The cast works only because Items puts Pistol() at index 0. Moving another item there
		// would throw an InvalidCastException.
		Player player = BuildPlayer (new Vector3 (0f, 0f, 0f), (GunData)db.list[0]);
		BuildEnemy<EnemySoldier> (new Vector3 (0f, 0f, 22f), armed: true);
		// Entry 1 is the Apple, and 1 is its persistant ID.
		BuildPickup (db.list[1], new Vector3 (0f, 0.5f, 3f), 1);
		BuildCheckpoint (new Vector3 (-12f, 1f, 6f));
		BuildDoor (new Vector3 (12f, 1.5f, 10f), 2);
		BuildPortal ("DoorToRoom2", new Vector3 (25f, 1f, -25f), 0, "Room2"); // to Room2's door back
		// The camera is built after the player so that it can take the player's transform as its
		// target.
		BuildCamera (player.transform);
		BuildUi ();
		Add<HallucinationManager> (Make ("Hallucinations")); // keeps the level's fog and view that hallucinations change
	}

	public static Player BuildPlayer (Vector3 position, GunData pistol = null)
	{
		// With no gun given, a fresh Pistol is built, and it brings its own model and bullet
		// prefabs.
		if (pistol == null) pistol = Pistol ();
		GameObject go = Make ("Player", null, position);
		go.tag = "Player";
		go.layer = PlayerLayer;
		// A center of 1 with a height of 2 spans y 0 to 2, so the capsule's bottom sits at the
		// object's origin.
		Add<CharacterController> (go, c => { c.center = new Vector3 (0f, 1f, 0f); c.height = 2f; c.radius = 0.5f; });
		Add<AudioSource> (go);
		GameObject visual = Make ("Visual", go.transform);
		Add<MeshRenderer> (visual);
		Add<Animator> (visual);
		Player player = Add<Player> (go, p => {
			p.isPlayer = true;
			p.DisplayName = "Player";
			p.HP = new Meter (5);
			p.SubweaponAmmo = new Meter (3);
			p.VisualObject = visual.transform;
			p.GrabPoint = Make ("GrabPoint", go.transform, new Vector3 (0f, 2.5f, 0f)).transform; // a held object is carried overhead
			p.MOVE_MAX_SPEED = 10f; p.AIR_MAX_SPEED = 10f; p.MOV_ACC = 60f; p.MOV_FRIC = 40f; p.AIR_ACC = 20f; p.AIR_FRIC = 5f;
			p.ROT_ACC = 720f; p.ROT_FRIC = 720f; p.ROT_MAX_SPEED = 360f;
			// 1 << 8 is 256, so only the Solid layer counts as solid for the player.
			p.SolidLayers = 1 << SolidLayer;
			p.KNOCKBACK_FRIC = 60f; p.MAX_KNOCKBACK = 30f;
		});
		Add<FeedbackEffects> (go, f => f.VisualObject = visual.transform);
		// The player starts with an empty inventory, so every item has to be picked up.
		Add<Inventory> (go, i => { i.StartingInventory = new ItemInstance[0]; i.MaxSize = 10; i.Ammo = new[] { 20 }; });
		Transform hand = Make ("GunAttachPoint", go.transform, new Vector3 (0.5f, 1f, 0.5f)).transform;
		Add<WeaponSwitcher> (go, w => {
			w.Weapons = new[] { pistol };
			w.CurrentGun = pistol;
			w.GunAttachPoint = hand;
			w.DamageHitbox = hand;
		});
		// << binds tighter than |, so the mask is ~(1024 | 4) = ~1028: every layer except Player
		// and layer 2 (Ignore Raycast), so shots pass through the player and its sensor.
		Add<ShootForward> (go, s => { s.ShootButton = "Shoot"; s.TargetHit = ~(1 << PlayerLayer | 1 << 2); });
		Add<AttackPattern> (go); // the sub-weapon: power-ups and the room-to-room record read its charge attack
		Add<LockOnTarget> (go);
		Add<AutoTarget> (go);
		ControlSwitcher switcher = Add<ControlSwitcher> (go); // updates before the controllers: one it turns off no longer moves the player that frame
		MovementBase[] controllers = {
			Add<FreeMovementForceBased> (go, m => m.JumpButton = "Jump"),
			Add<ShooterControls> (go, m => m.JumpButton = "Jump"),
			Add<LockOnControls> (go, m => m.JumpButton = "Jump"),
			Add<LadderMovement> (go, m => m.JumpButton = "Jump"),
			Add<ClimbingMovement> (go, m => m.JumpButton = "Jump"),
		};
		// All five controllers start disabled and reach the switcher in this order, so none moves
		// the player until one is enabled.
		foreach (MovementBase m in controllers) m.enabled = false;
		switcher.controllers = controllers;
		GameObject sensor = Make ("InteractiveSensor", go.transform, new Vector3 (0f, 1f, 1f));
		sensor.layer = 2; // Ignore Raycast: the sight, shots and aim of enemies and player pass it
		Add<SphereCollider> (sensor, c => { c.isTrigger = true; c.radius = 1f; });
		Add<InteractiveSensor> (sensor);
		PlayerMoves (player, controllers);
		return player;
	}

	/// <summary>An item lying in the level; once picked up it stays gone (its persistant ID).</summary>
	public static ItemPickup BuildPickup (ItemBase item, Vector3 position, int id)
	{
		// A 1-unit trigger cube on layer 0, named after the item.
		GameObject go = Box (item.Name, position, Vector3.one, 0, trigger: true);
		go.tag = "Interactive";
		// A kinematic Rigidbody keeps the pickup from falling under physics while it still takes
		// part in trigger contacts.
		Add<Rigidbody> (go, r => r.isKinematic = true);
		Add<PersistantObject> (go, p => p.ID = id);
		return Add<ItemPickup> (go, i => i.ItemInfo = item);
	}

	/// <summary>The pistol: a bullet that flies straight and damages enemies; held, Shoot fires one each frame
	/// (a gun's attack ends in the frame it fires, and it has no cool-down).</summary>
	public static GunData Pistol ()
	{
		GameObject model = Engine.Prefab (Make ("PistolModel"));
		// Both objects are prefabs, so they stay out of the scene until they are cloned.
		GameObject bullet = Engine.Prefab (Make ("Bullet"));
		// The bullet damages only layer 9 (mask 512) and is destroyed by layer 8 (mask 256); the
		// player's layer is in neither mask.
		Add<Projectile> (bullet, b => { b.damageLayers = 1 << EnemyLayer; b.destroyLayers = 1 << SolidLayer; b.Thickness = 0.2f; });
		GunData gun = ScriptableObject.CreateInstance<GunData> ();
		gun.Name = "Pistol";
		gun.Type = ItemType.WEAPON;
		gun.AmmoType = AMMOTYPE.PISTOL;
		gun.GunObject = model.transform;
		gun.clip = new Meter (6);
		gun.reloadTime = new Meter (1, 0);
		gun.Attack.ShotPatterns = new[] { new ShotPattern { ProjectileType = bullet.transform, Source = new Transform[1], AttackDirections = new[] { Vector3.zero }, ProjectileSpeed = 40f, ProjectileLifetime = 40f } };
		// The secondary attack shares the same array instance, so a change to one pattern shows up
		// in both attacks.
		gun.SecondaryAttack.ShotPatterns = gun.Attack.ShotPatterns;
		return gun;
	}

	public static MultiCamera BuildCamera (Transform target)
	{
		// The camera starts 8 units above and 8 units behind the target on z.
		GameObject go = Make ("Main Camera", null, target.position + new Vector3 (0f, 8f, -8f));
		go.tag = "MainCamera";
		Add<Camera> (go);
		// The music is a named, empty AudioClip set to loop.
		Add<AudioSource> (go, a => { a.clip = new AudioClip { name = "LevelMusic" }; a.loop = true; });
		return Add<MultiCamera> (go, c => c.Target = target);
	}

	public static void BuildUi ()
	{
		Canvas canvas = Canvas ();
		Transform ui = canvas.transform;
		Add<GameUIController> (canvas.gameObject, g => g.HoverText = Label ("HoverText", ui));

		// The pause menu.
		GameObject pause = Ui ("PauseMenu", ui);
		Add<EventSystem> (pause);
		GameObject container = Ui ("Container", pause.transform);
		Add<PauseMenu> (pause, m => {
			m.PauseMenuContainer = container;
			// The fill runs after PauseMenu exists, so its methods can be bound as click handlers
			// here.
			m.ResumeButton = Click ("Resume", container.transform, "Resume", m.Resume).gameObject;
			m.ResetToCheckpointButton = Click ("ResetToCheckpoint", container.transform, "Reset to Checkpoint", m.ResetToCheckpoint).gameObject;
			m.SkipButton = Click ("Skip", container.transform, "Skip Cutscene", m.SkipCutscene).gameObject;
			// Only the Quit label is kept, and it is found through the Text child that Click
			// creates.
			m.QuitButtonText = Click ("Quit", container.transform, "Quit", m.Quit).GetComponentInChildren<Text> ();
		});

		// The returned InventoryScreen is not kept; its components live under the canvas.
		BuildInventoryScreen (ui);

		// Dialogue.
		GameObject dialogue = Ui ("DialogueUI", ui);
		Add<DialogueHandler> (canvas.gameObject, d => {
			d.UI = dialogue;
			d.DialogueBox = Label ("DialogueBox", dialogue.transform);
			d.NameBox = Label ("NameBox", dialogue.transform);
			d.PortraitBox = Add<Image> (Ui ("Portrait", dialogue.transform));
			// The boss name label goes directly under the canvas rather than under the dialogue
			// object, so it is not a child of d.UI.
			d.BossName = Label ("BossName", ui);
		});

		// The HUD.
		GameObject bossUi = Ui ("BossUI", ui);
		// The manager sits on its own object, and the bar and name it drives sit under the
		// separate BossUI sibling.
		Add<BossHealthManager> (Ui ("BossHealth", ui), b => {
			b.BossUI = bossUi;
			b.HealthBar = (RectTransform)Ui ("Bar", bossUi.transform).transform;
			b.NameText = Label ("BossName", bossUi.transform);
		});
		// A white image with alpha 0 starts invisible. ScreenFlash is added directly because no
		// fill is needed.
		Add<Image> (Ui ("ScreenFlash", ui), i => i.color = new Color (1f, 1f, 1f, 0f)).gameObject.AddComponent<ScreenFlash> ();
		Text ammo = Label ("AmmoText", ui);
		Add<UIFeedback> (ammo.gameObject);
		// The same label carries UIFeedback and is also the text that AmmoUI writes to.
		Add<AmmoUI> (Ui ("Ammo", ui), a => a.AmmoText = ammo);
		GameObject energy = Ui ("EnergyFrame", ui);
		Add<UIFeedback> (energy);
		Add<EnergyBar> (Ui ("EnergyBar", energy.transform));
		// The particle object is a root, outside the canvas.
		GameObject sparks = Make ("GlobalParticles");
		Add<ParticleSystem> (sparks);
		Add<GlobalParticleEmitter> (sparks);
	}
}
