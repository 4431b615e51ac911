using UnityEngine;

/// <summary>
/// A value that runs between zero and its base value, such as health, energy or a timer.
/// </summary>
[System.Serializable]
public class Meter : Stat
{
    public float currentValue;

    /// <summary>
    /// Starts full.
    /// </summary>
    public Meter(float baseValue) : this(baseValue, baseValue)
    {
    }

    public Meter(float baseValue, float currentValue)
    {
        this.baseValue = baseValue;
        this.currentValue = currentValue;
    }

    /// <summary>
    /// Raises the value, never past the base value; a negative amount lowers it.
    /// </summary>
    public void increase(float amount)
    {
        currentValue = Mathf.Min(currentValue + amount, baseValue);
    }

    public void decrease(float amount)
    {
        currentValue -= amount;
    }

    public bool full()
    {
        return currentValue >= baseValue;
    }

    public bool empty()
    {
        return currentValue <= 0;
    }

    public void setToMax()
    {
        currentValue = baseValue;
    }

    public float getRatio()
    {
        return currentValue / baseValue;
    }
}
