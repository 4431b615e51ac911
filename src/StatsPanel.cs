/*
 * Shows the status text of the Character passed through SetPlayer, refreshed every frame; player
 * must be set before the first Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsPanel : MonoBehaviour {

    public Character player;
    public Text StatusText;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        StatusText.text = player.GenerateStatusText();
	}

    public void SetPlayer(Character cha)
    {
        player = cha;
    }

}
