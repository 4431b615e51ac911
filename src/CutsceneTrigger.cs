/*
 * On the player's contact, activates the cutscene object, runs the PersistantObject teardown on
 * this object, then destroys it so it fires once.
 */
using UnityEngine;

public class CutsceneTrigger : MonoBehaviour {

    public Transform CutsceneObject;
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            CutsceneObject.gameObject.SetActive(true);
            GetComponent<PersistantObject>().PersistantObjectDestruction();
            Destroy(gameObject);
        }
    }
}
