/*
 * Waits while the AttackPattern on the controller's object reports an attack in progress, then
 * succeeds; Run replaces Action's countdown, so Timer plays no part.
 */
using UnityEngine;

public class WaitUntilDoneAttacking : Action
{
    private float direction;

    private Transform target;


    public WaitUntilDoneAttacking ()
    {

    }

    protected override AIResult Initialize()
    {
        return base.Initialize();
    }

    protected override AIResult Run()
    {
        Character character = controller.gameObject.GetComponent<Character> ();
        // Both a Character and an AttackPattern must be on the controller's object.
        if (character.GetComponent<AttackPattern>().AttackInProgress()) {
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
