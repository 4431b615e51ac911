/// <summary>
/// A level's entry in LevelManager.Levels.
/// </summary>
[System.Serializable]
public class LevelData
{
}
