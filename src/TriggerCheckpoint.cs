/*
 * When the player enters, plays CheckpointSound if one is set and records the player's position as
 * the checkpoint. It then refills the player's HP, emits 100 particles, marks the checkpoint
 * active and saves. It does this on every entry, not only the first.
 */
using UnityEngine;

public class TriggerCheckpoint : MonoBehaviour {

    public ParticleSystem System;
    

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
            if(CheckpointSound != null) {
                GetComponent<AudioSource>().PlayOneShot(CheckpointSound);
            }


            GameManager.CheckpointLocation = other.transform.position;
            Player.instance.GetComponent<Player>().HP.setToMax();

            System.Emit(100);
            GameManager.CheckpointActive = true;
            GameManager.Save();
        }
    }

    public AudioClip CheckpointSound;

}
