/*
 * Moves a projectile by Trajectory each frame and resolves whatever lies within that frame's
 * travel. Update first bends Trajectory by homing toward Player.instance, by Gravity and by
 * Acceleration. It then sphere-casts against damageLayers and ray-casts against destroyLayers and
 * InvulnerableLayers, giving precedence to a nearer damage hit, then to destroy walls, then to
 * invulnerable walls. Lifetime counts down while it is above -1. The public setters let a spawner
 * configure homing, explosion size, bounces and damage-based size.
 */
using UnityEngine;

public class Projectile : Damager {
	public Transform VisualObject;
	public LayerMask InvulnerableLayers;
	public float HomingAngleRange;
	public float HomingRange;
	public float HomingSpeed;
	public float BounceAmt;
	public float ChainRange;
	public float ExplosionSize;
	public Transform explosion;
	public ParticleSystem particles;
	public Transform destroyAnimation;
	public Transform Richochette;
	public int RicochetteAmt=4;
	public float Acceleration;
	public float Gravity;
	public float Thickness=.7f;
	// Use this for initialization
	public void Start () {
		// Without an assigned visual, the object itself is aimed.
		if (VisualObject==null){VisualObject = transform;}
		VisualObject.LookAt(transform.position+Trajectory);
		
		
	}
	
	public void Update () {
		if (HomingSpeed>0){
			Transform t = Player.instance;
			if (t!=null){
				
			Vector3 position = t.position;
			if (t.gameObject.GetComponent<CharacterController>()!=null){
				// This aims at the controller's center rather than its pivot.
				position = t.position+t.GetComponent<CharacterController>().center;
			
			}
			
				VisualObject.transform.rotation = Quaternion.RotateTowards(VisualObject.transform.rotation, Quaternion.LookRotation(position-transform.position, transform.up),HomingSpeed*Time.deltaTime);
				// Homing only rotates the shot; speed is kept by applying the old magnitude to the
				// new facing.
				Trajectory = VisualObject.transform.forward*Trajectory.magnitude;
			}
		}
		if (Gravity!=0){
			Trajectory +=new Vector3(0,Gravity*Time.deltaTime,0);
		}
		if (Acceleration!=0){
			float speed =Trajectory.magnitude;
			// Speed never drops below zero. A speed of 2 with Acceleration -10 over .5 seconds
			// becomes 0, not -3.
			speed = Mathf.Max(0,speed+Acceleration*Time.deltaTime);
			Trajectory = Trajectory.normalized*speed;
		}
		
		RaycastHit hit = new RaycastHit();
		// The cast reaches only as far as this frame's travel. Thickness widens the damage test
		// but not the wall tests.
		Physics.SphereCast(transform.position,Thickness,Trajectory,out hit, Trajectory.magnitude*Time.deltaTime,damageLayers.value);
		
			RaycastHit invulnerableWall= new RaycastHit();
			Physics.Raycast(transform.position,Trajectory.normalized,out invulnerableWall, Trajectory.magnitude*Time.deltaTime, InvulnerableLayers.value);
			RaycastHit destroyWall= new RaycastHit();
			Physics.Raycast(transform.position,Trajectory.normalized,out destroyWall, Trajectory.magnitude*Time.deltaTime, destroyLayers.value);
			bool hitHandled = false;
			if (hit.collider!=null){
				// A damage hit wins only if it is nearer than both a destroy-layer wall and an
				// invulnerable-layer wall.
				if (destroyWall.collider==null||hit.distance<destroyWall.distance){
					if (invulnerableWall.collider==null||hit.distance<invulnerableWall.distance){
						if (hit.collider.gameObject != Source){
							hit.collider.gameObject.BroadcastMessage("TakeDamage",this);
							if (HitEffect!=null){
								Instantiate(HitEffect,hit.point,Quaternion.identity).parent=hit.collider.transform;
							}
						}
						// Bounces are spent only while the projectile is further along z than the
						// player.
						if (BounceAmt>0&&transform.position.z>Player.instance.transform.position.z){
							// This is a reflection, v + n·(−n·v)·2. With v = (0,0,10) and normal
							// (0,0,−1), it gives (0,0,−10).
							Trajectory =Trajectory + hit.normal*Vector3.Dot(-hit.normal,Trajectory)*2;
							if (ExplosionSize>0){
								Transform trans =Instantiate(explosion,transform.position,Quaternion.identity);
								// The explosion's scale is ExplosionSize times 10.
								trans.localScale=new Vector3(ExplosionSize,ExplosionSize,ExplosionSize)*10;
							}
							BounceAmt--;
						}else{
							DisconnectParticles();
							Destroy(gameObject);
						}
						hitHandled = true;
					}
				}
			}
			if (!hitHandled){
			if (destroyWall.collider!=null){
				if (particles!=null){
					particles.transform.parent=null;
				}
				if (destroyAnimation!=null){
					Instantiate(destroyAnimation,destroyWall.point,transform.rotation);
				}
				
				if (BounceAmt>0&&transform.position.z>Player.instance.transform.position.z){
						Trajectory =Trajectory + destroyWall.normal*Vector3.Dot(-destroyWall.normal,Trajectory)*2;
						if (ExplosionSize>0){
								Transform trans =Instantiate(explosion,transform.position,Quaternion.identity);
								trans.localScale=new Vector3(ExplosionSize,ExplosionSize,ExplosionSize)*10;
							}
						BounceAmt--;
					}else{
					DisconnectParticles();
					Destroy(gameObject);
					}
			}else if (invulnerableWall.collider!=null){
				// Invulnerable walls never allow a bounce. The shot is removed, optionally
				// spraying RicochetteAmt shards first.
				if (Richochette!=null){

					for (int i = 0; i < RicochetteAmt; i++){
						Projectile p = Instantiate(Richochette,invulnerableWall.point,Quaternion.identity).GetComponent<Projectile>();
						// Each shard flies back at a third of the speed, with each axis jittered
						// by up to a sixth of that axis. A velocity of (0,0,30) gives a shard z
						// between −15 and −5.
						p.setTrajectory(-Trajectory/3+new Vector3(Random.Range(-Trajectory.x/6,Trajectory.x/6),Random.Range(-Trajectory.y/6,Trajectory.y/6),Random.Range(-Trajectory.z/6,Trajectory.z/6)));
					}
				}
				DisconnectParticles();
				Destroy(gameObject);
				
			}
			}
			
		transform.position+= Trajectory*Time.deltaTime;
		VisualObject.LookAt(transform.position+Trajectory);
		if (Lifetime>-1){
			Lifetime-=Time.deltaTime;
			// Once below zero the shot ends, and melee shots first tell Source to stop the punch.
			if (Lifetime<0){
				if (melee){
					Source.SendMessage("stopPunch");
				}
				ranOut=true;
				
					Destroy(gameObject);
			}
		}
	}
	
