/// <summary>
/// A stack of one item kind in an inventory or a shop.
/// </summary>
[System.Serializable]
public class ItemInstance
{
    public ItemBase Item;
    public int Count = 1;

    public ItemInstance(ItemBase item) : this(item, 1)
    {
    }

    public ItemInstance(ItemBase item, int count)
    {
        Item = item;
        Count = count;
    }

    /// <summary>
    /// True when both are stacks of the same item.
    /// </summary>
    public bool Compare(ItemInstance other)
    {
        return other != null && Item == other.Item;
    }
}
