using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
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
}
