/*
 * Map node discovery states, move selection orders, and spawn spread shapes.
 */
using UnityEngine;
public enum MapNodeState{
	UNDISCOVERED,
	UNEXPLORED,
	EXPLORED,
	CURRENT
}
public enum MoveSelectionType {RANDOM, SEQUENCE, DECK};
public enum SPREADMODE {NONE, RECTANGLE, ELIPSE_EVEN, ELIPSE_BUNCH};
