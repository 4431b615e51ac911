/*
 * Offers an item to the player. The hover text tracks whether the player's inventory is full, and
 * interacting moves the item into the interacting character's inventory and removes the pickup. A
 * unique item the player already holds removes its pickup at startup.
 */
using UnityEngine;

/// <summary>
/// An item pickup, a body that when interacted with by a character will give them an item
/// </summary>
public class ItemPickup : InteractiveObject
{
	public ItemBase ItemInfo;
	
	public Inventory i;

	public override void Start()
	{
		base.Start();

        hoverText = "Pick Up " + ItemInfo.Name;

        // The cached player inventory serves only the hover text and the unique check; the pickup
        // itself uses the interacting character's inventory.
        i = Player.instance.GetComponent<Inventory>();

        if(ItemInfo.HasProperty(ItemPropertyType.UNIQUE))
        {
            foreach(ItemInstance item in i.ItemList)
            {
                if(item != null && item.Item.Name == ItemInfo.Name)
                {
                    // Destroy takes effect after the frame, so the loop still runs to its end.
                    Destroy(gameObject);
                }
            }
        }
    }

    public override void Update()
    {
        base.Update();

        if (i.IsFull())
        {
            hoverText = "-Inventory Full-";
        }
        else
        {
            hoverText = "Pick Up " + ItemInfo.Name;
        }
    }

    public override void OnInteract(Character character)
    {
        base.OnInteract(character);


       Inventory inventory = character.GetComponent<Inventory>();

        // A full inventory leaves the pickup in place.
        if (!inventory.IsFull())
        {
            character.GetComponent<Inventory>().AddItem(ItemInfo);

            // Lets the persistence component record the removal before the object is destroyed.
            if (GetComponent<PersistantObject>())
            {
                GetComponent<PersistantObject>().PersistantObjectDestruction();
            }
            Destroy(gameObject);
        }
	}
}
