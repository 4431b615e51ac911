/*
 * Handles global volume keys. The Mute button toggles between silence and VolumeLevel, and holding
 * Equals or Minus moves VolumeLevel by 0.02 per frame within 0 to 1.
 */
using UnityEngine;

public class Mute : MonoBehaviour {
	public string MuteKey="Mute";
	public float VolumeLevel=1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetButtonDown(MuteKey))
		{
			if(AudioListener.volume>0)
			{
				AudioListener.volume=0;
			}
			else
			{
				AudioListener.volume=VolumeLevel;
			}
		}
		if(Input.GetKey(KeyCode.Equals))
        {
            
            VolumeLevel = Mathf.Min(VolumeLevel + 0.02f, 1);
            AudioListener.volume = VolumeLevel;
		}
		if(Input.GetKey(KeyCode.Minus))
        {
            VolumeLevel = Mathf.Max(VolumeLevel - 0.02f, 0);
            // While muted, Minus still lowers the stored level but stays silent, whereas Equals
            // unmutes.
            if (AudioListener.volume > 0)
			{
                
                AudioListener.volume = VolumeLevel;
			}
		}
	}
}
