/*
 * Opens a door once flag 0 of its own PersistantObject is TRUE. Without OpenWhenNear the door
 * stays open whenever the flag is set, checked at start and every frame. With OpenWhenNear a
 * player trigger zone opens it on entry and shuts it on exit, re-enabling the blocking collider on
 * CollisionObject. Opened makes each open or close sound play once per transition.
 */
using UnityEngine;

/// <summary>
/// Each value's integer is used as an index into GameManager.flags (16 entries), so new values must
/// stay below 16.
/// </summary>
public enum GlobalFlag{Boss1Activation,Boss1Defeated,Boss2Activation,Boss2Defeated,Boss3Activation,Boss3Defeated,BossHallway,NONE}

public class ButtonUnlockDoor : InteractiveObject {
	
	public GlobalFlag[] ActivateFlags;
	public GlobalFlag[] DeactivateFlags;

	public string OpenAnimation;
	
	public string CloseAnimation;
	
	public AudioClip OpenSound;
	public AudioClip CloseSound;

	public bool OpenWhenNear = false;

	public Transform CollisionObject;

	public PersistantObject PO;

	public bool PlayerInZone = false;

	public bool Opened = false;

	public override void Start()
	{
		// PO is taken from this GameObject, which replaces any value assigned in the inspector.
		PO = GetComponent<PersistantObject> ();
		if (!OpenWhenNear) {
				if(GetActiveState())
				{
				
				
					CollisionObject.gameObject.GetComponent<Collider> ().enabled=false;
					gameObject.GetComponentInChildren<Animator>().Play(OpenAnimation);

				}
		}
	}


	public override void OnInteract(Character character)
	{

		// PlayerInZone is set only by the trigger handlers below, and they run only when
		// OpenWhenNear is on.
		if (PlayerInZone) {

				if (GetActiveState ()) {
						CollisionObject.gameObject.GetComponent<Collider> ().enabled = false;
						gameObject.GetComponentInChildren<Animator> ().Play (OpenAnimation);

						if (!Opened && OpenSound != null) {
								GetComponent<AudioSource> ().PlayOneShot (OpenSound);
								Opened = true;
						}
				}
		}
	}
	
	
	public override void Update()
	{
		
		
		
		if (!OpenWhenNear) {
			if(GetActiveState())
			{
				CollisionObject.gameObject.GetComponent<Collider> ().enabled = false;
				gameObject.GetComponentInChildren<Animator>().Play(OpenAnimation);
				
			}
		}

		if (PlayerInZone) {
			if(GetActiveState())
			{

				
				CollisionObject.gameObject.GetComponent<Collider> ().enabled = false;
				
				// On this path the animation plays only together with the sound. A door with no
				// OpenSound stops blocking but does not animate here.
				if(!Opened && OpenSound!=null)
				{
					gameObject.GetComponentInChildren<Animator>().Play(OpenAnimation);
					
					GetComponent<AudioSource>().PlayOneShot(OpenSound);
					Opened=true;
				}
				
			}
		}
		
	}

	void OnTriggerEnter(Collider other)
	{
		if(OpenWhenNear)
		{
		if(other.tag=="Player")
		{
			PlayerInZone = true;
			if(GetActiveState())
			{
				CollisionObject.gameObject.GetComponent<Collider> ().enabled = false;
				gameObject.GetComponentInChildren<Animator>().Play(OpenAnimation);
			
				if(!Opened && OpenSound!=null)
				{
									
					GetComponent<AudioSource>().PlayOneShot(OpenSound);
					Opened=true;
				}
				
			}
		}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(OpenWhenNear)
		{
		if (other.tag == "Player") {
						PlayerInZone = false;
			if(GetActiveState())
			{
								CollisionObject.gameObject.GetComponent<Collider> ().enabled = true;
								gameObject.GetComponentInChildren<Animator>().Play(CloseAnimation);
				// Opened is reset only when a CloseSound is assigned, so without one the door will
				// not play its open sound again on the next entry.
				if(Opened && CloseSound!=null)
				{
					GetComponent<AudioSource>().PlayOneShot(CloseSound);
				Opened=false;
				}

			}
				}
		}
	}

	/// <summary>
	/// Only TRUE unlocks. DEFAULT, meaning no saved record for this object, counts as locked.
	/// </summary>
	public bool GetActiveState()
	{
		return PO.GetFlag (0) == FLAGSTATE.TRUE;
	}
}
