/*
 * Trigger lifecycle states, including transitions in both directions and DEAD.
 */
using UnityEngine;

public enum TriggerState{
	UNTRIGGERED,
	TRIGGERING,
	TRIGGERED,
	UNTRIGGERING,
	DEAD
}
