using UnityEngine;

public class UICursor : MonoBehaviour
{
    public string MouseX = "Mouse X";
    public string MouseY = "Mouse Y";

    public float Sensitivity = 1.0f;
    public Rect bounds;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Input.mousePosition is in screen pixels, which suits a screen-space overlay canvas.
        transform.position = Input.mousePosition;
    }
}
