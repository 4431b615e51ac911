/*
 * Copies infoText into the Text component on the same GameObject every frame, so SetText takes
 * effect on the next Update.
 */
using UnityEngine;

public class InfoBox : MonoBehaviour {

	public string infoText = string.Empty;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		GetComponent<UnityEngine.UI.Text> ().text = infoText;
	}

	void LateUpdate()
	{

	}

	public void SetText(string txt)
	{
		infoText = txt;

	}
}
