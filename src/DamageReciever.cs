/*
 * Forwards hits from this object to its owner with SendMessage("TakeDamage"). If no owner is set,
 * Start uses the parent object. Invulnerable blocks only Damager hits; plain float damage is
 * always forwarded.
 */
using UnityEngine;

public class DamageReciever : MonoBehaviour {
	public GameObject Owner;
	public bool Invulnerable;


	// Use this for initialization
	void Start () {
		if(Owner==null)
		{
			Owner =transform.parent.gameObject;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void TakeDamage(Damager source)
	{
        Debug.Log("Damage reciever taking damage");
        if (!Invulnerable) Owner.SendMessage("TakeDamage", source);
	}

	public void TakeDamage(float dmg)
	{
        Debug.Log("Damage reciever taking damage");
        Owner.SendMessage("TakeDamage", dmg);
	}

}
