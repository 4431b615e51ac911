/*
 * Passes when the presence of any character in a cone ahead of the controller matches Val, so Val
 * false means the cone must be empty.
 */
using UnityEngine;

public class CheckInCone : Condition {

    /// <summary>
    /// Not an angle: GetCharactersInCone keeps characters whose dot product with forward exceeds 1
    /// - Angle, so 0.3 means about 45.6 degrees either side. Distance below is the search radius.
    /// </summary>
    public float Angle = 0.3f;
    public float Distance = 80;
    public LayerMask TargetLayers;
    public bool Val;

    public CheckInCone(LayerMask targetLayers, bool val) {
        Val = val;
        TargetLayers = targetLayers;
    }

    public CheckInCone(LayerMask targetLayers, float Angle, float Distance, bool val) {
        Val = val;
        this.Angle = Angle;
        this.Distance = Distance;
        TargetLayers = targetLayers;
    }

    public override bool Check() {
        if(controller.GetCharactersInCone(controller.transform.forward, Angle, Distance, TargetLayers).Count > 0 == Val) {
            return true;
        }

        return false;
    }

    public override void Reset() {
        base.Reset();
    }
}
