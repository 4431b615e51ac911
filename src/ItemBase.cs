/*
 * Describes one item kind as a ScriptableObject: its price, stacking flag, sell ratio and a list
 * of typed properties. HasProperty scans that list and returns at the first match.
 * GenerateDescription builds one line for the name, one per property and a final price line.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An item kind, as listed in ItemDB; ItemID is its index there.
/// </summary>
public class ItemBase : ScriptableObject
{
    public string Name = string.Empty;
    public int ItemID;
    public Sprite Icon;
    public bool CanStack;
    public ItemType Type;
    public int Price;
    public float SellRatio = 0.5f;
    public List<ItemProperty> Properties = new List<ItemProperty>();

    public bool HasProperty(ItemPropertyType type)
    {
        foreach (ItemProperty p in Properties)
        {
            if (p.Type == type)
                return true;
        }
        return false;
    }

    public string GenerateDescription()
    {
        string desc = Name + "\n";
        foreach (ItemProperty p in Properties)
        {
            desc += p.Type + ": " + p.Value;
            // A duration of 10 adds " (10s)"; a duration of zero or less adds nothing.
            if (p.Duration > 0)
                desc += " (" + p.Duration + "s)";
            desc += "\n";
        }
        desc += "Price: " + Price;
        return desc;
    }
}
