using UnityEngine;

/// <summary>
/// Soft targeting: the enemy in front, as Character.GetLockOnTarget picks it, when there is one.
/// </summary>
public class AutoTarget : MonoBehaviour {

	public bool targetting;
	public Transform currentTarget;

	Character character;

	void Start () {
		character = GetComponent<Character>();
	}

	void Update () {
		character.GetLockOnTarget();
		currentTarget = character.currentTarget;
		targetting = currentTarget != null;
	}
}
