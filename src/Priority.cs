using UnityEngine;
/// <summary>
/// A priority is used to determine what behavior wil be used.
/// </summary>
public class Priority
{
    public AIController controller;

    public Priority(AIController controller)
    {
        this.controller = controller;
    }
    public virtual int Calculate ()
    {
        return 0;
    }
}
