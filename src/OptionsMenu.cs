/*
 * Runs the options screen for resolution, full screen and mixer volumes. Start fills the dropdown
 * with Screen.resolutions and selects the entry that matches the current screen size. Volume
 * buttons move an exposed mixer parameter by 2.5, clamped between -80 and VolMax. BackToStart
 * saves music and effects volume, resolution and full screen state to a binary file in
 * persistentDataPath, then loads the start screen.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.UI;
using Rewired;

public class OptionsMenu : MonoBehaviour {

    public AudioMixer group;
    public Dropdown dd;
    private float VolMin = -80;
    private float VolMax;

    private float VolumeChangeAmt = 2.5f;

    public Resolution[] resolutions;
    public Toggle fullScreenToggle;
    public string StartScreen = "StartScreen";

    Rewired.Player p;
    // Use this for initialization
    void Start ()
    {
        resolutions = Screen.resolutions;
        p = ReInput.players.GetPlayer(0);
        foreach(Resolution resolution in resolutions)
        {
            dd.options.Add(new Dropdown.OptionData(resolution.ToString()));
        }
        for (int i= 0; i<Screen.resolutions.Length; i++)
        {
            if(Screen.resolutions[i].width==Screen.width && Screen.resolutions[i].height == Screen.height)
            {
                dd.value = i;
                break;
            }
        }
        // The listener is added after the initial value is set, so that assignment does not resize
        // the screen; only later changes call OnResolutionChange.
        dd.onValueChanged.AddListener(delegate { OnResolutionChange(); });
        fullScreenToggle.isOn = Screen.fullScreen;
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void OnResolutionChange()
    {
        Screen.SetResolution(resolutions[dd.value].width, resolutions[dd.value].height, Screen.fullScreen);
    }

    public void OnToggle(Toggle t)
    {
        Screen.fullScreen = t.isOn;
    }


    public void VolumeDown(string GroupName)
    {
        float v;
        group.GetFloat(GroupName, out v);
        // At -79, one step down gives -81, which is clamped to -80.
        group.SetFloat(GroupName, Mathf.Max(VolMin,(v-VolumeChangeAmt)));
    }

    public void VolumeUp(string GroupName)
    {
        float v;
        group.GetFloat(GroupName, out v);
        // VolMax keeps its default of 0, so -1 plus 2.5 is held at 0.
        group.SetFloat(GroupName, Mathf.Min(VolMax, (v + VolumeChangeAmt)));
    }

    public void BackToStart()
    {
        SaveOptions();
        GameManager.GoToLevel(StartScreen);
    }

    public void SaveOptions()
    {
        OptionsSaveData Data = new OptionsSaveData();
        float vol;
        group.GetFloat("Music", out vol);
        Data.MusicVol = vol;
        group.GetFloat("SoundEffects", out vol);
        Data.SfxVol = vol;
        Data.resolutionWidth = Screen.width;
        Data.resolutionHeight = Screen.height;
        Data.FullScreen = Screen.fullScreen;
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create overwrites any earlier options file.
        FileStream file = File.Create(Application.persistentDataPath + "/DioramaDungeoncrawlOptions.sav");
        bf.Serialize(file, Data);
        file.Close();
    }

}
