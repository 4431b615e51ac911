/*
 * Each frame, compares the global hallucination level with HallucinationLevel. At or above it, the
 * wall is hidden, its collider is disabled and the in and out triggers are enabled. Below it, the
 * wall is visible and solid and both triggers are off.
 */
using UnityEngine;

public class HallWall : MonoBehaviour {

    public Transform inTrigger;
    public Transform outTrigger;

    public int HallucinationLevel = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (HallucinationManager.HallucinationLevel >= HallucinationLevel)
        {
            GetComponent<Renderer>().enabled = false;
            GetComponent<Collider>().enabled = false;
            inTrigger.gameObject.SetActive(true);
            outTrigger.gameObject.SetActive(true);
        }
        else
        {
            GetComponent<Renderer>().enabled = true;
            GetComponent<Collider>().enabled = true;
            inTrigger.gameObject.SetActive(false);
            outTrigger.gameObject.SetActive(false);
        }
	}
}
