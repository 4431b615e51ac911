/*
 * Each frame, sets the font size so LineCount lines fit the rect's height, capped at maxSize; a
 * height of 300 with 6 lines gives 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleText : MonoBehaviour {


    public int LineCount = 6;
    public int maxSize = 64;

    Text textBox;

    RectTransform rect;

	void Start ()
    {
        textBox = this.gameObject.GetComponent<Text>();
        rect = this.gameObject.GetComponent<RectTransform>();
	}
	
	void Update () {
        textBox.fontSize = Mathf.Min(maxSize, Mathf.FloorToInt(rect.rect.height / LineCount));
	}
}
