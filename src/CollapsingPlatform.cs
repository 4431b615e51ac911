/*
 * Turns a platform into a timed collapse: while a character with gravity stands in its trigger,
 * the platform steps through CollapseLevels texture stages, shaking at each one, then hides its
 * visual object and brings it back after a fixed delay. The trigger callbacks only raise or clear
 * HasCollision, and ActionUpdate does all the counting, so the collapse pauses rather than
 * restarts when the character steps off.
 */
using UnityEngine;

public class CollapsingPlatform : InteractiveButton
{
    public bool HasCollision;
    public string PushButton = "Push";
    public string ReleaseButton = "Release";
    public float ResetTimer = .5f;
    /// <summary>
    /// Current collapse stage, also used to index TexturePositions, so that array needs an entry
    /// for every stage from 0 up to CollapseLevels - 1.
    /// </summary>
    private int CollapseIndex;
    public Vector2[] TexturePositions;

    public float ShakeAmt;
    public int CollapseLevels = 4;
    public float CollapseTime = .25f;
    /// <summary>
    /// A positive value counts down to the platform reappearing; -1 leaves it idle until the
    /// platform has collapsed.
    /// </summary>
    public float ReappearTimer = -1;

    private float CollapseTimer;

    public Renderer MainRenderer;

    private Material ObjectMaterial;

    public override void Start()
    {
        base.Start();

        CollapseTimer = CollapseTime;
        ObjectMaterial = MainRenderer.material;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only characters with gravity count; any other collider in the trigger is ignored.
        if (other.GetComponent<Character>() != null)
        {
            if (other.GetComponent<Character>().hasGravity == false)
                return;
        }
        else
        {
            return;
        }

        if (HasCollision == false)
        {
            this.SetAnimation(PushButton);
        }
        HasCollision = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Character>() != null)
            HasCollision = false;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.GetComponent<Character>() != null)
        {
            if (other.GetComponent<Character>().hasGravity == false)
                return;
        }
        else
        {
            return;
        }

        if (HasCollision == false)
        {
            this.SetAnimation(PushButton);
        }
        HasCollision = true;
    }

    public override void ActionUpdate()
    {
        base.ActionUpdate();

        if (HasCollision)
        {
            if (VisualObject.gameObject.activeInHierarchy)
            {
                CollapseTimer -= Time.deltaTime;

                if (CollapseTimer <= 0)
                {
                    // With CollapseTime 0.25 and CollapseLevels 4, stages 1, 2 and 3 show after
                    // 0.25, 0.5 and 0.75 s of contact, and at 1.0 s the index reaches 4 and the
                    // platform disappears.
                    CollapseIndex++;

                    if (CollapseIndex >= CollapseLevels)
                    {
                        if (DeathEffect != null)
                            Instantiate(DeathEffect, transform.position + GetCenterOffset(), Quaternion.identity);
                        VisualObject.gameObject.SetActive(false);
                        // Starts the four-second countdown handled further down.
                        ReappearTimer = 4;
                    }
                    else
                    {
                        ObjectMaterial.mainTextureOffset = TexturePositions[CollapseIndex];

                        SendMessage("Shake", ShakeAmt);
                        CollapseTimer = CollapseTime;
                    }
                }
            }
        }

        if (ReappearTimer > 0)
        {
            ReappearTimer -= Time.deltaTime;

            if(ReappearTimer <= 0)
            {
                VisualObject.gameObject.SetActive(true);
                // Reappearing restores stage 0 and a full step time, so the next collapse starts
                // from the beginning.
                CollapseIndex = 0;

                CollapseTimer = CollapseTime;
                ObjectMaterial.mainTextureOffset = TexturePositions[CollapseIndex];
            }
        }
    }
}
