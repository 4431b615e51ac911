/*
 * Calls Scrape on the controller's character every tick while the Character's WalkMovement is
 * nonzero, and succeeds on the first tick it is zero; the inherited Timer is never consulted.
 */
using UnityEngine;

public class ScrapeUntilStopped : Action
{
    private float direction;

    protected override AIResult Initialize()
    {
        return base.Initialize();
    }

    protected override AIResult Run()
    {
        Character character = controller.gameObject.GetComponent<Character> ();
        if (character.WalkMovement.magnitude > 0) {
            controller.character.Scrape ();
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
