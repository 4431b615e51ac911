using UnityEngine;

/// <summary>
/// Registers with HallucinationManager and turns itself off when hallucination is too low or in the
/// mysterious place.
/// </summary>
public class HallucinationObject : MonoBehaviour {

	public Transform VisualObject;

	public int HallucinationLevel = 1;


	public bool ActiveInMysteriousPlace;
	public Collider col;
	// Use this for initialization
	void Start () {
		HallucinationManager.HallucinationObjects.Add(this);
	}
	
	// Update is called once per frame
	void Update () {
		// Once deactivated, Update stops running, so this script never turns the object back on.
		if(HallucinationManager.HallucinationLevel < HallucinationLevel || (!ActiveInMysteriousPlace && HallucinationManager.InMysteriousPlace))
		{
			this.gameObject.SetActive(false);
		}
	}
}
