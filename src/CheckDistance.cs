/*
 * Condition that passes when the distance between the controller's character and its current
 * target lies within an inclusive range, where -1 switches either bound off.
 */
using UnityEngine;

public class CheckDistance : Condition {

    private Transform target;
    private float minDistance = -1;
    private float maxDistance = -1;

    public CheckDistance(float minDistance, float maxDistance) {
        this.minDistance = minDistance;
        this.maxDistance = maxDistance;
    }

    /// <summary>
    /// Reads controller.target on every check, so a target changed by PickTarget applies at once.
    /// With bounds 10 and 50, distances 30 and 50 pass while 5 and 60 fail.
    /// </summary>
    public override bool Check() {
        target = controller.target.transform;

        if (minDistance != -1) {
            if ((controller.character.transform.position - target.position).magnitude < minDistance) {
                return false;
            }
        }
        

        if(maxDistance != -1) {
            if ((controller.character.transform.position - target.position).magnitude > maxDistance) {
                return false;
            }
        }

        return true;
    }

    public override void Reset() {
        base.Reset();
    }
}
