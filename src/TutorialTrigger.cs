/*
 * Shows TextObject while the player is inside this trigger, activating it on entry and
 * deactivating it on exit.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour {


    public Transform TextObject;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            TextObject.gameObject.SetActive(true);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            TextObject.gameObject.SetActive(false);
        }
    }
}
