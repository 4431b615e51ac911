/*
 * Rotates the gun toward the controller's target by at most Speed times the frame time, in
 * radians, each tick; Run always reports in progress.
 */
using UnityEngine;

public class TurnGunTowards : Action
{
    private Vector3 direction;

    Transform gun;
    float Speed = 0;

    public TurnGunTowards (Transform gun, float Speed)
    {
        this.gun = gun;
        this.Speed = Speed;
    }

    protected override AIResult Run()
    {
        Vector3 currDir = gun.forward;
        gun.LookAt (gun.transform.position + Vector3.RotateTowards (currDir, (controller.target.transform.position - gun.transform.position).normalized, Speed * Time.deltaTime, 0));
        return AIResult.INPROGRESS;

    }

}
