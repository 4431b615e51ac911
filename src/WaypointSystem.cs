/*
 * Turns placed waypoint objects into stored positions at start: each transform's position is added
 * to WaypointPositions, its object is destroyed, and the transform list is emptied.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class WaypointSystem : MonoBehaviour
{

    public List<Transform> Waypoints = new List<Transform>();
    public List<Vector3> WaypointPositions;
    public Transform WaypointPrefab;
    public bool ShowPath = true;
    void Start ()
    {
        foreach (Transform t in Waypoints) {
            WaypointPositions.Add (t.position);
            Object.Destroy (t.gameObject);
        }
        Waypoints = new List<Transform> ();
    }

	void Update ()
    {
	
	}
}
