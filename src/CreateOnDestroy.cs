/*
 * Spawns the prefab at this object's position before the usual destruction runs.
 */
using UnityEngine;

public class CreateOnDestroy : InteractiveObject
{
	public Transform prefab;

	public override void Destruction ()
	{
		Instantiate (prefab, transform.position, Quaternion.identity);
		
		base.Destruction();
	}
}
