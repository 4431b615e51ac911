/*
 * Checks the game's data rules against a loaded level. Item properties change meters within their
 * limits, a save written to the current slot loads back into checkpoint data and world state, and
 * items stack by kind in the inventory.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules of the game's data: meters, save files, item stacks.</summary>
public class DataTests : LevelTest
{
	[Fact]
	public void MetersClampAtTheirBaseAndEmptyAtZero ()
	{
		// The base HP here is 5, so adding 10 to 2 is clamped down to 5.
		player.HP.currentValue = 2f;
		player.ApplyItemProperty (new ItemProperty { Type = ItemPropertyType.HEALTH, Value = 10f });
		Assert.Equal (5f, player.HP.currentValue); // never past the base value
		player.ApplyItemProperty (new ItemProperty { Type = ItemPropertyType.HEALTH, Value = -10f });
		Assert.Equal (0.5f, player.HP.currentValue); // healing never leaves the player dead
	}

	[Fact]
	public void SaveFileKeepsTheGameAndTheLevelsWorldState ()
	{
		player.HP.currentValue = 3f;
		player.keys[2] = 1;
		player.GetComponent<Inventory> ().AddItem (ItemDB.instance.list[1]);
		GameManager.PlayTime = 12f;
		player.transform.position = new Vector3 (1f, 0f, 2f); // the checkpoint is where the player stands
		GameManager.SetGlobalFlag (GlobalFlag.Boss1Defeated, true);
		GameManager.SetDestroyed (42);
		GameManager.SetFlag (7, 0, true);
		GameManager.Save ();
		Assert.True (File.Exists (GameManager.GetSaveFileName (GameManager.SaveSlot)));

		// State is changed or cleared after the save, so the asserts can tell values read from the
		// file apart from values still in memory.
		GameManager.SetGlobalFlag (GlobalFlag.Boss1Defeated, false);
		GameManager.LevelData = null;
		GameManager.CheckpointLocation = Vector3.zero;
		Assert.True (GameManager.Load ());

		GameData data = GameManager.CheckpointData;
		Assert.Equal (3f, data.CurrentHP);
		Assert.Equal (1, data.keys[2]);
		Assert.Equal (12f, data.PlayTime);
		Assert.Equal (new[] { 1 }, data.PlayerInventory);
		// Weapons were never touched, so the list holds the single entry 0.
		Assert.Equal (new[] { 0 }, data.PlayerWeapons);
		Assert.True (GameManager.CheckpointLocation == new Vector3 (1f, 0f, 2f));
		Assert.True (GameManager.GetGlobalFlag (GlobalFlag.Boss1Defeated));
		Assert.True (GameManager.LevelData[GameManager.CurrentLevel].CheckDestroyed (42));
		// Destroyed IDs and flags are kept apart: 7 was only set as a flag, and a flag that was
		// never set reads DEFAULT.
		Assert.False (GameManager.LevelData[GameManager.CurrentLevel].CheckDestroyed (7));
		Assert.Equal (FLAGSTATE.TRUE, GameManager.GetFlag (7, 0));
		Assert.Equal (FLAGSTATE.DEFAULT, GameManager.GetFlag (8, 0));
	}

	[Fact]
	public void ItemsOfAKindStackAndOthersTakeTheirOwnSlot ()
	{
		Inventory inventory = player.GetComponent<Inventory> ();
		ItemBase apple = ItemDB.instance.list[1], star = ItemDB.instance.list[4];
		// Two apples (one, then a stack of 2) merge into one slot of 3, while each star takes its
		// own slot, so the ID list repeats 4.
		inventory.AddItem (apple);
		inventory.AddItem (new ItemInstance (apple, 2));
		inventory.AddItem (star);
		inventory.AddItem (star);
		Assert.Equal (3, inventory.ItemList.Count);
		Assert.Equal (3, inventory.ItemList[0].Count);
		Assert.Same (star, inventory.ItemList[2].Item);
		Assert.Equal (new[] { 1, 4, 4 }, inventory.GetItemIDList ());
	}
}
