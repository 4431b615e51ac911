/*
 * Builds a grid of item slot buttons for an inventory when SetInventory is called. GenerateMenu
 * uses the GridLayoutGroup cell width plus horizontal padding as the slot pitch. It fits as many
 * slots into the panel's rect as that pitch allows, or uses FixedButtonCount when that is
 * positive. Each new button receives its inventory, index and info panel by SendMessage and is
 * added to the MenuNavigation's ButtonList. The navigation is then activated and the first slot's
 * info is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryPanel : MonoBehaviour
{
    public Inventory inventory;
    public RectTransform itemButton;
    public Transform infoPanel;
    public Transform Cursor;
    public static InventoryPanel instance;

    public int InventoryGridSize;
    public int FixedButtonCount = -1;


    public bool Active = true;

    // Use this for initialization
    private void GenerateMenu()
    {
        Transform trans;
        MenuNavigation mn = gameObject.GetComponent<MenuNavigation>();
        RectTransform r = gameObject.GetComponent<RectTransform>();
        GridLayoutGroup glg = gameObject.GetComponent<GridLayoutGroup>();
        // Slot pitch is the cell width plus left and right padding, for example 64 + 8 + 8 = 80,
        // and it is used for both width and height.
        InventoryGridSize = (int)glg.cellSize.x + glg.padding.horizontal;
        int amt;
        if (FixedButtonCount > 0)
        {
            amt = FixedButtonCount;
        }
        else
        {
            // Partial rows and columns are dropped: a 400 by 240 rect with a pitch of 80 gives 5 *
            // 3 = 15 slots.
            amt = Mathf.FloorToInt(r.rect.width / InventoryGridSize) * Mathf.FloorToInt(r.rect.height / InventoryGridSize);
        }
            

        // With no inventory no buttons are made, yet Activate and the ButtonList[0] lookup below
        // still run, so ButtonList must already hold a button.
        if (inventory != null)
        {
            for (int i = 0; i < amt; i++)
            {
                trans = Instantiate(itemButton);
                trans.SetParent(transform);
                trans.SendMessage("SetInventory", inventory);
                trans.SendMessage("SetIndex", i);
                // SetParent keeps the world transform by default, so the scale is reset to one
                // here.
                trans.localScale = Vector3.one;
                mn.ButtonList.Add(trans.GetComponent<Button>());
                if (infoPanel != null)
                {
                    trans.SendMessage("SetInfoPanel", infoPanel);
                }
            }
        }
        mn.Activate();
        mn.ButtonList[0].SendMessage("SendInfo");
    }

    public void ItemPressed()
    {

    }

    void Update()
    {
       
    }

    public void SendInfo(int i)
    {
        gameObject.GetComponent<MenuNavigation>().ButtonList[i].SendMessage("SendInfo");
    }

    /// <summary>
    /// Every call builds another full set of buttons and appends them to ButtonList.
    /// </summary>
    public void SetInventory(Inventory inv)
    {
        inventory = inv;
        GenerateMenu();
    }

}
