using UnityEngine;
using UnityEngine.UI;
using Rewired;

/// <summary>
/// The game's UI: opens the pause menu and the inventory screen on their inputs while play is not
/// paused, and shows the hover text of what the player is near.
/// </summary>
public class GameUIController : MonoBehaviour {

	public static GameUIController instance;

	// The pause menu and the inventory screen register themselves here in their Start.
	public GameObject PauseMenuObject;
	public GameObject InventoryPanelObject;

	public Text HoverText;

	public string PauseButton = "Pause";
	public string InventoryButton = "Inventory";

	Rewired.Player p;
	bool wasPaused;

	void Awake () {
		instance = this;
	}

	void Start () {
		p = ReInput.players.GetPlayer(0);
	}

	// Runs after the menus' own Update; a menu that closed on this frame's press was open on the last
	// frame, so the same press does not open one again.
	void LateUpdate () {
		if(!GameManager.Paused() && !wasPaused){
			if(p.GetButtonDown(PauseButton) && PauseMenuObject != null){
				PauseMenuObject.SetActive(true);
			} else if(p.GetButtonDown(InventoryButton) && InventoryPanelObject != null){
				InventoryPanelObject.SetActive(true);
			}
		}
		wasPaused = GameManager.Paused();
	}

	// Cleared before each physics step; the player's sensor shows it again while something with hover
	// text stays in reach.
	void FixedUpdate () {
		HoverText.text = string.Empty;
	}

	public void SetHoverText(string text) {
		HoverText.text = text;
	}
}
