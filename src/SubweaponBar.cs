/*
 * Draws the player's subweapon ammo Meter as a bar whose right anchor follows the meter's ratio,
 * with a current/base text; a static field exposes this GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubweaponBar : MonoBehaviour {
	public static GameObject instance;

	Meter source;
	float HungerLevel;

    public Text txt;

	// Use this for initialization
	void Awake () {
		instance = gameObject;
	}
		
	void Start () {
		source = Player.instance.GetComponent<Player> ().SubweaponAmmo;
	}

	// Update is called once per frame
	void Update () {

		var r = source.getRatio ();

        var rt = GetComponent<RectTransform>();
        // A ratio of 0.5 puts the bar's right edge at half the parent's width.
        rt.anchorMax = new Vector2(r, 1);

        txt.text = "-" + source.currentValue + "/" + source.baseValue + "-";
	}
}
