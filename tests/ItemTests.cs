using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Items in the first level: their effects (J36), pick-ups (J37), power-ups (J38), the inventory
/// screen (J39) and the shop (J40).</summary>
public class ItemTests : LevelTest
{
	public ItemTests ()
	{
		Object.Destroy (Object.FindObjectOfType<EnemySoldier> ().gameObject); // nobody shoots while we shop
		Engine.Step ();
	}

	Inventory Pack { get { return player.GetComponent<Inventory> (); } }
	static ItemBase Item (int id) { return ItemDB.instance.list[id]; }
	static InventoryScreen Screen { get { return GameUIController.instance.InventoryPanelObject.GetComponent<InventoryScreen> (); } }
	string Contents { get { return string.Join (", ", Pack.ItemList.ConvertAll (i => i.Item.Name + " x" + i.Count)); } }

	void Tap (string axis, float value)
	{
		input.SetAction (axis, value); Engine.Step ();
		input.SetAction (axis, 0f); Engine.Step ();
	}
	/// <summary>On the open inventory screen: steps along the grid to a slot and selects it.</summary>
	void Choose (int slot)
	{
		while (Screen.ItemSelectPanel.CurSelection < slot) Tap ("UIHorizontal", 1f);
		while (Screen.ItemSelectPanel.CurSelection > slot) Tap ("UIHorizontal", -1f);
		Press ("Select");
	}
	/// <summary>Opens the use panel on the chosen slot (it offers Discard first) and uses or discards it.</summary>
	void UseChosen () { Press ("Interact"); Tap ("UIVertical", 1f); Press ("Select"); }
	void DiscardChosen () { Press ("Interact"); Press ("Select"); }
	string Info { get { return Object.FindObjectOfType<InfoBox> ().GetComponent<Text> ().text; } }
	string Stats { get { return Object.FindObjectOfType<StatsPanel> ().StatusText.text; } }

