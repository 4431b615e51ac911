/*
 * Runs a shop screen between the player's Character and Inventory as the source and a merchant
 * Inventory as the target. Start pauses time, sets GameManager.InShop and passes the player to
 * child panels by message, and SetCharacter hands the merchant inventory to the buy panel.
 * Choosing an item through SetCurrent clamps Count to what can be afforded or held, and
 * TrasnactionButton moves items and money in the current mode. Exit restores the time scale and
 * removes the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopScreen : MonoBehaviour {


    [HideInInspector]
    public int Count = 1;
    public int CurrentPanel = 1;
    public int CurrentItemIndex;

    public Character SourceCharacter;
    public Inventory SourceInventory;

    public Character TargetCharacter;
    public Inventory TargetInventory;

    public bool BuyMode = true;

    public Transform BuyPanel;
    public Transform SellPanel;

    public Text MoneyText;
    public Text CountText;
    public Text CostText;

    public Button TransactionButton;

    public RectTransform PanelOrder;

    // Use this for initialization
    void Start () {
        // Time scale 0 halts time-scaled gameplay while the shop is open; Exit sets it back to 1.
        Time.timeScale = 0;

        GameManager.InShop = true;

        SourceCharacter = Player.instance.GetComponent<Character>();
        SourceInventory = Player.instance.GetComponent<Inventory>();

        // Every child with a SetPlayer method receives the player Character, such as a StatsPanel.
        BroadcastMessage("SetPlayer", SourceCharacter);
        SellPanel.BroadcastMessage("SetInventory", SourceInventory);

        // Buy mode is the starting view.
        SellPanel.gameObject.SetActive(false);
	}

    public void PreviousPanel()
    {
    }

    public void SetCharacter(Inventory target)
    {

        TargetInventory = target;
    
        BuyPanel.BroadcastMessage("SetInventory", TargetInventory);
    }
	
	// Update is called once per frame
	void Update () {

        // Allow the user to exit the menu at any time
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Exit();
        }

        //Update money display
        MoneyText.text = "" + SourceInventory.Money;

        //Update purchase count
        CountText.text = "" + Count;


    }

    public void ChangeCount(int amt)
    {
        SetCount(Count + amt);
    }

    public void ItemPressed()
    {
        SetCount(1);
    }

    public void SetCount(int NewCount)
    {

        int maxCount = -1;

        if (BuyMode)
        {

            var shopItem = TargetInventory.ItemList[CurrentItemIndex];

            // With 250 money and a price of 60 this gives 4; a stock of 3 then lowers it to 3.
            maxCount = Mathf.FloorToInt(SourceInventory.Money / shopItem.Item.Price);

            //0 is -1 == infinite for shop items
            if (shopItem.Count > 0)
            {
                maxCount = Mathf.Min(maxCount, shopItem.Count);
            }

            // If not even one item is affordable, maxCount is 0 and Count becomes 0.
            Count = Mathf.Clamp(NewCount, 0, maxCount);
            CostText.text = "" + (Count * shopItem.Item.Price);

        } else
        {
            var shopItem = SourceInventory.ItemList[CurrentItemIndex];
            maxCount = shopItem.Count;
            Count = Mathf.Clamp(NewCount, 0, maxCount);

            // The unit sell price is Price × SellRatio rounded down; price 60 with ratio 0.5 gives
            // 30, so Count 3 shows 90.
            CostText.text = "" + (Count * Mathf.FloorToInt(shopItem.Item.Price * shopItem.Item.SellRatio));
        }

    }



    public void Exit()
    {
        Time.timeScale = 1;
        // Destroy takes effect at the end of the frame, so the flag reset below still runs.
        Destroy(this.gameObject);

        GameManager.InShop = false;
    }


    public void TrasnactionButton()
    {

        if (BuyMode)
        {
            BuyItem();
        } else
        {
            SellItem();
        }

    }



    public void SetCurrent(int current)
    {
        CurrentItemIndex = current;
        // Count is reset to 1 and then clamped through SetCount, which also refreshes the cost
        // shown for the new item.
        Count = 1;
        ChangeCount(0);
    }


    public void SellItem()
    {

        var item = SourceInventory.ItemList[CurrentItemIndex];

        // Selling as many as held or more cuts Count to the held amount and removes the entry, so
        // money is paid only for what existed.
        if (item.Count > Count)
        {
            item.Count -= Count;
        }
        else
        {
            Count = item.Count;
            SourceInventory.ItemList.Remove(item);
        }

        TargetInventory.AddItem(new ItemInstance(item.Item, Count));
        SourceInventory.Money += Mathf.FloorToInt(item.Item.Price * item.Item.SellRatio) * Count;
    }

    public void BuyItem()
    {


        var item = TargetInventory.ItemList[CurrentItemIndex];

        // Affordability is checked with the Count before it may be lowered to the remaining stock
        // below.
        if (SourceInventory.Money >= item.Item.Price * Count)
        {


            // A stock of 0 or less counts as unlimited, so such entries are never decremented or
            // removed.
            if (item.Count > 0)
            {
                if (item.Count > Count)
                {
                    item.Count -= Count;
                }
                else
                {
                    Count = item.Count;
                    TargetInventory.ItemList.Remove(item);
                }
            }

            SourceInventory.AddItem(new ItemInstance(item.Item, Count));
            SourceInventory.Money -= item.Item.Price * Count;

        }


    }


    public void SwitchToBuy()
    {
        BuyMode = true;

        BuyPanel.gameObject.SetActive(true);
        SellPanel.gameObject.SetActive(false);

        // Relabels the single transaction button; TrasnactionButton reads BuyMode to pick BuyItem
        // or SellItem.
        TransactionButton.GetComponentInChildren<Text>().text = "Buy";
    }

    public void SwitchToSell()
    {
        BuyMode = false;

        BuyPanel.gameObject.SetActive(false);
        SellPanel.gameObject.SetActive(true);

        TransactionButton.GetComponentInChildren<Text>().text = "Sell";

    }
}
