/*
 * Draws a continuous beam from locationSource and damages what it touches every frame once the
 * telegraph delay has passed. In LateUpdate it casts two rays along Trajectory or along the
 * source's forward, one against damageLayers and one against destroyLayers. The line and endSphere
 * end at the damage hit if it is nearer, otherwise at the wall, and otherwise at full Range. The
 * beam is hidden while the game is paused and removed when Source is gone.
 */
using UnityEngine;

public class DamageBeam:Damager {
	public Transform HitAnimation;
	public Transform source;
	public float LineWidth=1;
	public Transform startSphere;
	public Transform endSphere;
	public float TelegraphTime; //Warning before you get hurt
	public Transform ParticleEffect;
	public float WidthOscilationMag;
	public float WidthOscilationRate;
	/// <summary>
	/// This is the phase of the width oscillation. It is wrapped back by 1 whenever it passes 1.
	/// </summary>
	private float WOCounter;
	private float DefaultWidth;
	public bool UseTrajectory;
	// Use this for initialization
	void Start () {
		// The inspector width is kept as the base that the oscillation swings around.
		DefaultWidth =LineWidth;
	}
	void LateUpdate(){
		
		if (!GameManager.Paused()){
			GetComponent<LineRenderer>().enabled = true;
			if (Source == null){Destroy(gameObject);}else{
				// A Lifetime of zero or below never counts down, so such a beam lasts until Source
				// is gone.
				if (Lifetime>0){
					Lifetime-=Time.deltaTime;
					if (Lifetime<=0){
						Destroy(gameObject);
					}
				}
				WOCounter+=Time.deltaTime*WidthOscilationRate;
				if (WOCounter>1){WOCounter--;}
				// The sine adds at most ±1 unit to the base width. WidthOscilationMag multiplies
				// the phase, so a value of 2 gives two full swings per counter cycle.
				LineWidth = DefaultWidth + Mathf.Sin(WOCounter*WidthOscilationMag*Mathf.PI*2);
				RaycastHit hit = new RaycastHit();
				RaycastHit wall= new RaycastHit();
				if (UseTrajectory){
					Physics.Raycast(locationSource.transform.position,Trajectory,out hit, Range, damageLayers.value);
					Physics.Raycast(locationSource.transform.position,Trajectory,out wall, Range, destroyLayers.value);
				}else{
					Physics.Raycast(locationSource.transform.position,locationSource.transform.forward,out hit, Range, damageLayers.value);
					Physics.Raycast(locationSource.transform.position,locationSource.transform.forward,out wall, Range, destroyLayers.value);
				}
				LineRenderer line = GetComponent<LineRenderer>();
				line.SetPosition(0,locationSource.transform.position);
				bool done = false;
				if (hit.collider!=null){
					if (wall.collider==null||hit.distance<wall.distance){
						line.SetPosition (1,hit.point);
						endSphere.position = hit.point;
						// Damage is sent on every frame the beam touches a target, but not during
						// the telegraph and never to Source.
						if (TelegraphTime<=0 && hit.collider.gameObject != Source){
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
						// Wall effects are skipped while time is stopped.
						if (Time.timeScale>0){
							
							if (HitAnimation!=null){
								Instantiate(HitAnimation,wall.point,transform.rotation);
							}
							Instantiate(ParticleEffect,wall.point,Quaternion.identity);
						}
						line.SetPosition (1,wall.point);
						endSphere.position = wall.point;
					}else{
						
						// When nothing is hit, the beam extends its full Range along its
						// direction.
						line.SetPosition (1,locationSource.transform.position+(UseTrajectory?Trajectory.normalized:locationSource.forward)*(Range));
						endSphere.position = locationSource.transform.position+(UseTrajectory?Trajectory.normalized:locationSource.forward)*(Range);
					}
				}
				startSphere.position=locationSource.position;
				// During the telegraph the beam is drawn at a tenth of its width as a warning.
				if (TelegraphTime>0){
					line.startWidth=LineWidth*.1f;
					line.endWidth=LineWidth*.1f;
					TelegraphTime-=Time.deltaTime;
				}else{
					line.startWidth=LineWidth;
					line.endWidth=LineWidth;
				}
			}
		}else if (GameManager.Paused()){
			GetComponent<LineRenderer>().enabled = false;	
		}
		
	
	}
}