	[Fact]
	public void J39_InventoryScreenBrowseUseAndDiscard ()
	{
		Pack.AddItem (Item (1)); Pack.AddItem (Item (1)); Pack.AddItem (Item (2)); Pack.AddItem (Item (3));
		player.HP.currentValue = 3f;
		Press ("Inventory");
		Assert.StartsWith ("Apple\n", Info); // the first slot is shown
		Assert.Contains ("HP: 3/5", Stats);

		Choose (2);
		Assert.Equal (2, Screen.CurrentItemIndex);
		Assert.StartsWith ("Mushroom\n", Info);
		Choose (0);
		Assert.StartsWith ("Apple\n", Info);
		UseChosen ();
		Assert.Equal (4f, player.HP.currentValue);
		Assert.Equal ("Apple x1, Energy Drink x1, Mushroom x1", Contents);
		Assert.Equal ("1", Screen.GetComponentInChildren<ItemButton> ().Count.text);
		Assert.Contains ("HP: 4/5", Stats);

		DiscardChosen ();
		Assert.Equal ("Energy Drink x1, Mushroom x1", Contents); // the rest move up a slot
		Assert.Equal (4f, player.HP.currentValue);
		Choose (1);
		DiscardChosen ();
		Assert.Equal ("Energy Drink x1", Contents);
		Assert.True (GameManager.Paused ());

		Press ("Inventory");
		Assert.False (Screen.gameObject.activeSelf);
		Assert.Equal (1f, Time.timeScale);

		// An unfilled slot opens no use panel: nothing there to use or discard.
		Pack.PopulateInventory (new[] { null, new ItemInstance (Item (1)) });
		Press ("Inventory");
		Choose (0);
		DiscardChosen ();
		Assert.Null (Pack.ItemList[0]);
		Assert.Equal (1, Pack.ItemList[1].Count);
		Press ("Inventory");

		// Input not ready as the level starts: the screen takes it up once it is, and opens and closes.
		Engine.LoadScene ("Level1");
		Rewired.ReInput.isReady = false;
		Engine.Step ();
		Rewired.ReInput.isReady = true;
		Press ("Inventory");
		Assert.True (Screen.gameObject.activeSelf);
		Press ("Inventory");
		Assert.False (Screen.gameObject.activeSelf);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void J36_ItemEffectsAndATimedStatusEffect ()
	{
		Pack.AddItem (Item (2)); Pack.AddItem (Item (4)); Pack.AddItem (Item (3));
		player.Energy.currentValue = 50f;
		Press ("Inventory");
		UseChosen (); // the energy drink
		Assert.Equal (80f, player.Energy.currentValue, 1);
		UseChosen (); // the star
		Assert.Equal (6f, player.HP.baseValue);
		Assert.Equal (6f, player.HP.currentValue);
		UseChosen (); // the mushroom
		Assert.Empty (Pack.ItemList);
		StatusEffect trip = Assert.Single (player.StatusEffects);
		Assert.Equal (EffectType.HALLUCINATION, trip.type);
		Engine.Step ();
		Assert.Contains ("HP: 6/6", Stats);
		Assert.Contains ("Hallucinations\n   Duration:10s", Stats);
		Press ("Inventory");

		Engine.Step (100); // time runs again: the effect wears on
		Assert.Equal (1, HallucinationManager.HallucinationLevel);
		Assert.Equal (8f, trip.Duration, 1);
		Engine.Step (410);
		Assert.Empty (player.StatusEffects);
		Assert.Equal (0, HallucinationManager.HallucinationLevel);
		Press ("Inventory");
		Assert.DoesNotContain ("Hallucinations", Stats);
	}

	[Fact]
	public void StatusEffectRules_LikeEffectsAddUpHallucinationsStackAndAGuardHalvesHits ()
	{
		ItemBase tea = ScriptableObject.CreateInstance<ItemBase> ();
		tea.Name = "Guard Tea"; tea.Type = ItemType.CONSUMABLE; tea.CanStack = true;
		tea.Properties.Add (new ItemProperty { Type = ItemPropertyType.DAMAGE_MULT, Value = 0.5f, Duration = 5f });
		Pack.AddItem (new ItemInstance (tea, 2));
		Pack.AddItem (new ItemInstance (Item (3), 2));
		Press ("Inventory");
		UseChosen (); UseChosen (); // two teas: one effect, twice as long
		UseChosen (); UseChosen (); // two mushrooms: two hallucinations
		Assert.Equal (3, player.StatusEffects.Count);
		Assert.Equal (10f, player.StatusEffects[0].Duration);
		Engine.Step ();
		Assert.Contains ("Damage Multiplier: x0.5\n   Duration:10s", Stats);
		Press ("Inventory");
		Engine.Step ();
		Assert.Equal (2, HallucinationManager.HallucinationLevel);

		Character shooter = null;
		Engine.Build (() => shooter = Scenes.BuildEnemy<AIController> (new Vector3 (0f, 0f, 6f), armed: true).character);
		shooter.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
		Engine.Step ();
		shooter.InitiateAttack (player.transform);
		for (int i = 0; i < 30 && player.HP.currentValue == 5f; i++) Engine.Step ();
		Assert.Equal (4.5f, player.HP.currentValue); // half the bullet's damage
	}

	[Fact]
	public void J37_PickUpItemsOnlyOneOfAUniqueItem ()
	{
		GameUIController ui = GameUIController.instance;
		input.SetAction ("Move Vertical", 1f);
		for (int i = 0; i < 60 && ui.HoverText.text == ""; i++) Engine.Step ();
		input.SetAction ("Move Vertical", 0f);
		Assert.Equal ("Pick Up Apple", ui.HoverText.text); // the level's apple, in reach
		Press ("Interact");
		Assert.Equal ("Apple x1", Contents);
		Assert.Null (GameObject.Find ("Apple"));

		// Another of a stackable item joins the stack.
		Vector3 ahead = player.transform.position + new Vector3 (0f, 0.5f, 1.5f);
		Engine.Build (() => Scenes.BuildPickup (Item (1), ahead, 101));
		Engine.Step (2);
		Press ("Interact");
		Assert.Equal ("Apple x2", Contents);

		// A unique item is taken once; another of it vanishes as the level loads it.
		Engine.Build (() => Scenes.BuildPickup (Item (4), ahead, 102));
		Engine.Step (2);
		Press ("Interact");
		Assert.Equal ("Apple x2, Star x1", Contents);
		Engine.Build (() => Scenes.BuildPickup (Item (4), ahead, 103));
		Engine.Step (2);
		Assert.Null (GameObject.Find ("Star"));

		// A full inventory takes nothing more.
		Pack.MaxSize = 2;
		Engine.Build (() => Scenes.BuildPickup (Item (2), ahead, 104));
		Engine.Step (2);
		Assert.Equal ("-Inventory Full-", ui.HoverText.text);
		Press ("Interact");
		Assert.Equal ("Apple x2, Star x1", Contents);
		Assert.NotNull (GameObject.Find ("Energy Drink"));

		// An unfilled slot ahead of the star: another star still vanishes.
		Pack.PopulateInventory (new[] { null, new ItemInstance (Item (4)) });
		Engine.Build (() => Scenes.BuildPickup (Item (4), ahead, 105));
		Engine.Step (2);
		Assert.Null (GameObject.Find ("Star"));
		// A checkpoint saves what the pack holds; the unfilled slot holds nothing to save.
		Engine.Build (() => Scenes.BuildCheckpoint (player.transform.position));
		Engine.Step (2);
		Assert.Equal (new[] { 4 }, GameManager.LoadGameData ().PlayerInventory);
	}

	[Fact]
	public void J38_PowerUpsTakenByWalkingIntoThem ()
	{
		player.transform.position = new Vector3 (3f, 0f, 0f); // clear of the level's apple
		player.SubweaponAmmo.currentValue = 1f;
		PowerUp[] row = null;
		Engine.Build (() => row = new[] {
			TestScenes.BuildPowerUp (POWERUPTYPE.HEALTH, 1f, new Vector3 (3f, 1f, 2f)), // the player is well: it stays
			TestScenes.BuildPowerUp (POWERUPTYPE.MAX_HEALTH, 1f, new Vector3 (3f, 1f, 4f)),
			TestScenes.BuildPowerUp (POWERUPTYPE.AMMO, 10f, new Vector3 (3f, 1f, 6f)),
			TestScenes.BuildPowerUp (POWERUPTYPE.KEY, 2f, new Vector3 (3f, 1f, 8f)),
			TestScenes.BuildPowerUp (POWERUPTYPE.ENERGY, 1f, new Vector3 (3f, 1f, 10f)),
			TestScenes.BuildPowerUp (POWERUPTYPE.SUBWEAPON, 1f, new Vector3 (3f, 1f, 12f)),
		});
		input.SetAction ("Move Vertical", 1f);
		for (int i = 0; i < 120 && player.transform.position.z < 13f; i++) Engine.Step ();
		input.SetAction ("Move Vertical", 0f);
		Engine.Step ();

		Assert.True (row[0]); // not needed, not taken
		for (int i = 1; i < row.Length; i++) Assert.False (row[i]);
		Assert.Equal (6f, player.HP.baseValue);
		Assert.Equal (6f, player.HP.currentValue);
		Assert.Equal (30, Pack.Ammo[0]);
		Assert.Equal ("30", AmmoUI.Instance.AmmoText.text);
		Assert.Equal (1, player.keys[2]);
		Assert.Equal (2f, player.SubweaponAmmo.currentValue);
		Assert.Equal (1, player.GetComponent<AttackPattern> ().Attacks[0].ChargeAttackIndex); // the sub-weapon the charge fires
		Assert.Equal (1, player.CurrentSubweapon);
		Assert.Equal (5, player.GetComponent<AudioSource> ().Played.FindAll (c => c.name == "PowerUp").Count);

		// Hurt, the player takes the health it left behind.
		player.HP.currentValue = 3f;
		input.SetAction ("Move Vertical", -1f);
		for (int i = 0; i < 120 && row[0]; i++) Engine.Step ();
		input.SetAction ("Move Vertical", 0f);
		Assert.False (row[0]);
		Assert.Equal (4f, player.HP.currentValue);
	}

	[Fact]
	public void J40_ShopBuyAndSell ()
	{
		Inventory keeper = null;
		Engine.Build (() => keeper = TestScenes.BuildShopkeeper ("Merchant", new Vector3 (3f, 0f, 3f), new ItemInstance (Item (2), -1), new ItemInstance (Item (3), 2)));
		Camera.main.GetComponent<CameraBase> ().Shop = TestScenes.BuildShopScreen ();
		Pack.Money = 25;
		Pack.AddItem (new ItemInstance (Item (1), 3));

		DialogueTree tree = new DialogueTree ();
		tree.Nodes.Add (new DialogueNode (DialogueType.TEXT, "Merchant", new[] { "Care to trade?" }, 1) { ID = 0 });
		tree.Nodes.Add (new DialogueNode (DialogueType.SHOP, "Merchant") { ID = 1 });
		Engine.Build (() => Scenes.Add<DialogueTrigger> (Scenes.Make ("MerchantTalk"), t => { t.Tree = tree; t.Delay = 0f; }));
		Engine.Step (2);
		Press ("Select"); // the greeting is typed out
		Press ("Select"); // on to the shop
		ShopScreen shop = Object.FindObjectOfType<ShopScreen> ();
		Assert.NotNull (shop);
		Assert.False (GameManager.InDialogue);
		Engine.Step ();
		Assert.True (GameManager.InShop);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal ("25", shop.MoneyText.text);
		Assert.Same (keeper, shop.TargetInventory);

		// Choose the second of the goods, a mushroom, and buy it: it costs its price, one of two in stock.
		shop.BuyPanel.GetComponent<MenuNavigation> ().ButtonList[1].onClick.Invoke ();
		Assert.Equal (1, shop.CurrentItemIndex);
		shop.TransactionButton.onClick.Invoke ();
		Engine.Step ();
		Assert.Equal ("10", shop.MoneyText.text);
		Assert.Equal ("Apple x3, Mushroom x1", Contents);
		Assert.Equal (1, keeper.ItemList[1].Count);
		// The first, an energy drink: the shop never runs out, but the second is beyond the purse.
		shop.BuyPanel.GetComponent<MenuNavigation> ().ButtonList[0].onClick.Invoke ();
		shop.TransactionButton.onClick.Invoke ();
		shop.TransactionButton.onClick.Invoke ();
		Assert.Equal (0, Pack.Money);
		Assert.Equal ("Apple x3, Mushroom x1, Energy Drink x1", Contents);
		Assert.Equal (-1, keeper.ItemList[0].Count);

		// Sell the second of the player's items, the mushroom: it fetches half its price, rounded down.
		GameObject.Find ("SellTab").GetComponent<Button> ().onClick.Invoke ();
		Assert.False (shop.BuyPanel.gameObject.activeSelf);
		Assert.Equal ("Sell", shop.TransactionButton.GetComponentInChildren<Text> ().text);
		Engine.Step ();
		shop.SellPanel.GetComponent<MenuNavigation> ().ButtonList[1].onClick.Invoke ();
		shop.TransactionButton.onClick.Invoke ();
		Assert.Equal (7, Pack.Money);
		Assert.Equal ("Apple x3, Energy Drink x1", Contents);
		Assert.Equal (2, keeper.ItemList[1].Count);

		Input.SetKey (KeyCode.Escape, true); Engine.Step ();
		Input.SetKey (KeyCode.Escape, false); Engine.Step ();
		Assert.False (shop);
		Assert.False (GameManager.InShop);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void ShopRules_TradesOfSeveralStopAtWhatIsLeft_ZeroStockNeverRunsOut_UnfilledEntriesTakeWhatIsSold ()
	{
		// The shopkeeper's list: three mushrooms, energy drinks (0: never runs out) and two unfilled entries.
		Inventory keeper = null;
		Engine.Build (() => keeper = TestScenes.BuildShopkeeper ("Merchant", new Vector3 (3f, 0f, 3f), new ItemInstance (Item (3), 3), new ItemInstance (Item (2), 0), null, null));
		CameraBase camera = Camera.main.GetComponent<CameraBase> ();
		camera.Shop = TestScenes.BuildShopScreen ();
		Pack.Money = 100;
		Pack.AddItem (Item (4));
		camera.CreateShop (keeper.gameObject);
		Engine.Step ();
		ShopScreen shop = Object.FindObjectOfType<ShopScreen> ();

		shop.ChangeCount (1); // two mushrooms
		shop.TransactionButton.onClick.Invoke ();
		Assert.Equal (1, keeper.ItemList[0].Count);
		shop.TransactionButton.onClick.Invoke (); // two again: the one left is sold
		Assert.Equal ("Star x1, Mushroom x3", Contents);
		Assert.Equal (55, Pack.Money);
		Assert.Equal ("Energy Drink", keeper.ItemList[0].Item.Name); // sold out

		shop.BuyPanel.GetComponent<MenuNavigation> ().ButtonList[0].onClick.Invoke ();
		shop.TransactionButton.onClick.Invoke ();
		Assert.Equal ("Star x1, Mushroom x3, Energy Drink x1", Contents);
		Assert.Equal (45, Pack.Money);
		Assert.Equal (0, keeper.ItemList[0].Count); // still on sale

		shop.SwitchToSell ();
		Engine.Step ();
		shop.SellPanel.GetComponent<MenuNavigation> ().ButtonList[1].onClick.Invoke ();
		shop.ChangeCount (1); // two mushrooms
		shop.TransactionButton.onClick.Invoke ();
		Assert.Equal (59, Pack.Money);
		shop.TransactionButton.onClick.Invoke (); // two again: the one left is sold, and leaves the pack
		Assert.Equal ("Star x1, Energy Drink x1", Contents);
		Assert.Equal (66, Pack.Money);
		Assert.Equal (3, keeper.ItemList.Find (i => i != null && i.Item.Name == "Mushroom").Count);
		shop.Exit ();
	}
}
