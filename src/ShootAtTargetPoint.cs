/*
 * Sends InitiateAttackLocation with the stored TargetPoint, which SetTargetLocation can fill, and
 * succeeds at once.
 */
using UnityEngine;

public class ShootAtTargetPoint : Action
{
    private Vector3 direction;

    protected override AIResult Run()
    {
        controller.SendMessage ("InitiateAttackLocation", controller.TargetPoint);
        return AIResult.SUCCESS;
    }

}
