/*
 * Reports success on its first tick, so a sequence passes straight to the next child.
 */
using UnityEngine;

public class StraightenGun : Action
{
    private Vector3 direction;

    private Transform gun;

    public StraightenGun(Transform gun)
    {
        this.gun = gun;
    }

    protected override AIResult Run()
    {
        return AIResult.SUCCESS;
    }

}
