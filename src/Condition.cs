using UnityEngine;

public class Condition
{
    public AIController controller;

    /// <summary>
    /// Checks if the condition has been met.
    /// </summary>
    /// <returns><c>true</c>, if the condition is met<c>false</c> otherwise.</returns>
    public virtual bool Check()
    {
        return true;
    }

    public virtual void Reset()
    {

    }
}
