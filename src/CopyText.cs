/*
 * Every frame, copies the string and the enabled state of TargetText onto the Text on this same
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyText : MonoBehaviour
{
    Text ThisText;
    public Text TargetText;

    void Start()
    {
        ThisText = gameObject.GetComponent<Text>();
    }

    void Update()
    {
        ThisText.text = TargetText.text;
        ThisText.enabled = TargetText.enabled;
    }
}
