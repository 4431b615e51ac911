/*
 * Shows a message in every child Text for two seconds. DisplayMessage sets the text and the timer,
 * and Update wobbles each box and fades it over the last second. When the timer runs out, Update
 * hides them all.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageEffect : MonoBehaviour
{
    public static MessageEffect instance;
    public Text[] textBoxes;

    public float timer;
    public float MessageTime;

    // Use this for initialization
    void Start ()
    {
        instance = this;
        textBoxes = GetComponentsInChildren<Text>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (timer > 0)
        {
            for (int i = 0; i < textBoxes.Length; i++)
            {
                textBoxes[i].enabled = true;
                // Each box wobbles by up to 7 degrees at a rate that grows with its index, and box
                // 0 stays level.
                textBoxes[i].transform.eulerAngles = new Vector3(0f, 0f, (Mathf.Sin((timer * i * 3f)) * 7));
                // Alpha stays 1 until the last second and then follows the timer, so 0.5 seconds
                // left gives half opacity.
                textBoxes[i].color = new Color(textBoxes[i].color.r, textBoxes[i].color.g, textBoxes[i].color.b, Mathf.Min(timer, 1f));
            }
            timer -= Time.deltaTime;
        }
        else
        {
            for (int i = 0; i < textBoxes.Length; i++)
            {
                textBoxes[i].enabled = false;
            }
        }
	}

    public void DisplayMessage(string Message)
    {
        for(int i = 0; i<textBoxes.Length; i++)
        {
            textBoxes[i].text = Message;
            timer = 2;
        }
    }

}
