/*
 * Ammunition kinds, with NONE for items that use no ammunition.
 */
using UnityEngine;

public enum AMMOTYPE{
	PISTOL,
	NONE
}
