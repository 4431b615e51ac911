/*
 * Builds the game's item data as ScriptableObject instances. Item fills one ItemBase from its
 * arguments, Effect makes one property, and Items puts the results at fixed places in an
 * eleven-slot list, with the gun from Pistol in slot 0.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static ItemBase Item (string name, ItemType type, int price, bool stacks, params ItemProperty[] properties)
	{
		ItemBase item = ScriptableObject.CreateInstance<ItemBase> ();
		// Both the Unity object name and the item's own Name field get the same text, so either
		// one reads as the item's name.
		item.name = item.Name = name;
		item.Type = type;
		item.Price = price;
		item.CanStack = stacks;
		item.Properties = new List<ItemProperty> (properties);
		return item;
	}
	static ItemProperty Effect (ItemPropertyType type, float value, float duration = 0f)
	{
		return new ItemProperty { Type = type, Value = value, Duration = duration };
	}

	/// <summary>The item database: an item's ID is its place here; the game swaps perishable food for
	/// entry 10 when the player rests.</summary>
	public static List<ItemBase> Items ()
	{
		// The array of 11 nulls gives the list a size of 11, so list[10] can be assigned; entries
		// 5 to 9 stay null. Indexing an empty list would throw.
		List<ItemBase> list = new List<ItemBase> (new ItemBase[11]);
		list[0] = Pistol ();
		list[1] = Item ("Apple", ItemType.CONSUMABLE, 5, true, Effect (ItemPropertyType.HEALTH, 1f), Effect (ItemPropertyType.PERISHABLE, 0f));
		list[2] = Item ("Energy Drink", ItemType.CONSUMABLE, 10, true, Effect (ItemPropertyType.ENERGY, 30f));
		list[3] = Item ("Mushroom", ItemType.CONSUMABLE, 15, true, Effect (ItemPropertyType.HALLUCINATIONS, 1f, 10f));
		list[4] = Item ("Star", ItemType.CONSUMABLE, 50, false, Effect (ItemPropertyType.MAX_HEALTH, 1f), Effect (ItemPropertyType.UNIQUE, 0f));
		list[10] = Item ("Spoiled Apple", ItemType.CONSUMABLE, 0, true, Effect (ItemPropertyType.ENERGY, -5f));
		return list;
	}
}
