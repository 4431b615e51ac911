/*
 * Tilts this object toward either the mouse or a chosen button. It maps the screen position to the
 * range -1 to 1 on each axis and turns that into Euler angles.
 */
using UnityEngine;

public class RotateWithMouse : MonoBehaviour
{

    public bool MouseDriven;
	public Vector3 CurrentButtonPosition;
	public Vector3 OldMousePosition;
	public Transform Target;
    // Use this for initialization
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    public Vector2 Magnitude = new Vector2(10,5);
    public Vector2 Max = new Vector2(60, 45);

    // Update is called once per frame
    void Update()
    {
        Vector2 mouseoffset = new Vector2();
        if (MouseDriven)
        {
			OldMousePosition = Input.mousePosition;
			Cursor.lockState = CursorLockMode.None;

            // A pixel x of 0 maps to -1, the centre to 0 and the right edge to 1. y maps the same
            // way.
            mouseoffset = new Vector2(2 * Input.mousePosition.x / Camera.main.pixelWidth - 1, 2 * Input.mousePosition.y / Camera.main.pixelHeight - 1);
        }
        else
        {
            // Target.position is divided by the camera's pixel size in the same way as the mouse
            // position.
            mouseoffset = new Vector2( 2 *Target.position.x / Camera.main.pixelWidth - 1,  2 * Target.position.y / Camera.main.pixelHeight - 1);
        }

		// Vertical offset drives pitch and horizontal offset drives yaw, clamped to a length of
		// 45. A corner at (1,1) gives (5,10).
		transform.eulerAngles = Vector3.ClampMagnitude(new Vector3(Magnitude.y * mouseoffset.y, Magnitude.x * mouseoffset.x), 45);
    }

	public void SetCurrentButtonPosition(Transform t)
	{
		// Once this is called, nothing in this class switches back to mouse mode.
		MouseDriven = false;
		CurrentButtonPosition = t.position;
		Target = t;
	}
}
