using UnityEngine;

/// <summary>
/// Works out how steeply the enemy must aim to hit the controller's TargetPoint and hands it to the
/// character's animator as "AimRatio": -1 straight down, 0 level, 1 straight up. It runs after
/// SetTargetLocation, which stores the point.
/// </summary>
public class SetAimRatio : Action
{
    protected override AIResult Run()
    {
        // Measured from the enemy's centre, the same point its line of sight starts from.
        Vector3 aim = controller.TargetPoint - (controller.transform.position + controller.character.GetCenterOffset ());
        controller.character.SetAnimationData ("AimRatio", aim.normalized.y);
        return AIResult.SUCCESS;
    }
}
