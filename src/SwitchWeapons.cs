/*
 * Cycles the WeaponSwitcher on the same object: a positive press of one Rewired axis steps +1 and
 * a negative press steps −1. If no WeaponSwitcher is found, Start destroys the object.
 */
using UnityEngine;
using Rewired;

public class SwitchWeapons : MonoBehaviour {
	public string WeaponSwitchAxis;
	WeaponSwitcher WS;

	private Rewired.Player p;

	void Awake(){
        p = ReInput.players.GetPlayer(0);
    }
	
	void Start () {
		WS = gameObject.GetComponent<WeaponSwitcher>();
		if(WS == null){
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(p.GetButtonDown(WeaponSwitchAxis)){
			WS.CycleWeapons(1);
		} else if(p.GetNegativeButtonDown(WeaponSwitchAxis)){
			WS.CycleWeapons(-1);
		}
	}
}
