/*
 * Scrolls a credits text upward over ScrollTime seconds by moving its RectTransform anchors. It
 * then returns to Scene when the select button is pressed or after EndTimer more seconds. Start
 * fills the [T] and [D] placeholders with play time and death count.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class CreditsScreen : MonoBehaviour {

    float Timer;
    float MaxEndTimer;

    public float ScrollTime = 16.0f;
    public float EndTimer = 2.0f;
    public RectTransform rect;
    public string Scene = "Start Screen";

    public static string DialogueSelect = "Select";
    public AudioSource audioSrc;


    Rewired.Player p;

    public float StartY = -2.5f;
    public float EndY;
    public float SizeY = 2.5f;
	// Use this for initialization
	void Start () {
        Timer = ScrollTime;
        MaxEndTimer = EndTimer;
        p = Rewired.ReInput.players.GetPlayer(0);

        Text t = GetComponent<Text>();
        t.text = t.text.Replace("[T]", Utilities.ConvertToTimestamp(GameManager.PlayTime)).Replace("[D]", GameManager.Deaths.ToString());
	}
	
	// Update is called once per frame
	void Update () {
        if (Timer > 0)
        {
            Timer -= Time.deltaTime;
            // Pressing select during the scroll jumps straight to the end rather than leaving the
            // screen.
            if (p.GetButtonDown(DialogueSelect))
	        {
		        Timer = 0;
	        }
        }
        else
        {
            if (p.GetButtonDown(DialogueSelect))
	        {
                GameManager.GoToLevel(Scene);
	        }
            MaxEndTimer -= Time.deltaTime;
            if(MaxEndTimer < 0)
            {
                GameManager.GoToLevel(Scene);
            }
        }

        // The fraction 1 - Timer/ScrollTime runs from 0 to 1. With ScrollTime 16 and 4 seconds
        // left it is 0.75, so both anchors sit three quarters of the way from StartY to EndY, and
        // the anchor height stays SizeY.
        rect.anchorMin = Vector2.Lerp(new Vector2(0, StartY), new Vector2(0, EndY), 1 - (Timer / ScrollTime));
        rect.anchorMax = Vector2.Lerp(new Vector2(1, StartY + SizeY), new Vector2(1, EndY + SizeY), 1 - (Timer / ScrollTime));
    }
}
