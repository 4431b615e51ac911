/*
 * TransparencyManager resets its renderer's material alpha to 1 in every Update, so the 0.5 alpha
 * set by SetTransparency is overwritten at the next Update. transparencyManager instead switches
 * the renderer on and off.
 */
using UnityEngine;

public class TransparencyManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Reading material gives this renderer its own material instance, so the alpha change does
        // not touch other objects sharing the material.
        GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, 1);
	}

    public void SetTransparency(float i)
    {
        GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, 0.5f);
    }

}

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
