using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the ammo of the player's current weapon; Inventory wobbles AmmoText when it changes.
/// </summary>
public class AmmoUI : MonoBehaviour {

	public static AmmoUI Instance;

	public Text AmmoText;

	void Awake () {
		Instance = this;
	}

	void Update () {
		int ammo = Player.instance.GetComponent<WeaponSwitcher>().GetCurrentAmmo();
		// A weapon that uses no ammo shows none.
		AmmoText.text = ammo < 0 ? "" : "" + ammo;
	}
}
