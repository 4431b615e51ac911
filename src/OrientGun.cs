using UnityEngine;

/// <summary>
/// Points the gun straight at the target on every tick. It never returns success, so a timer or a
/// parent has to end it.
/// </summary>
public class OrientGun : Action
{
    Transform gun;

    public OrientGun (Transform gun)
    {
        this.gun = gun;
    }

    protected override AIResult Run()
    {
        gun.LookAt (controller.target.transform.position);
        return AIResult.INPROGRESS;
    }
}
