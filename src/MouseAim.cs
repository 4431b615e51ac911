/*
 * Moves this object in the XY plane by the mouse axes times Sensitivity and frame time, clamped
 * inside bounds, with z always forced to 0.
 */
using UnityEngine;
using Rewired;

public class MouseAim : MonoBehaviour {

	public Rect bounds;

	public float Sensitivity = 1f;

	public string MouseX = "Mouse X";
	public string MouseY = "Mouse Y";

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector2 move = new Vector2 (Input.GetAxis(MouseX), Input.GetAxis(MouseY)) * Sensitivity;

		// With bounds x = -5 and width 10, x stays within [-5, 5].
		transform.position = new Vector3(
			Mathf.Clamp(transform.position.x + move.x * Time.deltaTime, bounds.x, bounds.x + bounds.width),
			Mathf.Clamp(transform.position.y + move.y * Time.deltaTime, bounds.y, bounds.y + bounds.height), 0);
	}
}
