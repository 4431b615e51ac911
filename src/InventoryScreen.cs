/*
 * Runs the player's inventory screen, which pauses the game while shown, opens an item action
 * panel on the select button and closes on the Inventory button. Start registers the object with
 * GameUIController and broadcasts the player's Character and Inventory to its children. It then
 * hides itself, so the object must begin active. Item buttons keep CurrentItemIndex in step
 * through SetCurrent messages, and UseItem and TrashItem act on that slot. Input comes from
 * Rewired player 0, fetched in Start or later in Update once Rewired is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;





public class InventoryScreen : MonoBehaviour
{
    private Character character;
    private Inventory inventory;
    public int CurrentItemIndex;
    private Rewired.Player p;
    private bool IsRewired = false;

    public MenuNavigation ItemUsePanel;
    public MenuNavigation ItemSelectPanel;
    public Text UseButtonTextBox;
    public GameObject InventoryContainer;
   
    public string SelectButton = "Interact";
    // Use this for initialization
    void Start()
    {
        GameUIController.instance.InventoryPanelObject = gameObject;
        character = Player.instance.GetComponent<Character>();
        inventory = Player.instance.GetComponent<Inventory>();
        // The container is made active before the broadcasts reach its children.
        InventoryContainer.SetActive(true);
        BroadcastMessage("SetPlayer", character);
        BroadcastMessage("SetInventory", inventory);
        // Hiding here runs no OnEnable; the next SetActive(true) runs OnEnable with character
        // already set.
        gameObject.SetActive(false);
        if (Rewired.ReInput.isReady)
        {
            IsRewired = true;
        }
        // Without Rewired ready p stays null until Update finds it ready.
        if (IsRewired)
        {
            p = Rewired.ReInput.players.GetPlayer(0);
        }
    }
    private void OnEnable()
    {
        // The first OnEnable comes at load, before Start has built the item grid.
        if (character == null) return;
        // Each reopening returns focus to the item grid and refreshes the info panel for the slot
        // last selected.
        ItemUsePanel.Manager.SetPanel(ItemSelectPanel);
        ItemSelectPanel.gameObject.SendMessage("SendInfo",CurrentItemIndex);
    }
    void Update()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        // Time is frozen every frame while the screen is open; closing with the Inventory button
        // below sets it back to 1.
        Time.timeScale = 0;
        GameManager.InMenu = true;
        if (p == null)
        {
            if (!Rewired.ReInput.isReady) return;
            p = Rewired.ReInput.players.GetPlayer(0);
        }
        
        if (p.GetButtonDown(SelectButton))
        {
            // Empty slots, past the end of ItemList or null, do not open the use panel.
            if (inventory.ItemList.Count > CurrentItemIndex && inventory.ItemList[CurrentItemIndex] != null)
            {
                ItemUsePanel.Manager.SetPanel(ItemUsePanel);
                ItemUsePanel.SetCurrent(1);
            }
        }
        if (p.GetButtonDown("Inventory"))
        {
            Time.timeScale = 1f;
            gameObject.SetActive(false);
            GameManager.InMenu = false;
        }
    }

    public void SetCurrent(int current)
    {
        CurrentItemIndex = current;
    }

    public void UseItem()
    {
        // This relies on CurrentItemIndex pointing at a filled slot, which Update checks before it
        // opens the use panel.
        ItemInstance i = inventory.ItemList[CurrentItemIndex];
        character.ApplyItem(i.Item);
        // A stack loses one from its count, and the last one removes the entry, which shifts every
        // later item down one slot.
        if (i.Count > 1)
        {
            i.Count--;
        }
        else
        { 
            inventory.ItemList.Remove(i);
        }
        // Returns from the use panel to its PreviousPanel, if one is set.
        ItemUsePanel.OnBack();
    }

    public void TrashItem()
    {
        // Works like UseItem but does not apply the item to the character.
        ItemInstance i = inventory.ItemList[CurrentItemIndex];
        if (i.Count > 1)
        {
            i.Count--;
        }
        else
        {
            inventory.ItemList.Remove(i);
        }
        ItemUsePanel.OnBack();
    }

    public void SetUseButton(string txt)
    {
    }


}
