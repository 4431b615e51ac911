/*
 * Camera command modes, chosen per command: absolute, relative or static.
 */
using UnityEngine;
/// CameraCommands define how the camera can change to focus on an object
public enum CameraCommandType{
	ABSOLUTE,
	RELATIVE,
	STATIC
}
