/// <summary>
/// The options file: volumes and screen settings.
/// </summary>
[System.Serializable]
public class OptionsSaveData
{
    public float MusicVol;
    public float SfxVol;
    public int resolutionWidth;
    public int resolutionHeight;
    public bool FullScreen;
}
