/*
 * Colours 3D map nodes by exploration state and pulses the node for the current room. Start marks
 * any old CURRENT node as EXPLORED and the node whose CorrespondingRoom matches the loaded scene
 * as CURRENT. UpdateMap then sets visibility and colour and records the current node's visual,
 * which Update scales up and down.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapManager : MonoBehaviour
{
    public MapNode3D[] nodes;
    public Color UnexploredColor;
    public Color ExploredColor;
    public Color CurrentColor;

    public List<string> GoalNodes = new List<string>();

    public float CurrentRoomPulseAmt = .1f;
    public float CurrentRoomPulseRate = 6;

    // Use this for initialization
    void Start()
    {
        if (currentVisualObject != null)
        {
            currentVisualObject.localScale = Vector3.one;
        }

        // For each node the demotion runs before the match check, so a node for this scene that
        // was already CURRENT stays CURRENT.
        foreach(MapNode3D n in nodes)
        {
            
            if(n.currentState == MapNodeState.CURRENT)
            {
                n.currentState = MapNodeState.EXPLORED;
            }
            if(n.CorrespondingRoom == Application.loadedLevelName)
            {
                n.currentState = MapNodeState.CURRENT;
            }
        }

        UpdateMap();
    }

    float PulseIndex;
    Transform currentVisualObject;
    // Update is called once per frame
    void Update()
    {
        // PulseIndex wraps at 2π. Scale is 1 plus or minus CurrentRoomPulseAmt, so .1 gives 0.9 to
        // 1.1, and a rate of 6 gives a cycle of about 1.05 seconds.
        PulseIndex += Time.deltaTime * CurrentRoomPulseRate;
        if(PulseIndex > Mathf.PI * 2)
        {
            PulseIndex -= Mathf.PI * 2;
        }

        if (currentVisualObject != null)
        {
            currentVisualObject.localScale = new Vector3(1 + Mathf.Sin(PulseIndex) * CurrentRoomPulseAmt, 1 + Mathf.Sin(PulseIndex) * CurrentRoomPulseAmt, 1 + Mathf.Sin(PulseIndex) * CurrentRoomPulseAmt);
        }

    }

    public void UpdateMap()
    {
        foreach(MapNode3D n in nodes)
        {

            switch (n.currentState)
            {
                case MapNodeState.UNDISCOVERED:
                    // Undiscovered nodes are hidden entirely rather than coloured.
                    n.VisualObject.gameObject.SetActive(false);
                    break;
                case MapNodeState.UNEXPLORED:
                    n.VisualObject.gameObject.SetActive(true);
                    n.VisualObject.GetComponent<Renderer>().material.color = UnexploredColor;

                    break;
                case MapNodeState.EXPLORED:
                    n.VisualObject.gameObject.SetActive(true);
                    n.VisualObject.GetComponent<Renderer>().material.color = ExploredColor;
                    break;

                case MapNodeState.CURRENT:
                    n.VisualObject.gameObject.SetActive(true);
                    n.VisualObject.GetComponent<Renderer>().material.color = CurrentColor;
                    // If several nodes are CURRENT, the last one in array order is pulsed. If none
                    // is, the visual recorded earlier is kept.
                    currentVisualObject = n.VisualObject;

                    break;
            }
        }
    }
}
