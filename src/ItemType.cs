/*
 * Item categories: consumables, ammunition, keys and weapons, one per item.
 */
using UnityEngine;

public enum ItemType{
	CONSUMABLE,
	AMMO,
	KEY,
	WEAPON
}
