using UnityEngine;

/// <summary>
/// Class that defines when a character interacts with this object. Inherits from objectbase
/// </summary>
public class InteractiveObject : ObjectBase
{
    /// <summary>
    /// Base for things a Character can use, hit or touch.
    /// </summary>
    public string hoverText;

    public LayerMask ActivationCollision;

    public bool active;

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// When this body is interacted with by a character.
    /// </summary>
    /// <param name="character"> Character that wants to interact with this body</param>
    public virtual void OnInteract(Character character)
    {
        OnInteract();
    }

    public virtual void OnInteract()
    {

    }

    public virtual void OnDestroy()
    {

    }

    /// <summary>
    /// When hit by a projectile from another body.
    /// </summary>
    /// <param name="hitSource"> Character that hit this object</param>
    public virtual void OnProjectileHit(GameObject hitSource)
    {

    }

    /// <summary>
    /// By default touching acts just like an interaction.
    /// </summary>
    public virtual void OnColliding(Transform other)
    {
        OnInteract();
    }

    public void SetPersistantObject(bool state)
    {
        if (gameObject.GetComponent<PersistantObject>() != null)
        {
            // Persistent state uses flag slot 0 only.
            gameObject.GetComponent<PersistantObject>().SetFlag(0, state);
        }
    }

    public FLAGSTATE GetPersistantObject()
    {
        if (gameObject.GetComponent<PersistantObject>() != null)
        {
            return gameObject.GetComponent<PersistantObject>().GetFlag(0);
        }

        // Without a PersistantObject the state reads as DEFAULT, so doors start closed.
        return FLAGSTATE.DEFAULT;
    }

    public void OnTriggerStay(Collider other)
    {
        // Turns the layer number into one bit, e.g. layer 3 gives 8, to test against the mask.
        int RequiredLayerMask = 1 << other.gameObject.layer;

        if ((RequiredLayerMask & ActivationCollision) != 0)
        {
            OnColliding(other.transform);
        }
    }
}
