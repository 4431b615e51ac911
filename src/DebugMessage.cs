using UnityEngine;

/// <summary>
/// Writes a message to the log and succeeds in the same tick; used to trace a tree while tuning it.
/// </summary>
public class DebugMessage : Action
{
    private string message;

    public DebugMessage (string message)
    {
        this.message = message;
    }

    protected override AIResult Run()
    {
        Debug.Log (message);
        return AIResult.SUCCESS;
    }
}
