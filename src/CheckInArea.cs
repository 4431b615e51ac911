/*
 * Passes while the target's z lies strictly between the controller's AOIForward and AOIBack, the
 * bounds computed in AIController.Start. Bounds of 13 and 24 accept z 20 but not 13.
 */
using UnityEngine;

public class CheckInArea : Condition {

    private float minDistance = -1;
    private float maxDistance = -1;

    public CheckInArea() {
        
    }

    public override bool Check() {

        if((controller.target.transform.position.z > controller.AOIForward)) {
            if ((controller.target.transform.position.z < controller.AOIBack)) {
                return true;
            }  
        }
      

        return false;
    }

    public override void Reset() {
        base.Reset();
    }
}
