/*
 * On the player entering, sends ResetPosition's position to the player's SetInMysteriousPlace
 * handler and sets the global InMysteriousPlace flag.
 */
using UnityEngine;

public class MysteriousInTrigger : CenterPointTrigger {

    public Transform ResetPosition;
    public override void Enter()
    {
        base.Enter();
        Player.instance.gameObject.SendMessage("SetInMysteriousPlace", ResetPosition.transform.position);
        HallucinationManager.InMysteriousPlace = true;
    }

    public void SetResetPosition(Transform p)
    {
        ResetPosition = p;
    }
}
