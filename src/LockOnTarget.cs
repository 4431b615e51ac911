using UnityEngine;
using Rewired;

/// <summary>
/// Hard targeting for the player: a press of LockOnButton locks on to the enemy in front (as
/// Character.GetLockOnTarget picks it), another press or losing the target lets go. While not
/// locked, the enemy in front is the hover target.
/// </summary>
public class LockOnTarget : MonoBehaviour {

	public string LockOnButton = "LockOn";

	public bool targetting;
	public Transform currentTarget;

	public bool hovering;
	public Transform hoverTarget;

	Character character;
	Rewired.Player p;

	void Start () {
		character = GetComponent<Character>();
		p = ReInput.players.GetPlayer(0);
	}

	void Update () {
		character.GetLockOnTarget();

		if(p.GetButtonDown(LockOnButton) && !GameManager.Paused()){
			if(targetting){
				targetting = false;
			} else if(character.currentTarget != null){
				targetting = true;
				currentTarget = character.currentTarget;
			}
		}

		// A target that is gone, hidden or out of range is let go.
		if(targetting && (currentTarget == null || !currentTarget.gameObject.activeInHierarchy || Vector3.Distance(currentTarget.position, transform.position) > character.maxDistance)){
			targetting = false;
		}

		hovering = !targetting && character.currentTarget != null;
		hoverTarget = hovering ? character.currentTarget : null;
	}
}
