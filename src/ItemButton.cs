/*
 * Shows one inventory slot as a button for the item at its index. Each frame, Update looks up the
 * enclosing InventoryScreen or ShopScreen and the MenuNavigation. It then draws the item's icon,
 * and the count for stackable items, or blanks the slot when the index is past the end or the
 * entry is null. SendInfo puts the item description, or "--", into the info panel and reports the
 * index to the menu and the navigation grid. InventoryPanel supplies inventory, index and
 * infoPanel through messages.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemButton : MonoBehaviour
{
    int index;
    Transform infoPanel;
    Transform Menu;
    public MenuNavigation Owner;
    public Inventory inventory;
    public Image Icon;
    public Text Count;
    public MenuNavigation Nav;
    // Use this for initialization
    void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Parent lookups run every frame, so moving the button under another parent takes effect
        // at once.
        // The menu is the inventory screen or the shop that holds this slot.
        Component menu = GetComponentInParent<InventoryScreen>();
        if (menu == null)
            menu = GetComponentInParent<ShopScreen>();
        // One of the two screens must be above this button; with neither, menu is null and this
        // line throws.
        Menu = menu.transform;
        Nav = GetComponentInParent<MenuNavigation>();
        if (index < inventory.ItemList.Count && inventory.ItemList[index] != null)
        {
            ItemInstance i = inventory.ItemList[index];
            Icon.sprite = i.Item.Icon;
            // Both branches leave the button interactable, so an empty slot can still take focus
            // and show "--".
            GetComponent<Button>().interactable = true;
            Icon.enabled = true;
            if (i.Item.CanStack)
            {
                // Concatenating with an empty string turns the count into text, so 3 becomes "3".
                Count.text = "" + i.Count;
            }
            else
            {
                Count.text = "";
            }
            if (i.Item.Icon!=null)
            { 
                Icon.sprite = i.Item.Icon;
            }
        }
        else
        {
            GetComponentInChildren<Text>().text = "";
            GetComponent<Button>().interactable = true;
            Icon.enabled = false;
            Count.text = "";
        }
    }

    public void SendInfo()
    {
        // The length check comes first, so the indexer is never reached for a slot past the end of
        // the list.
        if (inventory.ItemList.Count > index && inventory.ItemList[index] != null)
        {
            ItemInstance i = inventory.ItemList[index];
            
            infoPanel.BroadcastMessage("SetText", i.Item.GenerateDescription());
            if (i.Item.Type == ItemType.WEAPON && Menu != null)
            {
                Menu.gameObject.SendMessage("SetUseButton", "Equip");
            }
        }
        else
        {
            infoPanel.BroadcastMessage("SetText", "--");
        }
        if (Menu != null)
            Menu.gameObject.SendMessage("SetCurrent", index);
        if(Nav!=null)
        {
            Nav.SetCurrent(index);
            // Hands control to the panel that holds this button.
            Nav.SwitchToPanel(transform.parent);
        }
    }

    public void Select()
    { 
        // Tells both the parent grid and the menu which slot was chosen.
        transform.parent.SendMessage("SetCurrent", index);
        Menu.gameObject.SendMessage("SetCurrent", index);
    }

    public void SetInventory(Inventory i)
    {
        inventory = i;
    }
    public void SetIndex(int i)
    {
        index = i;
    }
    public void SetInfoPanel(Transform p)
    {
        infoPanel = p;
    }
		
}
