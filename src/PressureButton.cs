/*
 * Acts as a floor switch. Any collider entering its trigger plays the push animation and forwards
 * one interaction to the target, and once nothing touches it for ResetTimer seconds the release
 * animation plays.
 */
using UnityEngine;

public class PressureButton : InteractiveButton
{
    public bool HasCollision;
    public string PushButton = "Push";
    public string ReleaseButton = "Release";
    public float ResetTimer = .5f;

    void OnTriggerEnter(Collider other)
    {
        if (HasCollision == false)
        {
            this.SetAnimation(PushButton);

            // HasCollision limits this to one call per press.
            OnInteract();
        }
        HasCollision = true;
    }

    void OnTriggerExit(Collider other)
    {
        HasCollision = false;

        ResetTimer = .5f;
    }

    void OnTriggerStay(Collider other)
    {
        // Keeps the flag raised each physics step, so when one of two overlapping colliders
        // leaves, the next step sets it again.
        HasCollision = true;
    }

    public override void ActionUpdate()
    {
        base.ActionUpdate();

        if (HasCollision == false)
        {
            // The release plays once, because the 0.5 s timer set on exit crosses zero only one
            // time.
            if (ResetTimer > 0)
            {
                ResetTimer -= Time.deltaTime;

                if (ResetTimer <= 0)
                {
                    this.SetAnimation(ReleaseButton);
                }
            }
        }
    }

    public override void OnInteract(Character character)
    {
        target.OnInteract(character);
    }

    public override void OnInteract()
    {
        target.OnInteract();
    }
}
