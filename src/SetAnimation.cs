using UnityEngine;

/// <summary>
/// Plays an animation through the character when the action starts, then holds until the timer
/// runs out so the animation can play before the next step.
/// </summary>
public class SetAnimation : Action
{
    private string AnimName;

    public SetAnimation (float time, string name)
    {
        this.Timer = new Meter (time);
        this.AnimName = name;
    }

    protected override AIResult Initialize()
    {
        // Played only on start, not on every tick of the timer.
        controller.character.SetAnimation (AnimName);
        return base.Initialize ();
    }
}
