using UnityEngine;

/// <summary>
/// A list of colours given as hex strings ("ff1a1a").
/// </summary>
public class Palette
{
    public Color[] list;

    public Palette(string[] hex)
    {
        list = new Color[hex.Length];
        for (int i = 0; i < hex.Length; i++)
        {
            list[i] = new Color(System.Convert.ToInt32(hex[i].Substring(0, 2), 16) / 255f,
                                System.Convert.ToInt32(hex[i].Substring(2, 2), 16) / 255f,
                                System.Convert.ToInt32(hex[i].Substring(4, 2), 16) / 255f, 1f);
        }
    }
}
