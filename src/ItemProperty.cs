/// <summary>
/// One effect of an item, applied by Character.ApplyItemProperty.
/// </summary>
[System.Serializable]
public class ItemProperty
{
    /// <summary>
    /// Type selects the effect; Value and Duration are plain floats with no range enforced here.
    /// </summary>
    public ItemPropertyType Type;
    public float Value;
    public float Duration;
}
