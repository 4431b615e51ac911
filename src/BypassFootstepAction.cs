using UnityEngine;

/// <summary>
/// Turns the character's footstep sounds off (true) or back on (false) in one tick, for jumps and
/// other airborne moves.
/// </summary>
public class BypassFootstepAction : Action
{
    private bool bypass;

    public BypassFootstepAction (bool bypass)
    {
        this.bypass = bypass;
    }

    protected override AIResult Run()
    {
        controller.character.bypassFootsteps = bypass;
        return AIResult.SUCCESS;
    }
}
