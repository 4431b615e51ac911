using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every item kind of the game; an item's ItemID is its index in list.
/// </summary>
public class ItemDB : MonoBehaviour
{
    public static ItemDB instance;

    public List<ItemBase> list = new List<ItemBase>();

    void Awake()
    {
        instance = this;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
                list[i].ItemID = i;
        }
    }
}
