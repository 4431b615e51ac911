/*
 * A trigger or collision volume that damages and knocks back objects on damageLayers and ends its
 * owner when it meets destroyLayers. Each frame, Update may recompute KnockbackDirection from
 * Source's facing or its own, and counts Lifetime down. When Lifetime runs out, it sends stopPunch
 * for melee, marks ranOut, broadcasts Destruction to the parent and to itself, and destroys its
 * object. DeactivateOnHit disables the component after a hit, and the isActiveAndEnabled check
 * then blocks further hits.
 */
using UnityEngine;

public class DamageHitbox:Damager {
	public bool MatchKnockbackDirectionSource;	//If true, the object will calculate knockback for the player using the direction the attack spawned from the player
	public bool MatchKnockbackDirectionForward; //If true, the object will calculate the direction of knockback by using the forward transform direction
	public Transform destroyAnimation;
	public Transform SecondaryProjectile;
	public float HitSolidRumble;
	public bool InSolid;
	public float HitPause=0;
	public bool DeactivateOnHit;
	public Vector3 SourceOffset = Vector3.zero;
	public float KnockbackAmt = 30;
	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {

		// When both flags are set, the forward-based direction assigned next wins.
		if (MatchKnockbackDirectionSource){
			KnockbackDirection = Source.transform.forward*KnockbackAmt;
		}
		if (MatchKnockbackDirectionForward){
			KnockbackDirection = transform.forward*KnockbackAmt;
		}
		// A Lifetime of -1 or below never counts down.
		if (Lifetime>-1){
			Lifetime-=Time.deltaTime;
			if (Lifetime<0){
				if (melee){
					Source.SendMessage("stopPunch");
				}
				ranOut=true;
				if (transform.parent!=null){
					transform.parent.gameObject.BroadcastMessage("Destruction");
				}
				BroadcastMessage("Destruction");
				Destroy(gameObject);
			}
		}
	}
	public void hitTarget(){
		// The hitbox is removed unless it is melee and has not hit a wall.
		if (!melee||hitWall){
			Destroy(gameObject);
		}
	}
	
	public void OnTriggerEnter(Collider other){
		if (other.gameObject!=Source&&isActiveAndEnabled){
			// This tests the layer's bit in the mask. Layer 8, for example, checks 1<<8 = 256
			// against damageLayers.
			if ((1 << other.gameObject.layer & (int)damageLayers)!=0){
				if (DeactivateOnHit){enabled=false;}
				other.gameObject.SendMessage("TakeDamage",this);
				// Unless knockback follows Source's facing, the push points from the hitbox to the
				// struck object and is scaled to KnockbackAmt.
				if (!MatchKnockbackDirectionSource){
					other.gameObject.SendMessage("ApplyKnockback",(other.transform.position-transform.position).normalized*KnockbackAmt);
				}
				if (Source!=null){Source.SendMessage("Bash");}
				Camera.main.SendMessage("Freeze",HitPause);
				if (HitEffect!=null){
					// The effect spawns 2 units ahead of Source along its facing, or ahead of the
					// hitbox if Source is gone.
					Instantiate(HitEffect,transform.position+(Source!=null?Source.transform:transform).forward*2,Quaternion.identity);
				}
			}
			// A single contact can both damage and count as solid when its layer is in both masks.
			if ((1 << other.gameObject.layer & (int)destroyLayers)!=0){
				InSolid = true;
				if (transform.parent!=null){
					transform.parent.gameObject.BroadcastMessage("Destruction");
				}
				BroadcastMessage("Destruction");
				if (DeactivateOnHit){enabled=false;}
			}
		
		}		
	}
	
		public void OnCollisionEnter(Collision collision){
		if (collision.gameObject!=Source&&isActiveAndEnabled){
			if ((1 << collision.gameObject.layer & (int)damageLayers)!=0){
				collision.gameObject.SendMessage("TakeDamage",this);
				if (!MatchKnockbackDirectionSource){
					// Here the push uses only the x offset, so it is purely sideways, for example
					// 30 units along +x or -x. It is zero when both x positions match.
					collision.gameObject.SendMessage("ApplyKnockback",(new Vector3(collision.gameObject.transform.position.x,0,0)-new Vector3(transform.position.x,0,0)).normalized*KnockbackAmt);
				}
				Camera.main.SendMessage("Freeze",HitPause);
				if (DeactivateOnHit){enabled=false;}
				if (HitEffect!=null){
					Instantiate(HitEffect,collision.GetContact(0).point,Quaternion.identity);
				}
			}
			// Unlike the trigger path, this neither sets InSolid nor broadcasts Destruction on
			// this object. Only the parent is told.
			if ((1 << collision.gameObject.layer & (int)destroyLayers)!=0){
				if (transform.parent!=null){
					transform.parent.gameObject.BroadcastMessage("Destruction");
				}
				if (DeactivateOnHit){enabled=false;}
			}
		}

	}
	public void DisableHitbox(){
		enabled=false;
	}
}
