/*
 * States for an elevator as it is called, opens and closes.
 */
using UnityEngine;

public enum ElevatorState
{
	CLOSED,
	CALLING,
	OPENING,
	OPEN,
	CLOSING
}
