using UnityEngine;

/// <summary>
/// One room on the map and the object that shows it.
/// </summary>
[System.Serializable]
public class MapNode3D
{
    public MapNodeState currentState;
    public string CorrespondingRoom;
    public Transform VisualObject;
}
