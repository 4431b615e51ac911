using UnityEngine;

public enum DoorType {
	UNLOCKED,
	RED,
	GREEN,
	PURPLE,
	MONSTER
}
public enum DIRECTIONS {FORWARD, BACKWARD, LEFT, RIGHT }
