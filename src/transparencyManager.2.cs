using UnityEngine;

/// <summary>
/// Message targets for switching this object's renderer on or off.
/// </summary>
public class transparencyManager : MonoBehaviour {

	public void makeVisible()
	{
		gameObject.GetComponent<Renderer>().enabled = true;
	}

	public void makeInvisible()
	{
		gameObject.GetComponent<Renderer>().enabled = false;
	}
}
