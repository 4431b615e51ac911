/*
 * On the player entering, calls SetOutMysteriousPlace on the player and clears the global
 * InMysteriousPlace flag.
 */
using UnityEngine;

public class MysteriousOutTrigger : CenterPointTrigger {

    public override void Enter()
    {
        Player.instance.gameObject.SendMessage("SetOutMysteriousPlace");
        HallucinationManager.InMysteriousPlace = false;
    }
}
