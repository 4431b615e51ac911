/*
 * Performs a single instant hitscan along Trajectory when it starts. It casts up to 10 units
 * against damageLayers and destroyLayers, damages the damage hit unless a solid wall is closer,
 * and sets the LineRenderer endpoints. It then removes this component and leaves the drawn line on
 * its object. Source is told to ignore raycasts during the cast and to stop afterward.
 */
using UnityEngine;

public class DamageLine:Damager {
	public Transform HitAnimation;
	
	// Use this for initialization
	void Start () {
		if (Source!=null){
			Source.SendMessage("ignoreRaycast");
		}
		RaycastHit hit = new RaycastHit();
		
		Physics.Raycast(transform.position,Trajectory.normalized,out hit, 10, damageLayers.value);
		RaycastHit wall= new RaycastHit();
		Physics.Raycast(transform.position,Trajectory.normalized,out wall, 10, destroyLayers.value);
			LineRenderer line = GetComponent<LineRenderer>();
			line.SetPosition(0,transform.position);
			bool done = false;
			if (hit.collider!=null){
				if (wall.collider==null||hit.distance<wall.distance){
					line.SetPosition (1,hit.point);
					if (hit.collider.gameObject != Source){
						hit.collider.gameObject.SendMessage("TakeDamage",this);
					}
					if (HitAnimation!=null){
						Instantiate(HitAnimation,hit.point,transform.rotation);
					}
					if (Source!=null){
						Source.SendMessage("stopIgnoreRaycast");
					}
					done = true;
				}
			}
			if (!done){
				if (wall.collider!=null){
					if (HitAnimation!=null){
						Instantiate(HitAnimation,wall.point,transform.rotation);
					}
					line.SetPosition (1,wall.point);
					
				}else{
					
					// When nothing is hit, the line's length is Lifetime rather than the 10-unit
					// cast distance.
					line.SetPosition (1,transform.position+Trajectory.normalized*Lifetime);

				}
			}
		if (Source!=null){
			Source.SendMessage("stopIgnoreRaycast");
		}
		// Only the component is removed; the GameObject and its line stay.
		Destroy (this);	

	}
	
	// Update is called once per frame
	void Update () {

	}
}
