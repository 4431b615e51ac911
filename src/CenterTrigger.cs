/*
 * When the player enters this trigger, sends CameraCenter to the main camera's SetCenter message
 * handler.
 */
using UnityEngine;

public class CenterTrigger : MonoBehaviour {


    public Vector2 CameraCenter;

	// Use this for initialization
	void Start () {
	
	}

	public void OnTriggerEnter(Collider other){

        if (other.tag == "Player")
        {
            Camera.main.SendMessage("SetCenter", CameraCenter);
       }
	}
}