	/// <summary>
	/// homingInfo.x sets HomingRange, and .y sets the turn rate in degrees per second.
	/// </summary>
	public void setHoming(Vector2 homingInfo){
		HomingRange = homingInfo.x;
		HomingSpeed = homingInfo.y;
	}
	
	public void setExplosion(int explosionAmt){
		ExplosionSize=explosionAmt;
	}
	public void setBounce(int bounceAmt){
		BounceAmt=bounceAmt;
	}
	public void OnDestroy(){
	}
	
	public override void setDamage(float dmg){
		base.setDamage(dmg);
		// Size tracks damage: damage 1.5 scales the object to 3 and sets the trail's start width
		// to 1.5.
		transform.localScale = new Vector3(dmg*2,dmg*2,dmg*2);
		gameObject.GetComponent<TrailRenderer>().startWidth=dmg;
	}
	
	public void DisconnectParticles(){
		if (particles!=null){
			
			particles.transform.parent=null;
			particles.Stop();
			// The stopped particles stay in the scene and get a Temporary component with time set
			// to 1.
			Temporary t = particles.gameObject.AddComponent<Temporary>();
			t.time = 1;
		}
	}
	
	public void hitTarget(){
		// The projectile is removed unless it is melee and has not hit a wall.
		if (!melee||hitWall){
			Destroy(gameObject);
		}
	}
	
}
