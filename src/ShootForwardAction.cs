/*
 * Sends InitiateAttack with the controller's forward vector instead of a transform and succeeds at
 * once.
 */
using UnityEngine;

public class ShootForwardAction : Action
{
    private Vector3 direction;

    protected override AIResult Run()
    {
        controller.SendMessage ("InitiateAttack", controller.transform.forward);
        return AIResult.SUCCESS;
    }

}
