/*
 * Moves the player between rooms. On entry it hides the player and writes the destination room,
 * room index and arrival door into GameManager. It then records the character's data and loads the
 * target, by name when TargetRoom is set and by index otherwise.
 */
using UnityEngine;

/// <summary>
/// A portal that sends the player to another room when entered.
/// </summary>
public class RoomPortal : MonoBehaviour
{
    public string TargetRoom;

    public bool GoToNextRoom;
    public bool GoToPreviousRoom;

	public Transform TargetLocation;

    public int Index = -1;
    public int TargetDoorIndex = -1;

	// Use this for initialization
	void Start () 
	{
		tag = "Door";
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
        {         
			other.gameObject.SetActive (false);

            GameManager.TargetRoom = TargetRoom;
			
			if (GoToNextRoom)
			{
				GameManager.TargetRoomIndex = GameManager.GetCurrentLevel() + 1;
			}
            
			// Checked after GoToNextRoom, so the previous room wins if both are set. With neither
			// set, TargetRoomIndex keeps the value it already had.
			if (GoToPreviousRoom)
			{
				GameManager.TargetRoomIndex = GameManager.GetCurrentLevel() - 1;
			}

            // -1 means the door is picked automatically: door 0 leads to door 1 and door 1 to door
            // 0, and any other index falls back to door 0 with a warning.
            if (TargetDoorIndex == -1)
            {
                if (Index == 0)
                {
                    GameManager.TargetDoorIndex = 1;
                }
                else if (Index == 1)
                {
                    GameManager.TargetDoorIndex = 0;
                }
                else
                {
                    GameManager.TargetDoorIndex = 0;
                    Debug.LogWarning("Door currently has no target, and an index above 1");
                }
            }
            else
            {
                GameManager.TargetDoorIndex = TargetDoorIndex;
            }

            GameManager.CheckpointActive = false;
            GameManager.PortalUsed = true;
            // The character's data is recorded before the level change is requested.
            GameManager.PlayerData.Record(other.GetComponent<Character>());

            if (TargetRoom != string.Empty)
            {
                GameManager.GoToLevel(TargetRoom);
            }
            else
            {
                GameManager.GoToLevel(GameManager.TargetRoomIndex);
            }
        }
	}
}
