/*
 * Stays in progress while the Character's WalkMovement has any nonzero length and succeeds once it
 * is exactly zero; Timer is not used.
 */
using UnityEngine;

public class WaitUntilStopped : Action
{
    private float direction;

    private Transform target;


    public WaitUntilStopped ()
    {
  
    }

    protected override AIResult Initialize()
    {
        return base.Initialize();
    }

    protected override AIResult Run()
    {
        // Requires a Character on the controller's object.
        Character character = controller.gameObject.GetComponent<Character> ();
        if (character.WalkMovement.magnitude > 0) {
            return AIResult.INPROGRESS;
        } else {
            return AIResult.SUCCESS;
        }
    }

    protected override AIResult End()
    {
        return base.End();
    }


}
