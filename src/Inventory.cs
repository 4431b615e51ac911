/*
 * Holds a slot list of item instances, ammo counts per type, and money. Null entries in ItemList
 * are empty slots. Start seeds the list from StartingInventory, AddItem stacks onto a matching
 * item or fills the first empty slot, and GetItemIDList and PopulateInventory convert the list to
 * and from item database IDs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory : MonoBehaviour {

	public AudioClip ItemGetSound;
	public int Money;
	// Use this for initialization
	public ItemInstance[] StartingInventory = new ItemInstance[10];
	public List<ItemInstance> ItemList = new List<ItemInstance>();
    public int[] Ammo = new int[1];
    public int MaxSize=8;
    void Start () {
        // Only an empty list is seeded, so a list assigned before Start, such as from a snapshot,
        // is kept.
        if(ItemList.Count==0)
        {
        for (int i=0; i<StartingInventory.Length; i++)
		{
			ItemList.Add(StartingInventory[i]);
		}
        }
	}

    public void PopulateInventory(ItemInstance[] items)
    {
        ItemList = new List<ItemInstance>();
        for (int i = 0; i < items.Length; i++)
        {
            this.ItemList.Add(items[i]);
        }
    }

    public void PopulateInventory(List<int> itemIDs)
    {
        ItemList = new List<ItemInstance>();
        for (int i = 0; i < itemIDs.Count; i++)
        {
            // Each ID is used directly as an index into ItemDB.instance.list.
            this.ItemList.Add(new ItemInstance(ItemDB.instance.list[itemIDs[i]]));
        }
    }


	// Update is called once per frame
	void Update () {
        
    }

    public List<int> GetItemIDList()
    {
        List<int> list = new List<int>();
        foreach (ItemInstance i in ItemList)
        {
            // Empty slots are skipped, so a list with gaps comes back compacted after a round trip
            // through PopulateInventory.
            if (i != null) list.Add(i.Item.ItemID);
        }
        return list;
    }
	public bool AddItem(ItemBase Item)
	{
		return AddItem(new ItemInstance(Item));
	}
    public void AddAmmo(AMMOTYPE t, int a)
    {
        // The ammo type's enum value is the array index. UseAmmo clamps the count at zero, so
        // using 5 from 3 leaves 0.
        Ammo[(int)t] += a;
        AmmoUI.Instance.AmmoText.gameObject.SendMessage("Wobble", 0.1f);
    }
    public void UseAmmo(AMMOTYPE t, int a)
    {
        Ammo[(int)t] = Mathf.Max(Ammo[(int)t] - a, 0);
        AmmoUI.Instance.AmmoText.gameObject.SendMessage("Wobble", 0.1f);
    }
    public bool AddItem(ItemInstance Item)
	{
		// The pickup sound plays before placement is decided, and the method returns true in every
		// case.
		if(ItemGetSound!=null)
		{
		GetComponent<AudioSource>().PlayOneShot(ItemGetSound);
		}
		int FoundIndex=-1;
		int index=0;
		foreach(ItemInstance i in ItemList)
		{
			// A stackable item that matches takes the new count and ends the search. Otherwise the
			// first null slot seen is remembered.
			if(i==null && FoundIndex==-1)
			{
				FoundIndex=index;
			}
			else if(i != null && i.Compare(Item) && i.Item.CanStack)
			{
				i.Count+=Item.Count;
				return true;
			}
            index++;

		}
        // The item takes the first free slot, else goes on the end; MaxSize is not checked.
        if (FoundIndex > -1)
        {
            ItemList[FoundIndex] = Item;
        }
        else
        {
            ItemList.Add(Item);
        }
        return true;
	}

    public bool IsFull()
    {
        // A MaxSize of -1 means no limit.
        if (MaxSize == -1)
        {
            return false;
        }
        else if (ItemList.Count >= MaxSize)
        {
            return true;
        }
        return false;
    }

    public void GetSubList(ItemType type)
    {

    }
}
