using UnityEngine;

/// <summary>
/// A button that triggers its target once when it takes damage.
/// </summary>
public class ShootButton : ObjectBase
{
	public InteractiveObject target;

    public Color ChangeColor;

    public int MaterialIndex;

    /// <summary>
    /// Any damage triggers the target, tints the material, then removes this script so it fires
    /// only once.
    /// </summary>
    public override void TakeDamage(Damager source)
    {
        target.OnInteract();
        VisualObject.GetComponent<MeshRenderer>().materials[MaterialIndex].color = ChangeColor;
        Destroy(this);
    }
}
