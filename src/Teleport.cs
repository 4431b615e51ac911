/*
 * Moves the controller to a random tagged point ahead of its target along z and succeeds in one
 * tick. SpawnAtPosition is called with the effect both before and after the move.
 */
using UnityEngine;
using System.Collections.Generic;
public class Teleport : Action
{
    private float direction;
    private Transform target;
    private float MinDistance;
    private float MaxDistance;
    private Transform Effect;
    private string TeleportTag;
    
    public Teleport (float MinDistance, float MaxDistance, Transform Effect, string Tag)
    {
        this.MinDistance = MinDistance;
        this.MaxDistance = MaxDistance;
        this.Effect = Effect;
        this.TeleportTag = Tag;
    }   

    protected override AIResult Initialize()
    {
        return base.Initialize();
    }

    protected override AIResult Run()
    {
        controller.SpawnAtPosition (Effect);
        controller.transform.position = FindTeleportPoint ();
        controller.SpawnAtPosition (Effect);
        return AIResult.SUCCESS;
    }

    Vector3 FindTeleportPoint ()
    {
        List<GameObject> objects = new List<GameObject>();
        GameObject[] teleportObjects = GameObject.FindGameObjectsWithTag (TeleportTag);
        foreach (GameObject g in teleportObjects) {
            // A point qualifies when its z lies strictly between the target's z plus MinDistance
            // and the target's z plus MaxDistance, and no collider on layer 9 is within 2 units; x
            // and y are not compared. Example: with the target at z 0 and a range of 5 to 20, a
            // point at z 12 qualifies and one at z 5 does not.
            if (g.transform.position.z > controller.target.transform.position.z + MinDistance) {
                if (g.transform.position.z < controller.target.transform.position.z + MaxDistance) {
                    if (Physics.OverlapSphere (g.transform.position, 2, 1<<9).Length == 0) {
                        objects.Add (g);
                    }
                }
            }
        }
        if (objects.Count > 0) {
            return objects [Random.Range (0, objects.Count)].transform.position;
        }
        // With no qualifying point the controller stays where it is, and both effects are still
        // spawned.
        return controller.transform.position;
    }

    protected override AIResult End()
    {
        return base.End();
    }
}
