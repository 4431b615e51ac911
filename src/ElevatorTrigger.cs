using UnityEngine;

public class ElevatorTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // The parent needs an EnterElevator receiver. Deactivating this trigger makes it fire
            // once.
            transform.parent.SendMessage("EnterElevator");
            gameObject.SetActive(false);
        }
    }
}
