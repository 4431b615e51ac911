using UnityEngine;

/// <summary>
/// The player's energy bar; ConvertEnergyToAmmo shakes its parent.
/// </summary>
public class EnergyBar : MonoBehaviour {

	public static EnergyBar instance;

	void Awake () {
		instance = this;
	}

	void Update () {
		GetComponent<RectTransform>().anchorMax = new Vector2(Player.instance.GetComponent<Character>().Energy.getRatio(), 1);
	}
}
