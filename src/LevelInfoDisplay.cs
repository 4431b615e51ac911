/*
 * Shows or clears a level's boss name in a text label when LevelSelectObject hovers begin and end;
 * ShowingInformation tracks whether a name is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfoDisplay : MonoBehaviour {

    bool ShowingInformation;

    public float TextSpeed = 4f;
    public string CurrentName;
    public float TextLerp;

    public Text NameText;
    
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SetBossName(string name)
    {
        NameText.text = name;
        ShowingInformation = true;
    }

    public void HideName()
    {
        ShowingInformation = false;
        NameText.text = "";
    }
}
