/*
 * Player control schemes, such as free movement, strafing, lock-on and ladders.
 */
using UnityEngine;
public enum ControlType{
	FREEMOVEMENT,
	STRAFE,
	LOCKON,
	LADDER
}
