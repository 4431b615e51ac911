/*
 * Shows and steps one exposed AudioMixer parameter named GroupName, treated as decibels from -80
 * up to MaxValue, which stays 0 because it is never assigned. VolumeUp and VolumeDown move it 2.5
 * per press and play an optional button sound.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class VolumeBar : MonoBehaviour {

    public AudioMixer group;
    public UnityEngine.RectTransform bar;
    public string GroupName;

    public AudioClip ButtonSfx;

    float MaxValue;
    float MinValue = -80;

    float VolumeChangeAmt = 2.5f;
    
    void Update () {
        float value;
		group.GetFloat (GroupName, out value);

        // Maps -80 to an empty bar and 0 to a full one, linearly in decibels: -20 gives 1 - (-20 /
        // -80) = 0.75.
        bar.anchorMax = new Vector2(1 - (value / MinValue), 1);

    }

    public void VolumeDown()
    {
        float value;
        group.GetFloat(GroupName, out value);
        group.SetFloat(GroupName, Mathf.Max(MinValue, value - VolumeChangeAmt));

        if (ButtonSfx != null) {
            GetComponent<AudioSource> ().PlayOneShot (ButtonSfx);
        }
    }

    public void VolumeUp()
    {
        float value;
        group.GetFloat(GroupName, out value);
        group.SetFloat(GroupName, Mathf.Min(MaxValue, value + VolumeChangeAmt));

        if (ButtonSfx != null) {
            GetComponent<AudioSource> ().PlayOneShot (ButtonSfx);
        }
    }


}
