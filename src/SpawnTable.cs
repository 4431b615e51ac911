using UnityEngine;

/// <summary>
/// Drops by chance: Chances[i] is the chance of Items[i]; what the chances leave over is the chance
/// of no drop.
/// </summary>
[System.Serializable]
public class SpawnTable
{
    public Transform[] Items;
    public float[] Chances;

    public Transform Roll()
    {
        float roll = Random.value;
        for (int i = 0; i < Items.Length; i++)
        {
            if (roll < Chances[i])
                return Items[i];
            roll -= Chances[i];
        }
        return null;
    }
}
