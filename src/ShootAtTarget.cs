/*
 * Sends InitiateAttack with the target's transform to the controller's object and succeeds at
 * once.
 */
using UnityEngine;

public class ShootAtTarget : Action
{
    private Vector3 direction;

    protected override AIResult Run()
    {
        controller.SendMessage ("InitiateAttack", controller.target.transform);
        return AIResult.SUCCESS;
    }

}
